/*
 * Shows a player name padded with dots beside a score, then after a short delay narrows the mask
 * by the score's width so the dots stop where the score begins.
 */
using UnityEngine;
using UnityEngine.UI;
public class ScoreText : MonoBehaviour {
	// Inspector //
	[SerializeField] private Text name;
	[SerializeField] private Text score;
	[SerializeField] private RectTransform mask;
	// Properties //
	private float offsetX;
	// Methods //
	void Start () 
	{
		offsetX = mask.sizeDelta.x;
	}

	public void Show (string _name, string _score)
	{
		score.text = _score;
		name.text = _name + "...................................";
		Invoke ("UpdateMask", 0.4f);

	}

	private void UpdateMask ()
	{
		mask.sizeDelta = new Vector2 (offsetX - score.rectTransform.rect.width, mask.sizeDelta.y);
	}
}
