/*
 * Holds one seat's card views and passes notifications on to them. ReloadCards refreshes each view
 * from the model, and InitCards returns every view to this container, enabled and unselected.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardsCollectionView : MonoBehaviour {

    public int playerIndex;

    [SerializeField]
    public List<CardView> cards;

    private void Awake()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "ReloadCards");
        NotificationCenter.DefaultCenter().AddObserver(this, "InitCards");
        for (int i = 0; i < cards.Count; i++)
        {
            // Each view's index is its list position, which is also the card index SetupCard reads
            // from the model.
            cards[i].index = i;
        }
    }

    private void ReloadCards()
    {
        for (int i = 0; i < cards.Count; i++)
        {
            cards[i].SetupCard(i, playerIndex);
        }
    }

    private void InitCards()
    {
        foreach (var card in cards)
        {
            card.enabled = true;
            card.transform.SetParent(transform);
            card.UnselectCard();
        }
    }
}
