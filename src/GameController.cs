/*
 * Runs the card game for four seats, numbered 1 to 4 with seat 4 the human, over rounds of
 * thirteen tricks. Start either begins a new Model or restores the five save files, then TurnsLoop
 * drives play. That loop runs the pass phase, then seats play in rotation: the AI through GetCard
 * and the human through the TryConfirmPlayerTurn notification, both checked by
 * CanPlayWithSelectedCard. Each full trick goes to ManageTurnLoser, and after the thirteenth the
 * scores decide between a new round and the end of the game. Views refresh through ReloadCards
 * notifications, and OnDisable saves the whole state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

public class GameController : MonoBehaviour {

    public const int humanPlayerIndex = 4;
    private DataManager dataManager;
    private Model model;
    public static GameController instance;

    [SerializeField]
    private InfoPanel infoPanel;
    [SerializeField]
    private GameObject heartsBreakPanel;
    [HideInInspector]
    public List<Card> turnCards = new List<Card>();
    /// <summary>
    /// Cleared only while the human is to play; TurnsLoop waits until UpdatePlayedData sets it
    /// again.
    /// </summary>
    private bool isPlayerTurnConfirmed = true;
    private bool canUseHearts;
    private int turnPlayerIndex;
    /// <summary>
    /// Tricks completed this round, from 0 to 13. A value of 0 also marks the first trick for the
    /// rules.
    /// </summary>
    private int turnIndex;

	void Start () 
    {
        instance = this;
        NotificationCenter.DefaultCenter().AddObserver(this, "TryConfirmPlayerTurn");
        dataManager = new DataManager();
        if (GameTypeManager.isNewGame)
            InitNewStage(true);
        else
            LoadStage();
    }

    private void InitNewStage(bool isNewGame)
    {
        ModelHelper.model = model = new Model();
        turnPlayerIndex = model.GetFirstTurnPlayerIndex();
        turnIndex = 0;
        turnCards.Clear();
        // A new round keeps the running totals; only a new game clears all scores.
        if(isNewGame)
            ScoreManager.ClearAllScores();
        canUseHearts = false;
        StartCoroutine(TurnsLoop());
        // ReloadCards runs first so the views read the new model. InitCards then brings cards back
        // from the field to their hands, enabled and unselected.
        NotificationCenter.DefaultCenter().PostNotification("ReloadCards");
        NotificationCenter.DefaultCenter().PostNotification("InitCards");

    }

    private void LoadStage()
    {
        ModelHelper.model = model = new Model();
        // The three values are read in the order SaveGameData writes them.
        List<int> data = dataManager.LoadGameData();
        turnIndex        = data[0];
        turnPlayerIndex  = data[1];
        canUseHearts     = data[2] != 0;
        model.cards      = dataManager.LoadModel();
        // The card views start unselected, so the restored model does too.
        foreach (Card card in model.cards)
            model.UnSelectCard(card.index);
        turnCards        = dataManager.LoadTurnCards();
        dataManager.LoadCurrentScore();
        dataManager.LoadTotalScore();
        NotificationCenter.DefaultCenter().PostNotification("ReloadCards");
        // Puts the restored trick's cards on the field back in play order.
        NotificationCenter.DefaultCenter().PostNotification(this, "SetPlayedCardSibling", turnCards);
        // This is set only after the reload above, so restored cards were placed without
        // animation, while later reloads animate.
        GameTypeManager.isNewGame = true;
        // A game left at the end-of-round score panel goes on with the next round, as Play Again
        // would; the round's points are already in the saved totals.
        if (turnIndex == 13)
            InitNewStage(false);
        else
            StartCoroutine(TurnsLoop());
    }

    private IEnumerator TurnsLoop()
    {
        SFXManager.instance.PlaySfx(SFXManager.Sounds.Shuffle);
        // Passing happens only at the start of a fresh round, with no tricks played and no cards
        // on the table; a resumed game skips it.
        if (turnIndex == 0 && turnCards.Count == 0)
        {   
            PassCard.instance.SetPassCardValue();
        }
        else
        {
            PassCard.instance.DisablePassCard();
        }
        while (PassCard.instance.IsPassCardNow())
        {
            yield return null;
            // The first seat is re-read each frame, so it matches the hands once passing ends.
            turnPlayerIndex = model.GetFirstTurnPlayerIndex();
        }
        yield return new WaitForSeconds(0.5f);
     
        while (true)
        {
            // A trick ends when the model counts four played cards. Seats rotate 1, 2, 3, 4 and
            // back to 1.
            while (model.GetPlayedCardsCount() < 4)
            {
                if (turnPlayerIndex != humanPlayerIndex)
                {
                    PlayCardAI();
                }
                else
                {
                    isPlayerTurnConfirmed = false;
                }
                while (!isPlayerTurnConfirmed)
                {
                    yield return null;
                }
                // The turn passes on before the pause, so a game saved during it resumes with the
                // next player.
                turnPlayerIndex = turnPlayerIndex + 1 >= 5 ? 1 : turnPlayerIndex + 1;
                yield return new WaitForSeconds(1f);
            }

            yield return new WaitForSeconds(1f);
            ManageTurnLoser(turnCards);

            // The thirteenth trick ends the round.
            if (++turnIndex == 13)
            {
                // The round's points are added first, so the round that reaches 100 ends the game.
                ScoreManager.IncreaseStageScore();
                if (ScoreManager.ShouldContinueGame())
                {
                    infoPanel.ShowScores();
                    while (infoPanel.IsActive())
                    {
                        yield return null;
                    }
                    // InitNewStage starts a fresh TurnsLoop, so this one must end with yield
                    // break, or two loops would play at once.
                    InitNewStage(false);
                    yield return new WaitForSeconds(1f);
                    yield break;
                }
                else
                {
                    // The game is over: disabled first, so that OnDisable saves no more, then the
                    // saves are deleted before the final panel, so the finished game cannot be
                    // resumed however the player leaves it.
                    enabled = false;
                    dataManager.DeleteAllData();
                    infoPanel.ShowScores();
                    NotificationCenter.DefaultCenter().PostNotification("OnGameWon");
                    while (infoPanel.IsActive())
                    {
                        yield return null;
                    }
                    // Returns to the scene named "1" once the final panel is closed.
                    SceneLoader.SLoadScene("1");
                }
            }

            SFXManager.instance.PlaySfx(SFXManager.Sounds.Flip);
            
            turnCards.Clear();
            yield return new WaitForSeconds(1f);
        }
    }

    private void ManageTurnLoser(List<Card> turnCards)
    {
        model.DisableCards(turnCards);
        // GetTurnLoser names the seat that takes the trick. That seat leads next and receives the
        // trick's points, and the reload sends the taken cards toward it.
        turnPlayerIndex = model.GetTurnLoser(turnCards);
        ScoreManager.IncreaseTurnScore(turnPlayerIndex, model.CalculateTurnScore(turnCards));
        NotificationCenter.DefaultCenter().PostNotification("ReloadCards");
    }

    /// <summary>
    /// AI choice: the two of clubs to open the round; otherwise the highest card of the led suit
    /// that is below some played card, else its first such card; the queen of spades when void,
    /// after the first trick; else a random legal card.
    /// </summary>
    private Card GetCard(bool isFirstTurn, int playerIndex, Card initialCard)
    {
        List<Card> cards = model.GetPlayerCards(playerIndex);

        // No led card on the first trick means this seat opens the round.
        if (isFirstTurn && initialCard == null)
        {
            return model.GetCard(Card.Suit.club, 2);
        }
        else
        {
            if (initialCard != null)
            {
                List<Card> cardsWithInitialSuit = new List<Card>();
                foreach (var card in cards)
                {
                    if (card.suit == initialCard.suit && card.state != Card.State.Disabled)
                    {
                        cardsWithInitialSuit.Add(card);
                    }
                }

                if (cardsWithInitialSuit.Count > 0)
                {
                    // Example: holding 3, 9 and 13 of the led suit with a 10 on the table, the
                    // search starts at 3. The 9 replaces it, being below 10 and above 3, and 13 is
                    // never below 10, so 9 is played.
                    Card maxCardValue = cardsWithInitialSuit[0];
                    foreach (var currentCard in cardsWithInitialSuit)
                    {
                        foreach (var card in turnCards)
                        {
                            if (currentCard.value < card.value && currentCard.value > maxCardValue.value)
                            {
                                maxCardValue = currentCard;
                            }
                        }
                    }
                    return maxCardValue;
                }

                Card queenOfSpades = model.GetCard(Card.Suit.spade, 12);
                // After the first trick, a seat with no card of the led suit sheds the queen of
                // spades if it still holds it.
                if (!isFirstTurn && queenOfSpades.playerIndex == playerIndex && queenOfSpades.state != Card.State.Disabled)
                {
                    return queenOfSpades;
                }

                while (true)
                {
                    // Random picks skip taken cards and remove illegal ones from cards, so each
                    // retry has fewer candidates.
                    int random = Random.Range(0, cards.Count);
                    if (cards[random].state != Card.State.Disabled)
                    {
                        if (CanPlayWithSelectedCard(cards[random], turnIndex == 0, turnCards.Count > 0 ? turnCards[0] : null, playerIndex))
                        {
                            return cards[random];
                        }
                        else
                        {
                            cards.Remove(cards[random]);
                        }
                    }
                }
            }
        }

        // Reached when this seat leads after the first trick.
        while (true)
        {
            int random = Random.Range(0, cards.Count);
            if (cards[random].state != Card.State.Disabled)
            {
                if (CanPlayWithSelectedCard(cards[random], turnIndex == 0, turnCards.Count > 0 ? turnCards[0] : null, playerIndex))
                {
                    return cards[random];
                }
                else
                {
                    cards.Remove(cards[random]);
                }
            }
        }
    }

    private bool CanPlayWithSelectedCard(Card card, bool isFirstTurn, Card initialCard, int playerIndex)
    {
        // Each rule returns false, and shows its message only when the human is the player, so AI
        // retries stay silent.
        if (isFirstTurn && initialCard == null)
        {
            if (card.suit == Card.Suit.club && card.value == 2)
            {
                return true;
            }
            else
            {
                if (playerIndex == humanPlayerIndex)
                {
                    infoPanel.ShowMessage("Invalid Move" + "\n\n" + "You must play the Two of Clubs on the first trick of a hand.", "Okay");
                }
                return false;
            }
        }
        else
        {
            if (isFirstTurn)
            {
                if (card.suit == Card.Suit.spade && card.value == 12)
                {
                    if (playerIndex == humanPlayerIndex)
                    {
                        infoPanel.ShowMessage("Invalid Move" + "\n\n" + "You may not play the Queen of Spades on the first trick of a hand.", "Okay");
                    }
                    return false;
                }
                if (card.suit == Card.Suit.heart)
                {
                    if (playerIndex == humanPlayerIndex)
                    {
                        infoPanel.ShowMessage("Invalid Move" + "\n\n" + "You may not play the Heart card on the first trick of a hand.", "Okay");
                    }
                    return false;
                }
            }
        }

        List<Card> cards = model.GetPlayerCards(playerIndex);
        // Following suit: the first untaken card of the led suit found in the hand settles the
        // check, and the played card must then match that suit.
        if (initialCard != null)
        { 
            foreach(var item in cards)
            {
                if (item.suit == initialCard.suit && item.state != Card.State.Disabled)
                {
                    if (card.suit != initialCard.suit)
                    {
                        if (playerIndex == humanPlayerIndex)
                        {
                            infoPanel.ShowMessage("Invalid Move" + "\n\n" + "You must play a card from the suit that was led.", "Okay");
                        }
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
        }

        // A heart may be led before hearts are broken only when every untaken card in the hand is
        // a heart.
        if (card.suit == Card.Suit.heart && !canUseHearts && initialCard == null)
        {
            foreach (var item in cards)
            {
                if (item.suit != Card.Suit.heart && item.state != Card.State.Disabled)
                {
                    if (playerIndex == humanPlayerIndex)
                    {
                        infoPanel.ShowMessage("Invalid Move" + "\n\n" + "You may not lead with hearts until a hearts has been played.", "Okay");
                    }
                    return false;
                }
            }
            // Hearts are marked broken only on paths that go on to return true, so a rejected card
            // never breaks them.
            if (!canUseHearts)
            {
                canUseHearts = true;
                heartsBreakPanel.SetActive(true);
            }
        }
        else if(card.suit == Card.Suit.heart && !canUseHearts && initialCard != null && initialCard.suit != Card.Suit.heart)
        {
            // Discarding a heart when another suit was led also breaks hearts.
            canUseHearts = true;
            heartsBreakPanel.SetActive(true);
        }
        return true;
    }

    private void PlayCardAI()
    {
        // The AI plays for the seat whose turn it is, given the led card if there is one.
        turnCards.Add(GetCard(turnIndex == 0, turnPlayerIndex, turnCards.Count > 0 ? turnCards[0] : null));
        UpdatePlayedData();
    }

    private void TryConfirmPlayerTurn()
    {
        // Ignored unless the human is awaited. With no selection or an illegal card nothing
        // changes, and TurnsLoop keeps waiting.
        if (turnPlayerIndex == humanPlayerIndex && !isPlayerTurnConfirmed)
        {
            Card card = model.GetPlayerSelectedCard(humanPlayerIndex);
            if (card != null)
            {
                if (CanPlayWithSelectedCard(card, turnIndex == 0, turnCards.Count > 0 ? turnCards[0] : null, humanPlayerIndex))
                {
                    turnCards.Add(card);
                    UpdatePlayedData();
                }
            }
        }
    }

    private void UpdatePlayedData()
    {
        // The newest trick card is marked played in the model, views refresh, and the waiting loop
        // is released.
        model.PlayCard(turnCards[turnCards.Count - 1]);
        NotificationCenter.DefaultCenter().PostNotification("ReloadCards");
        isPlayerTurnConfirmed = true;
    }

    private void OnDisable()
    {
        // All five files are saved whenever the component is disabled, which in Unity includes the
        // object being destroyed on a scene change.
        dataManager.SaveModel(model.cards);
        dataManager.SaveGameData(turnIndex, turnPlayerIndex, canUseHearts ? 1 : 0);
        dataManager.SaveCurrentScore();
        dataManager.SaveTotalScore();
        dataManager.SaveTurnCards(turnCards);
    }
}
