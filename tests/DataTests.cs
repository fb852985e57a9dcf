/*
 * Saves a model's cards, the game data, the trick's cards and both score arrays through
 * DataManager, then clears the static scores and reads everything back. It checks each value
 * against what was written, and checks that DeleteAllData leaves LoadModel empty again.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class DataTests : Harness
{
    // Job 18: the model, game data, both scores and the trick come back as written.
    [Fact]
    public void SaveFilesReadBackTheSame()
    {
        DataManager data = new DataManager();
        // Each loader must give an empty result before anything is saved, so this test needs a
        // data folder with no earlier save in it.
        Assert.Empty(data.LoadModel());
        Assert.Empty(data.LoadGameData());
        Assert.Empty(data.LoadTurnCards());

        Model model = new Model();
        // One card is set to Played so that the saved states are not all the default, and a state
        // lost on the way would show.
        model.cards[5].state = Card.State.Played;
        data.SaveModel(model.cards);
        data.SaveGameData(7, 3, 1);
        data.SaveTurnCards(model.cards.Take(2).ToList());
        ScoreManager.playerScores = new[] { 1, 2, 3, 4 };
        ScoreManager.playerTotalScores = new[] { 10, 20, 30, 40 };
        data.SaveCurrentScore();
        data.SaveTotalScore();
        // The static arrays are cleared here, so the equality checks below can pass only if
        // LoadCurrentScore and LoadTotalScore really restore them.
        ScoreManager.ClearAllScores();

        // Cards are compared as text of their five fields, so the check does not depend on how
        // Card defines equality.
        string Cards(List<Card> cards) => string.Join(",", cards.Select(c => $"{c.value}/{c.suit}/{c.state}/{c.playerIndex}/{c.index}"));
        Assert.Equal(Cards(model.cards), Cards(data.LoadModel()));
        Assert.Equal(new[] { 7, 3, 1 }, data.LoadGameData());
        Assert.Equal(Cards(model.cards.Take(2).ToList()), Cards(data.LoadTurnCards()));
        data.LoadCurrentScore();
        data.LoadTotalScore();
        Assert.Equal(new[] { 1, 2, 3, 4 }, ScoreManager.playerScores);
        Assert.Equal(new[] { 10, 20, 30, 40 }, ScoreManager.playerTotalScores);

        data.DeleteAllData();
        Assert.Empty(data.LoadModel());
    }
}
