/*
 * Finds an existing component of type T on first access, or creates a new GameObject named after T
 * to host one when none is found.
 */
using UnityEngine;

public class SingletonMono<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;
    public static T Instance
    {
        get
        {
            // Unity's overloaded null check treats a destroyed component as null, so after its
            // object is destroyed the search runs again.
            if (instance == null)
            {
                instance = (T)FindObjectOfType(typeof(T));

                // With several present, the one found first is kept and returned.
                if (FindObjectsOfType(typeof(T)).Length > 1)
                {
                    return instance;
                }


                if (instance == null)
                {
                    GameObject instanceObj = new GameObject(typeof(T).ToString());
                    instance = instanceObj.AddComponent<T>();
                }
            }
            return instance;
        }
        set
        {
            instance = value;
        }
    }
}
