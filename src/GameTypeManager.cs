/*
 * Holds the static new-or-resume flag, and enables the resume button only when a saved model file
 * exists.
 */
using UnityEngine;
using System.IO;
using UnityEngine.UI;

public class GameTypeManager : MonoBehaviour {

    public Button resumeButton;
    public static bool isNewGame;

    private void Awake()
    {
        if (resumeButton != null && File.Exists(Application.persistentDataPath + "/savedModel.gd"))
        {
            resumeButton.interactable = true;
        }
    }
}
