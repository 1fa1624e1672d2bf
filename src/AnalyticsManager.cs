using Facebook.Unity;

/// <summary>
/// Reports the tutorial progress to Facebook app events.
/// </summary>
public static class AnalyticsManager
{
    /// <summary>
    /// Reports the step reached so far (GameMainSystem has started Facebook just before).
    /// </summary>
    public static void InitAnalytics()
    {
        SendNoobStep();
    }

    /// <summary>
    /// Logs the current tutorial step as the app event "NoobStep_N"; nothing before Facebook is
    /// initialized.
    /// </summary>
    public static void SendNoobStep()
    {
        if (!FB.IsInitialized)
        {
            return;
        }

        FB.LogAppEvent("NoobStep_" + ((int)Singleton<PlayerDataSystem>.Instance.NoobStep).ToString());
    }
}
