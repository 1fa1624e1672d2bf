// Replacement for the UnbiasedTime plugin: here the clock is simply the device clock (DateTime.Now).
using System;

/// <summary>Gives the current time; the game reads it through the shared instance.</summary>
public class UnbiasedTime
{
    private static readonly UnbiasedTime instance = new UnbiasedTime();

    public static UnbiasedTime Instance
    {
        get { return instance; }
    }

    /// <summary>The device's local time.</summary>
    public DateTime Now()
    {
        return DateTime.Now;
    }
}
