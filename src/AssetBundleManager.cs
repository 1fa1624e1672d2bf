using UnityEngine;

/// <summary>
/// Loads the game's assets by name from Resources.
/// </summary>
public static class AssetBundleManager
{
    /// <summary>
    /// Table JSON, Resources/Table/name.
    /// </summary>
    public static TextAsset Table(string name)
    {
        return Resources.Load<TextAsset>("Table/" + name);
    }

    /// <summary>
    /// Music track or sound, Resources/Music/name.
    /// </summary>
    public static AudioClip Music(string name)
    {
        return Resources.Load<AudioClip>("Music/" + name);
    }

    /// <summary>
    /// Icon sprite, Resources/Icon/name.
    /// </summary>
    public static Sprite Icon(string name)
    {
        return Resources.Load<Sprite>("Icon/" + name);
    }

    /// <summary>
    /// Prefab, Resources/Prefab/name.
    /// </summary>
    public static GameObject Prefab(string name)
    {
        return Resources.Load<GameObject>("Prefab/" + name);
    }
}
