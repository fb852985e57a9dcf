/*
 * One panel serves both single-button messages and the score table, and GameController waits while
 * IsActive is true.
 */
using UnityEngine;
using UnityEngine.UI;
using Parse;

public class InfoPanel : MonoBehaviour 
{
	[SerializeField]
    private Text infoText;
    
    [SerializeField]
    private Text buttonText;
    
    [SerializeField]
    private GameObject infoPanel;
    
    [SerializeField]
    private ScoresView scoresView;

    private string[] playersNames = { "Ivo Kestrel", "Lena Marsh", "Otto Finch", string.Empty };

    public void ShowMessage(string infotext, string buttontext)
    {
        infoPanel.SetActive(true);
        infoText.text = infotext;
        buttonText.text = buttontext;
    }

    public void HideMessage()
    {
        infoPanel.SetActive(false);
    }

    public bool IsActive()
    {
        return infoPanel.activeInHierarchy;
    }

    public void ShowScores()
    {
        infoPanel.SetActive(true);
        // The fourth name slot is filled with the local player's name each time scores are shown.
        playersNames[3] = PlayerName.GetPlayerName();
        scoresView.gameObject.SetActive(true);
        scoresView.Show(playersNames);
        buttonText.text = "Play Again";
    }
}
