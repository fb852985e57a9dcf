/*
 * The instance overloads can be wired to UI events, and the static ones let code such as
 * GameController load a scene by name or build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneLoader : MonoBehaviour {

    public void LoadScene(string scene)
    {
        SceneManager.LoadScene(scene);
    }

    public void LoadScene(int index)
    {
        SceneManager.LoadScene(index);
    }

    public static void SLoadScene(string scene)
    {
        SceneManager.LoadScene(scene);
    }

    public static void SLoadScene(int index)
    {
        SceneManager.LoadScene(index);
    }
}
