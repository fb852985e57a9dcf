/*
 * Gives card moves their target transforms: the board slot for the latest played card, or a fixed
 * slot per player. A second after waking it turns off the board's grid layout and orders the board
 * slots by array index.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardTargetTransform : MonoBehaviour 
{
	[SerializeField] private Transform[] boardTransforms;
	[SerializeField] private Transform[] playerTransforms;
	[SerializeField] private GameObject mainBoard;

	public static CardTargetTransform instance;

	// Methods //
	void Awake ()
	{
		instance = this;
		Invoke ("SetupBoard", 1f);
	}

	void SetupBoard ()
	{
		mainBoard.GetComponent<GridLayoutGroup> ().enabled = false;

		for (int x = 0; x < boardTransforms.Length; x++) 
		{
			boardTransforms [x].gameObject.SetActive (true);
			boardTransforms [x].SetSiblingIndex (x);
		}
	}

	public Transform GetBoardPosition ()
	{
		int x = ModelHelper.model.GetPlayedCardsCount () - 1;
		// With no cards played the count gives -1, which is clamped to slot 0.
		x = x < 0 ? 0 : x;
		return boardTransforms [x];
	}

	public Transform GetPlayerPosition (int index)
	{
		return playerTransforms [index];
	}
}
