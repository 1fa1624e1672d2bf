/*
 * Immediately loads the scene at build index 1 when started.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FakeSceneSystem : MonoBehaviour
{
    void Awake()
    {

    }

    void Start ()
    {
		SceneManager.LoadScene(1);
    }
}
