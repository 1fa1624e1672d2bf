using System;
using UnityEngine;

/// <summary>
/// Screen shape, for the tutorial pointer positions.
/// </summary>
public static class DpiSystem
{
    public static DPI NowDPI = DPI.DPI_16_9;

    /// <summary>
    /// Sets NowDPI to the nearest of 4:3, 16:10, 16:9 and 18:9 to the screen's long side over its
    /// short side.
    /// </summary>
    public static void CheckDPI()
    {
        float ratio = (float)Math.Max(Screen.width, Screen.height) / Math.Min(Screen.width, Screen.height);

        DPI[] dpis = { DPI.DPI_4_3, DPI.DPI_16_10, DPI.DPI_16_9, DPI.DPI_18_9 };
        float[] ratios = { 4f / 3f, 16f / 10f, 16f / 9f, 18f / 9f };

        int nearest = 0;
        for (int i = 1; i < ratios.Length; i++)
        {
            if (Math.Abs(ratio - ratios[i]) < Math.Abs(ratio - ratios[nearest]))
            {
                nearest = i;
            }
        }
        NowDPI = dpis[nearest];
    }
}
