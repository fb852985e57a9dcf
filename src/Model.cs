using System;
using System.Collections.Generic;
using UnityEngine;

public class Model
{
	public List<Card> cards = new List<Card>();

    /// <summary>
    /// Builds 52 cards, values 2 to 14 per suit, so index equals position in cards; DisableCards
    /// relies on that.
    /// </summary>
    public Model()
    {
        int cardIndex = 0;
        foreach (Card.Suit value in Enum.GetValues(typeof(Card.Suit)))
        {
            for (int i = 2; i < 15; i++)
            {
                Card card = new Card();
                card.state = Card.State.None;
                card.value = i;
                card.suit = value;
                card.index = cardIndex++;
                this.cards.Add(card);
            }
        }
        this.InitPlayersCards();
    }

    // Create players and assign cards for each player
    public void InitPlayersCards()
    {
        // Copy of the deck so dealt cards can be removed without touching the model's list; 4
        // times 13 uses all 52.
        List<Card> deck = new List<Card>(this.cards);
        // Create 4 players
        for (int i = 0; i < 4; i++)
        {
            // Deal 13 cards to each player
            for (int j = 0; j < 13; j++)
            {
                // Pick a random card from the remaining deck
                int index = UnityEngine.Random.Range(0, deck.Count);
                Card card = deck[index];
                card.playerIndex = i + 1;
                // Player 4 is the human; computer players' cards are dealt face down, as Hided.
                card.state = card.playerIndex != GameController.humanPlayerIndex ? Card.State.Hided : Card.State.None;
                deck.RemoveAt(index);
            }
        }
    }

    // This method creates collection for player with specified playerIndex
    public List<Card> GetPlayerCards(int playerIndex)
    {
        List<Card> list = new List<Card>();
        foreach (Card current in this.cards)
        {
            if (current.playerIndex == playerIndex)
            {
                list.Add(current);
            }
        }
        return list;
    }

    // Toggle selection of card by its index in Model's cards collection
    public void SwitchPlayerCardState(int index)
    {
        if (this.cards[index].state == Card.State.Selected)
        {
            this.cards[index].state = Card.State.None;
        }
        else if (this.cards[index].state == Card.State.None)
        {
            this.cards[index].state = Card.State.Selected;
        }
    }

    // Return playerIndex to move first: the owner of the two of clubs
    public int GetFirstTurnPlayerIndex()
    {
        for (int i = 0; i < this.cards.Count; i++)
        {
            if (this.cards[i].suit == Card.Suit.club && this.cards[i].value == 2)
            {
                return this.cards[i].playerIndex;
            }
        }
        // Falls back to player 1 if no two of clubs is found.
        return 1;
    }

    /// <summary>
    /// cellIndex is a position in GetPlayerCards order, which follows deck order, not the on-screen
    /// layout.
    /// </summary>
    public void SelectCard(int playerIndex, int cellIndex)
    {
        int cardIndex = this.cards.IndexOf(this.GetPlayerCards(playerIndex)[cellIndex]);
        this.cards[cardIndex].state = Card.State.Selected;
    }

    // Make card unselected
    public void UnSelectCard(int playerIndex, int cellIndex)
    {
        int cardIndex = this.cards.IndexOf(this.GetPlayerCards(playerIndex)[cellIndex]);
        if (this.cards[cardIndex].state == Card.State.Selected)
        {
            this.cards[cardIndex].state = Card.State.None;
        }
    }

    // Reference method to Select method with Card chosen
    public void SelectCard(Card card)
    {
        int index = this.cards.IndexOf(card);
        this.cards[index].state = Card.State.Selected;
    }

    // Reference method to Unselect method with card index passed
    public void UnSelectCard(int cardIndex)
    {
        // Restores the pre-selection state: Hided for computer players, None for player 4.
        if (this.cards[cardIndex].state == Card.State.Selected)
        {
            this.cards[cardIndex].state = this.cards[cardIndex].playerIndex != GameController.humanPlayerIndex ? Card.State.Hided : Card.State.None;
        }
    }

    // Card is played, so there's nothing else left to do on it.
    public void PlayCard(Card card)
    {
        int index = this.cards.IndexOf(card);
        this.cards[index].state = Card.State.Played;
    }

    /// <summary>
    /// Uses each card's own index field rather than IndexOf, so the cards must come from this
    /// model's deck.
    /// </summary>
    public void DisableCards(List<Card> _cards)
    {
        foreach (Card current in _cards)
        {
            this.cards[current.index].state = Card.State.Disabled;
        }
    }

    // Calculates the total score for each turn. Hearts = 1 score point, Spade Queen = 13 score points, else zero
    public int CalculateTurnScore(List<Card> cardsList)
    {
        int score = 0;
        foreach (Card current in cardsList)
        {
            if (current.suit == Card.Suit.heart)
            {
                score++;
            }
            else if (current.suit == Card.Suit.spade && current.value == 12)
            {
                score += 13;
            }
        }
        return score;
    }

    // Turn loser is the player with the highest card of the led suit
    public int GetTurnLoser(List<Card> cardsList)
    {
        // The first card in the list sets the led suit; off-suit cards never take the trick,
        // whatever their value.
        Card card = cardsList[0];
        foreach (Card current in cardsList)
        {
            if (current.suit == card.suit && current.value > card.value)
            {
                card = current;
            }
        }
        return card.playerIndex;
    }

    // Get played cards number
    public int GetPlayedCardsCount()
    {
        int count = 0;
        foreach (Card current in this.cards)
        {
            if (current.state == Card.State.Played)
            {
                count++;
            }
        }
        return count;
    }

    // Get player's selected card
    public Card GetPlayerSelectedCard(int playerIndex)
    {
        foreach (Card current in this.GetPlayerCards(playerIndex))
        {
            if (current.state == Card.State.Selected)
            {
                return current;
            }
        }
        return null;
    }

    // Get card by Suits and its value
    public Card GetCard(Card.Suit suit, int value)
    {
        foreach (Card current in this.cards)
        {
            if (current.suit == suit && current.value == value)
            {
                return current;
            }
        }
        return null;
    }

    // Shift card's playerIndex by value, wrapping around 4 players
    public void IncreaseCardPlayerIndex(int cardIndex, int value)
    {
        this.cards[cardIndex].playerIndex += value;
        if (this.cards[cardIndex].playerIndex > 4)
        {
            this.cards[cardIndex].playerIndex -= 4;
        }
    }
}
