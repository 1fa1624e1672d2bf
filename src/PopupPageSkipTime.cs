/// <summary>
/// Skip-time popup. Nothing opens it; the diamond and seed buttons only check that it is closed.
/// </summary>
public class PopupPageSkipTime : SingletonMono<PopupPageSkipTime>
{
    public bool IsOpen { get; private set; } = false;
}
