using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : Harness
{
    // Job 4: the player's legal card and three computer cards; the trick's points to its winner.
    [Fact]
    public void TrickGoesToTheHighestCardOfTheLedSuit()
    {
        Resume(Deal("3_2", "3_5", "0_3"), 0, 4, false, 20, 20, 20, 20);
        Assert.Equal("You must play the Two of Clubs on the first trick of a hand.", TryPlay("3_5").Split("\n\n")[1]);
        Assert.Null(TryPlay("3_2"));
        Do("wait 3.5");
        var trick = Field;
        Assert.Equal(4, trick.Count);
        Assert.Equal((4, "3_2"), trick[0]);
        var winner = trick.Where(c => c.card[0] == '3').OrderBy(c => int.Parse(c.card.Substring(2))).Last();
        int points = trick.Sum(c => c.card[0] == '0' ? 1 : c.card == "2_12" ? 13 : 0);
        Do("wait 2.5");
        Assert.Empty(Field.Intersect(trick));
        Assert.Equal(points, RoundScore(winner.player));
    }
}

public class RoundTests : Harness
{
    // Job 5: after 13 tricks the score panel; Play Again deals the next round.
    [Fact]
    public void RoundEndsWithTheScorePanel()
    {
        PlayerPrefs.SetString("PlayerName", "Ann");
        Start();
        Do("click NewGame");
        Do("wait 1");
        foreach (CardView card in Hand.Take(3))
            Do("click " + card.name);
        Do("click Pass");
        PlayRound();
        string screen = Program.Screen();
        int[] totals = Enumerable.Range(1, 4).Select(ScoreManager.GetPlayerTotalScore).ToArray();
        Assert.True(totals.Sum() == 26 || totals.Count(t => t == 26) == 3, screen);
        // The panel's text and its score rows name each player the same way.
        foreach (string name in new[] { "Ivo Kestrel", "Lena Marsh", "Otto Finch", "Ann" })
        {
            Assert.Contains(name + "\t", screen);
            Assert.Contains(name + "...", screen);
        }
        Assert.Contains("Play Again", screen);
        Do("click OK");
        Do("wait 1");
        Assert.Equal(13, Hand.Count);
        Assert.Contains("To Pass Them To The Right", Program.Screen());
        // A later message comes without the score rows.
        string message = Do("click Pass");
        Assert.Contains("You must select three cards", message);
        Assert.DoesNotContain("Ivo Kestrel", message);
    }
}

public class GameEndTests : Harness
{
    // Job 6: the round that reaches 100 ends the game, the lowest total wins, no save is left.
    [Fact]
    public void GameEndsInTheRoundThatReaches100()
    {
        // Left by OK or by Back at the final panel, the game cannot be continued.
        foreach (string leave in new[] { "OK", "Back" })
        {
            Model model = new Model();
            Resume(model, 0, model.GetFirstTurnPlayerIndex(), false, 99, 99, 99, 50);
            PlayRound();
            Assert.StartsWith("You win!!!", Label("Info").text);
            Assert.Contains("[Facebook] Game Won", Log);
            Do("click " + leave);
            Do("wait 1");
            Assert.False(System.IO.File.Exists(System.IO.Path.Combine(Data, "savedModel.gd")));
            Assert.Contains("(Continue, off)", Program.Screen());
        }
    }
}

public class PlayTests : Harness
{
    static string[] Sprites(System.Collections.Generic.IEnumerable<CardView> cards)
    {
        return cards.Select(Sprite).ToArray();
    }

    // Job 3: three cards passed to the left (a fourth click drops the oldest); fewer is refused.
    [Fact]
    public void PassingGivesThreeCards()
    {
        Start();
        Do("click NewGame");
        Do("wait 1");
        string[] dealt = Sprites(Hand);
        Do("click Pass");
        Assert.Contains("You must select three cards to pass to the specified player.", Message);
        Do("click OK");
        for (int i = 1; i <= 4; i++)
            Do("click Card" + i);
        Do("click Pass");
        Assert.DoesNotContain("[Pass]", Program.Screen());
        Assert.Equal(13, Hand.Count);
        Engine.Quit();
        Model saved = new Model { cards = new DataManager().LoadModel() };
        Assert.Equal(dealt.Skip(1).Take(3), saved.cards.Where(c => c.playerIndex == 1 && dealt.Contains((int)c.suit + "_" + c.value)).Select(c => (int)c.suit + "_" + c.value));
        Assert.Equal(3, saved.GetPlayerCards(4).Count(c => !dealt.Contains((int)c.suit + "_" + c.value)));
    }

    // The second round passes right, the third across, the fourth not at all.
    [Fact]
    public void PassDirectionFollowsTheRound()
    {
        foreach (var (totals, label, to) in new[] { (new[] { 13, 13, 0, 0 }, "Right", 3), (new[] { 26, 0, 26, 0 }, "Top", 2) })
        {
            Model model = new Model();
            Resume(model, 0, 1, false, totals);
            Assert.Contains("To Pass Them To The " + label, Program.Screen());
            string[] passed = Sprites(Hand.Take(3));
            Do("click Card1");
            Do("click Card2");
            Do("click Card3");
            Do("click Pass");
            Engine.Quit();
            Assert.All(new DataManager().LoadModel().Where(c => passed.Contains((int)c.suit + "_" + c.value)), c => Assert.Equal(to, c.playerIndex));
        }
        Resume(new Model(), 0, 1, false, 26, 26, 26, 0);
        Assert.DoesNotContain("[Pass]", Program.Screen());
    }

    // Job 7: Back saves the game; Continue restores hand, field and scores, and play goes on.
    [Fact]
    public void LeftGameResumes()
    {
        Start();
        Do("click NewGame");
        Do("wait 1");
        Do("click Card1");
        Do("click Card2");
        Do("click Card3");
        Do("click Pass");
        Assert.True(PlayCard());
        string[] hand = Sprites(Hand);
        var field = Field;
        Assert.Contains("[Continue]", Do("click Back"));
        Do("click Continue");
        Assert.Equal(hand, Sprites(Hand));
        Assert.Equal(field, Field);
        for (int i = 0; i < 10 && Field.Count < 4; i++)
            Do("wait 0.5");
        Assert.Equal(4, Field.Count);
        Assert.Single(Field, c => c.player == 4);
        Assert.Equal(12, Hand.Count);
    }

    // A card selected before leaving comes back unselected: after Continue the clicked card is
    // the one played.
    [Fact]
    public void ResumedGameHasNoHiddenSelection()
    {
        Resume(Deal("3_2", "0_3"), 0, 4, false, 20, 20, 20, 20);
        Do("click " + Hand.First(c => Sprite(c) == "0_3").name);
        Do("click Back");
        Do("click Continue");
        Do("wait 1");
        Assert.Null(TryPlay("3_2"));
        Assert.Equal((4, "3_2"), Field[0]);
    }

    // Straight after Continue the player's turn is still shut: the card is played once, after the
    // pause, and the trick holds one card of the player's.
    [Fact]
    public void ResumedGameWaitsForThePlayersTurn()
    {
        Resume(Deal("1_4", "1_5"), 1, 4, false, 20, 20, 20, 20);
        Do("click Back");
        Do("click Continue");
        Assert.Null(TryPlay("1_4"));
        Assert.Empty(Field);
        Do("wait 1");
        Do("click Play");
        Assert.Null(TryPlay("1_5"));
        Do("wait 2");
        Assert.Single(Field, c => c.player == 4);
        Assert.Equal((4, "1_4"), Field[0]);
    }

    // A game left at the end-of-round score panel goes on with the next round and its totals.
    [Fact]
    public void GameLeftAtTheScorePanelDealsTheNextRound()
    {
        Model model = new Model();
        Resume(model, 0, model.GetFirstTurnPlayerIndex(), false, 20, 20, 20, 20);
        PlayRound();
        int[] totals = (int[])ScoreManager.playerTotalScores.Clone();
        Do("click Back");
        Do("click Continue");
        Do("wait 1");
        Assert.Equal(13, Hand.Count);
        Assert.Equal(totals, ScoreManager.playerTotalScores);
    }

    // Job 8: the top bar's New Game asks first; Yes deals anew with an interstitial, No keeps it.
    [Fact]
    public void NewGameFromTheTopBar()
    {
        Start();
        Do("click NewGame");
        Do("wait 1");
        string[] hand = Sprites(Hand);
        Assert.Contains("DIALOG New Game: Are you sure", Do("click NewGame"));
        Do("answer no");
        Assert.Equal(hand, Sprites(Hand));
        Assert.Equal(40, Energy);
        Do("click NewGame");
        Do("answer yes");
        Do("wait 1");
        Assert.Equal(30, Energy);
        Assert.NotEqual(hand, Sprites(Hand));
        Assert.Contains("[ad] interstitial shown", Out.ToString());

        PlayerPrefs.SetInt("EnergyCount", 5);
        Do("click NewGame");
        Assert.Equal("Not enough energy to start new game.", Message);
        Assert.Null(DialogManager.Instance.Open);
    }

    // Job 16: shuffle at a deal, move when a card is selected or played, flip after a trick.
    [Fact]
    public void SoundsFollowThePlay()
    {
        Resume(Deal("3_2"), 0, 4, false, 20, 20, 20, 20);
        int Played(string clip) => Log.Split('\n').Count(line => line.StartsWith("[Audio] SFX plays " + clip));
        Assert.Equal(1, Played("Shuffle"));
        Do("click " + Hand.First(c => Sprite(c) == "3_2").name);
        Assert.Equal(1, Played("Move"));
        Do("click Play");
        Assert.Equal(2, Played("Move"));
        Assert.Equal(0, Played("Flip"));
        Do("wait 6");
        Assert.Equal(1, Played("Flip"));
    }

    // Each of GameController's rule checks refuses its card with its message; a resumed game
    // with hearts broken lets a heart lead.
    [Fact]
    public void RuleChecksRefuseWithTheirMessage()
    {
        Model model = Deal("3_5", "2_12", "0_3", "1_4");
        Resume(model, 0, model.GetCard(Card.Suit.club, 2).playerIndex, false, 20, 20, 20, 20);
        Do("wait 3");
        Assert.EndsWith("You may not play the Queen of Spades on the first trick of a hand.", TryPlay("2_12"));
        Assert.EndsWith("You may not play the Heart card on the first trick of a hand.", TryPlay("0_3"));
        Assert.EndsWith("You must play a card from the suit that was led.", TryPlay("1_4"));
        Assert.Null(TryPlay("3_5"));

        Resume(Deal("0_3", "1_4"), 1, 4, false, 20, 20, 20, 20);
        Assert.EndsWith("You may not lead with hearts until a hearts has been played.", TryPlay("0_3"));
        Assert.DoesNotContain("Hearts are broken!", Program.Screen());
        Resume(Deal("0_3", "1_4"), 1, 4, true, 20, 20, 20, 20);
        Assert.Null(TryPlay("0_3"));

        Resume(Deal(Enumerable.Range(2, 13).Select(v => "0_" + v).ToArray()), 1, 4, false, 20, 20, 20, 20);
        Assert.Null(TryPlay("0_3"));
        Assert.Contains("Hearts are broken!", Program.Screen());
    }

    // A computer player void in clubs keeps the queen of spades out of the first trick.
    [Fact]
    public void ComputerPlayerHoldsTheQueenInTheFirstTrick()
    {
        Model model = Deal("3_2");
        Card queen = model.GetCard(Card.Suit.spade, 12);
        if (queen.playerIndex != 1)
            Swap(queen, model.GetPlayerCards(1).First(c => c.suit != Card.Suit.club));
        foreach (Card club in model.GetPlayerCards(1).Where(c => c.suit == Card.Suit.club))
            Swap(club, model.GetPlayerCards(2).First(c => c.suit != Card.Suit.club));
        Resume(model, 0, 4, false, 20, 20, 20, 20);
        Assert.Null(TryPlay("3_2"));
        Do("wait 1.5");
        Assert.Equal(1, Field[1].player);
        Assert.NotEqual("2_12", Field[1].card);
    }

    // Shooting the moon: the other three get 26 each.
    [Fact]
    public void ShootingTheMoonGivesTheOthers26()
    {
        ScoreManager.ClearAllScores();
        ScoreManager.IncreaseTurnScore(2, 26);
        ScoreManager.IncreaseStageScore();
        Assert.Equal(new[] { 26, 0, 26, 26 }, ScoreManager.playerTotalScores);
        ScoreManager.IncreaseTurnScore(1, 13);
        ScoreManager.IncreaseTurnScore(3, 13);
        ScoreManager.IncreaseStageScore();
        Assert.Equal(new[] { 39, 0, 39, 26 }, ScoreManager.playerTotalScores);
    }
}
