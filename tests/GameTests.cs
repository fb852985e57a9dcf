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
        foreach (string name in new[] { "Ivo Kestrel", "Lena Marsh", "Otto Finch", "Ann" })
            Assert.Contains(name + "...", screen);
        Assert.Contains("Play Again", screen);
        Do("click OK");
        Do("wait 1");
        Assert.Equal(13, Hand.Count);
        Assert.Contains("To Pass Them To The Right", Program.Screen());
    }
}

public class GameEndTests : Harness
{
    // Job 6: the round that reaches 100 ends the game, the lowest total wins, no save is left.
    [Fact]
    public void GameEndsInTheRoundThatReaches100()
    {
        Model model = new Model();
        Resume(model, 0, model.GetFirstTurnPlayerIndex(), false, 99, 99, 99, 50);
        PlayRound();
        Assert.StartsWith("You win!!!", Label("Info").text);
        Assert.Contains("[Facebook] Game Won", Log);
        Do("click OK");
        Do("wait 1");
        Assert.False(System.IO.File.Exists(System.IO.Path.Combine(Data, "savedModel.gd")));
        Assert.Contains("(Continue, off)", Program.Screen());
    }
}
