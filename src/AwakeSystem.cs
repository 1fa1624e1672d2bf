/*
 * Bootstraps the app from the first scene. Awake applies DPI handling, caps the frame rate at 60
 * and loads saved player data. Start then picks a language and loads the "Game" scene
 * asynchronously. The IsLoading flag raised during that load is what GameMainSystem.Awake checks
 * before deciding to send the player back to the "Loading" scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AwakeSystem : MonoBehaviour
{
    void Awake()
    {
        DpiSystem.CheckDPI();
        Application.targetFrameRate = 60;

        Singleton<PlayerDataSystem>.Instance.LoadData();
    }

    void Start ()
    {
        CheckLanguage();
        StartCoroutine(LoadingScene());
    }

    private IEnumerator LoadingScene()
    {
        AsyncOperation asyncOperation = SceneManager.LoadSceneAsync("Game");
        while (!asyncOperation.isDone)
        {
            // The flag is raised on each frame while the load is still running.
            PlayerPrefsManager.IsLoading = true;
            yield return null;
        }
        Debug.Log("Load Scene Finish");
    }

    private void CheckLanguage ()
    {
        // A stored language choice is never overwritten by the device language; detection runs
        // again only after the IsSetLanguage key is cleared.
        if (PlayerPrefsManager.IsSetLanguage)
        {
            return; 
        }

        switch (Application.systemLanguage)
        {
            case SystemLanguage.English:
                PlayerPrefsManager.NowLanguage = Language.EN;
                break;

            // Unspecified Chinese maps to the traditional variant, and any unlisted system
            // language falls back to English.
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseTraditional:
                PlayerPrefsManager.NowLanguage = Language.ZH_TW;
                break;

            case SystemLanguage.ChineseSimplified:
                PlayerPrefsManager.NowLanguage = Language.ZH_CH;
                break;

            case SystemLanguage.Japanese:
                PlayerPrefsManager.NowLanguage = Language.JP;
                break;
            default:
                PlayerPrefsManager.NowLanguage = Language.EN;
                break;
        }

        PlayerPrefsManager.IsSetLanguage = true;
    }


}
