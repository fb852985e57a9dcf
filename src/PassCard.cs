/*
 * Runs the card-passing step. SetPassCardValue picks a pass direction from the sum of all totals,
 * and the human's picks are gathered in selectedCards. A PassCardPressed notification then gives
 * each computer player three random selected cards and moves every Selected card by passCardValue
 * seats. Observers are then told to unselect and reload cards. Awake sets the static instance that
 * PassCardProcess reads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PassCard : MonoBehaviour
{
	[SerializeField]
	private InfoPanel infoPanel;

	[SerializeField]
	private GameObject passCard;

	[HideInInspector]
	public List<CardView> selectedCards;

	private int passCardValue;

	public static PassCard instance;

    private void Awake()
    {
        PassCard.instance = this;
        NotificationCenter.DefaultCenter().AddObserver(this, "PassCardPressed");
    }

    public void SetPassCardValue()
    {
        this.passCard.SetActive(true);
        // Every hand adds 26 to the sum, or 78 when one player takes all points. So 0 passes left,
        // 26 right, 52 top, and 78 or more passes nothing.
        switch (ScoreManager.GetAllScores() / 26)
        {
            case 0:
                this.passCard.GetComponentInChildren<Text>().text = "To Pass Them To The Left";
                // Seat offset added to each passed card's owner: with 1, player 1's cards go to
                // player 2, and player 4's cards wrap to player 1.
                this.passCardValue = 1;
                break;
            case 1:
                this.passCard.GetComponentInChildren<Text>().text = "To Pass Them To The Right";
                this.passCardValue = 3;
                break;
            case 2:
                this.passCard.GetComponentInChildren<Text>().text = "To Pass Them To The Top";
                this.passCardValue = 2;
                break;
            default:
                this.DisablePassCard();
                break;
        }
    }

    public void DisablePassCard()
    {
        this.passCard.SetActive(false);
        this.passCardValue = 0;
    }

	public bool IsPassCardNow()
	{
		return this.passCardValue != 0;
	}

    // Select three player cards to pass to the subsequent player
    private void PassCardPressed()
    {
        // Only exactly three picks go ahead. The list is emptied before the pass, so the next pass
        // step starts with no picks.
        if (this.selectedCards.Count == 3)
        {
            this.selectedCards.Clear();
            this.PassCardProcess();
            this.DisablePassCard();
            NotificationCenter.DefaultCenter().PostNotification("UnselectCard");
            NotificationCenter.DefaultCenter().PostNotification("ReloadCards");
        }
        else
        {
            this.infoPanel.ShowMessage("Invalid Move\n\nYou must select three cards to pass to the specified player.", "Okay");
        }
    }

    private void PassCardProcess()
    {
        // Computer players select three random cards each
        for (int i = 1; i < 4; i++)
        {
            int selectedCount = 0;
            List<Card> playerCards = ModelHelper.model.GetPlayerCards(i);
            while (selectedCount < 3)
            {
                // Random picks repeat until three distinct cards are Selected, and a pick that is
                // already Selected is not counted.
                int index = Random.Range(0, playerCards.Count);
                if (playerCards[index].state != Card.State.Selected)
                {
                    ModelHelper.model.SelectCard(playerCards[index]);
                    selectedCount++;
                }
            }
        }
        // Move selected cards to the target player by passCardValue
        for (int j = 0; j < ModelHelper.model.cards.Count; j++)
        {
            if (ModelHelper.model.cards[j].state == Card.State.Selected)
            {
                // With value 3, a card of player 2 becomes 5 and wraps to player 1.
                ModelHelper.model.IncreaseCardPlayerIndex(j, PassCard.instance.passCardValue);
                // Unselect after reassignment so Hided or None follows the new owner.
                ModelHelper.model.UnSelectCard(j);
            }
        }
    }
}
