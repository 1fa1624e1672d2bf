// Stand-in for the NativeShare device share sheet: logs what would be shared.
using UnityEngine;

public static class NativeShare
{
    /// <summary>Logs the file, text, subject and chooser that the device's share sheet would get.</summary>
    public static void Share(string filePath, string text, string subject, bool chooser, string chooserText)
    {
        Debug.Log("NativeShare: file=" + filePath + " text=" + text + " subject=" + subject + " chooser=" + chooser + " chooserText=" + chooserText);
    }
}
