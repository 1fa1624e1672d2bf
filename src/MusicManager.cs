/*
 * Owns two AudioSources created on this object at Awake, one for looping background music and one
 * for one-shot effects, and applies the mute flags saved in PlayerPrefsManager. PlayBGM switches
 * tracks by name through AssetBundleManager. The mute setters persist their state, while the
 * volume setters do not.
 */
using UnityEngine;

public class MusicManager : SingletonMono<MusicManager>
{
    [SerializeField]
    private AudioSource BGM;
    [SerializeField]
    private AudioSource Sound;

    private BGMName BGMNameNow;

    void Awake()
    {
        // Adding new sources replaces any references assigned in the Inspector.
        BGM = gameObject.AddComponent<AudioSource>();
        Sound = gameObject.AddComponent<AudioSource>();

        SetMusicManager();
    }

    void Start ()
    {

    }

    private void SetMusicManager ()
    {
        BGM.mute = PlayerPrefsManager.IsMuteBGM;
        Sound.mute = PlayerPrefsManager.IsMuteSound;
    }

    public void PlayBGM(BGMName bgm, bool loop)
    {
        // Repeated requests for the current track return early without restarting it. The name is
        // recorded before the clip lookup, so a missing clip still blocks later requests for the
        // same name.
        if (bgm == BGMNameNow)
        {
            return;
        }

        BGMNameNow = bgm;

        if (bgm == BGMName.Celebrate)
        {
            BGM.volume = 0.9f;
        }
        else if (bgm == BGMName.Monkey)
        {
            BGM.volume = 0.95f;
        }
        else
        {
            BGM.volume = 1;
        }
            

        BGM.loop = loop;

		AudioClip clip = AssetBundleManager.Music(bgm.ToString());
        if (clip != null && BGM.clip != clip)
        {
            BGM.clip = clip;
            
            // A muted source receives the clip but is not started; SetBGMMute starts it when
            // unmuted.
            if (!BGM.mute)
            {
                BGM.Play();
            }
        }
    }

    public void PlaySound(SoundName sound)
    {
		AudioClip clip = AssetBundleManager.Music(sound.ToString());
		if (clip != null)
        {
            Sound.PlayOneShot(clip);
        }
    }

    public void SetBGMMute(bool mute)
    {
        BGM.mute = mute;
        PlayerPrefsManager.IsMuteBGM = BGM.mute;

        if (!BGM.mute && !BGM.isPlaying)
        {
            BGM.Play();
        }
    }

    public void SetSoundMute(bool mute)
    {
        Sound.mute = mute;
        PlayerPrefsManager.IsMuteSound = Sound.mute;
    }

    public void SetBGMVolume(float value)
    {
        // PlayBGM sets its own volume on each track change, so this value lasts only until the
        // next switch.
        value = Mathf.Clamp01(value);

        BGM.volume = value;
    }

    public void SetSoundVolume(float value)
    {
        value = Mathf.Clamp01(value);

        Sound.volume = value;
    }
}
