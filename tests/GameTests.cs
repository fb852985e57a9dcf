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
