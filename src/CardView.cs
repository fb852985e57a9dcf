/*
 * Shows one card of a seat's hand and turns clicks into selections in the model. In normal play
 * only one card is selected at a time, because the others are cleared first through the
 * UnselectCard notification. During the pass phase up to three cards are collected in PassCard's
 * list instead. SetupCard mirrors the model card's state, and MoveToTarget slides played cards to
 * the board and taken cards toward the seat that took them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CardView : MonoBehaviour {

    [SerializeField]
    private RectTransform content;
    [SerializeField]
    private GameObject field;

    [HideInInspector]
    public int index;

    /// <summary>
    /// A pivot y of 0.3 sits lower than 0.5, so a selected card's content is shown 0.2 of its
    /// height higher than an unselected one.
    /// </summary>
    private Vector2 selectedPivot = new Vector2(0.5f, 0.3f);
    private Vector2 unselectedPivot = new Vector2(0.5f, 0.5f);
    private Vector2 targetPivot;

    private bool isSelected;
    private Image image;
    private CardsCollectionView parentView;
    private Card currentCard;

    private void Awake()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "SetPlayedCardSibling");
        NotificationCenter.DefaultCenter().AddObserver(this, "UnselectCard");
        parentView = GetComponentInParent<CardsCollectionView>();
        image = GetComponentInChildren<Image>();
        targetPivot = content.pivot;

        GetComponent<Button>().onClick.AddListener(() =>
        {
            // Outside the pass phase a click toggles the card. Every view is told to unselect
            // before this one selects, so it ends as the only selection.
            if (!PassCard.instance.IsPassCardNow())
            {
                if (isSelected)
                {
                    UnselectCard();
                    return;
                }
                else 
                {
                    NotificationCenter.DefaultCenter().PostNotification("UnselectCard");
                    SelectCard();
                    return;
                }
            }
            
            // In the pass phase, cards stay in PassCard.selectedCards in click order and a fourth
            // click drops the oldest. After clicks on A, B and C, a click on D unselects A and
            // leaves B, C, D.
            if (isSelected)
            {
                PassCard.instance.selectedCards.Remove(this);
                UnselectCard();
            }
            else if (PassCard.instance.selectedCards.Count < 3)
            {
                SelectCard();
                PassCard.instance.selectedCards.Add(this);
            }
            else
            {
                // A view's index equals its position in parentView.cards (set in
                // CardsCollectionView.Awake), so the stored view is found there.
                parentView.cards[PassCard.instance.selectedCards[0].index].UnselectCard();
                PassCard.instance.selectedCards.RemoveAt(0);
                SelectCard();
                PassCard.instance.selectedCards.Add(this);
            }
        });
    }

    private void Update()
    {
        // Cards on the board or already taken snap to a centred pivot. Others ease toward
        // targetPivot at one pivot unit per second, so the 0.2 lift takes 0.2 s.
        if (currentCard.state == Card.State.Played || currentCard.state == Card.State.Disabled)
        {
            content.pivot = new Vector2(0.5f, 0.5f);
        }
        else
        {
            content.pivot = Vector2.MoveTowards(content.pivot, targetPivot, Time.deltaTime);
        }
    }

    public void UnselectCard()
    {
        if (!isSelected)
        {
            return;
        }
        isSelected = false;
        targetPivot = unselectedPivot;
        ModelHelper.model.UnSelectCard(parentView.playerIndex, index);
    }

    private void SelectCard()
    {
        isSelected = true;
        SFXManager.instance.PlaySfx(SFXManager.Sounds.Move);
        targetPivot = selectedPivot;
        ModelHelper.model.SelectCard(parentView.playerIndex, index);
    }

    public void SetupCard(int cardIndex, int playerIndex)
    {
        currentCard = ModelHelper.model.GetPlayerCards(playerIndex)[cardIndex];
        // The path is the suit number, an underscore and the value, so the queen of spades (suit
        // 2, value 12) loads cards/2_12.
        Sprite sprite = (Sprite)Resources.Load("cards/" + ((int)currentCard.suit).ToString() + "_" + currentCard.value.ToString(), typeof(Sprite));
        image.sprite = sprite;

        switch (currentCard.state)
        {
            case Card.State.None:
                gameObject.SetActive(true);
                break;

            // On resume a played card stays where it is and the component is switched off.
            // Otherwise it slides to the board once: MoveToTarget switches the component off on
            // arrival, and later reloads skip the move.
            case Card.State.Played:
                gameObject.SetActive(true);
                image.enabled = true;
                content.pivot = new Vector2(0.5f, 0.5f);
                gameObject.transform.SetParent(field.transform);
                if (!GameTypeManager.isNewGame)
                {
                    this.enabled = false;
                    return;
                }
                if (this.enabled)
                    StartCoroutine(MoveToTarget(CardTargetTransform.instance.GetBoardPosition()));
                break;

            // On resume a taken card is hidden at once. Otherwise, while still active, it slides
            // toward the seat from GetTurnLoser, lowered by one to index the positions.
            // MoveToTarget then hides it, so later reloads leave it alone.
            case Card.State.Disabled:
                if (!GameTypeManager.isNewGame)
                {
                    gameObject.SetActive(false);
                    return;
                }
                if (gameObject.activeInHierarchy)
                {
                    int winnerIndex = ModelHelper.model.GetTurnLoser(GameController.instance.turnCards) - 1;
                    StartCoroutine(MoveToTarget(CardTargetTransform.instance.GetPlayerPosition(winnerIndex)));
                }
                break;

            case Card.State.Hided:
                gameObject.SetActive(true);
                image.enabled = false;
                break;
        }
    }

    private void SetPlayedCardSibling(Notification notification)
    {
        // The data is the current trick's list. The card is matched by suit and value, and its
        // list position becomes its sibling order on the field.
        List<Card> playedCards = (List<Card>)notification.data;

        for (int i = 0; i < playedCards.Count; i++)
        {
            if (playedCards[i].suit == currentCard.suit && playedCards[i].value == currentCard.value)
            {
                gameObject.transform.SetSiblingIndex(i);
                return;
            }
        }
    }

    private IEnumerator MoveToTarget(Transform target)
    {
        SFXManager.instance.PlaySfx(SFXManager.Sounds.Move);
        while (transform.position != target.position)
        {
            transform.position = Vector3.MoveTowards(transform.position, target.position, 0.5f);
            yield return new WaitForEndOfFrame();
        }
        // Hiding a taken card, or switching off a played card's component, is what later lets
        // SetupCard skip moving it again.
        if(currentCard.state == Card.State.Disabled)
        {
            gameObject.SetActive(false);
        }
        else if(currentCard.state == Card.State.Played)
        {
            this.enabled = false;
        }
    }
}
