/*
 * Serializable record of one card; DataManager saves each field as an int, and CardView builds
 * sprite paths from the suit numbers.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Card 
{
    public int value;
    public Suit suit;
    public State state;
    public int playerIndex;
    public int index;

    public enum Suit
    {
        heart = 0,
        diamond = 1,
        spade = 2,
        club = 3
    }

    public enum State
    {
        None,
        Selected,
        Hided,
        Played,
        Disabled
    }
}
