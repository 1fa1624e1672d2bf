/*
 * Holds app-wide flags. Plain static fields keep session-only values such as IsLoading, SeedBack
 * and IsBackFromWildRelease. The properties read and write PlayerPrefs keys directly on each
 * access, storing booleans as 0/1 ints that default to false. DeleteData removes each persisted
 * key but leaves the static fields untouched.
 */
using BigNumber;
using UnityEngine;

public class PlayerPrefsManager
{
    /// <summary>
    /// These statics survive scene loads but start over when the app restarts.
    /// </summary>
    public static string LastPageName = string.Empty;
    public static bool IsLoading = false;

    public static bool IsDelete = false;

    public static StdBigNumber DoubleSpeedEarn = new StdBigNumber();

    public static bool IsMuteBGM
    {
        get
        {
            // Any non-zero stored int reads as true.
            return (PlayerPrefs.GetInt("IsMuteBGM", 0) == 0 ? false : true);
        }
        set
        {
            PlayerPrefs.SetInt("IsMuteBGM", (value == false ? 0 : 1));
        }
    }

    public static bool IsMuteSound
    {
        get
        {
            return (PlayerPrefs.GetInt("IsMuteSound", 0) == 0 ? false : true);
        }
        set
        {
            PlayerPrefs.SetInt("IsMuteSound", (value == false ? 0 : 1));
        }
    }

    public static Language NowLanguage
    {
        get
        {
            // Stored as the enum name. A missing key yields EN, and Enum.Parse throws on a stored
            // string that is not a Language name.
            return (Language)System.Enum.Parse(typeof(Language), PlayerPrefs.GetString("NowLanguage", Language.EN.ToString()));
        }
        set
        {
            PlayerPrefs.SetString("NowLanguage", value.ToString());
        }
    }

    public static bool IsSetLanguage
    {
        get
        {
            return (PlayerPrefs.GetInt("IsSetLanguage", 0) == 0 ? false : true);
        }
        set
        {
            PlayerPrefs.SetInt("IsSetLanguage", (value == false ? 0 : 1));
        }
    }

    public static StdBigNumber SeedBack = new StdBigNumber();
    public static bool IsBackFromWildRelease = false;

    public static bool CanShowDaily
    {
        get
        {
            return (PlayerPrefs.GetInt("CanShowDaily", 0) == 0 ? false : true);
        }
        set
        {
            PlayerPrefs.SetInt("CanShowDaily", (value == false ? 0 : 1));
        }
    }

    public static bool IsRate
    {
        get
        {
            return (PlayerPrefs.GetInt("IsRate", 0) == 0 ? false : true);
        }
        set
        {
            PlayerPrefs.SetInt("IsRate", (value == false ? 0 : 1));
        }
    }

    public static void DeleteData()
    {
        PlayerPrefs.DeleteKey("IsMuteBGM");
        PlayerPrefs.DeleteKey("IsMuteSound");
        PlayerPrefs.DeleteKey("NowLanguage");
        PlayerPrefs.DeleteKey("IsSetLanguage");
        PlayerPrefs.DeleteKey("CanShowDaily");
        PlayerPrefs.DeleteKey("IsRate");
    }
}
