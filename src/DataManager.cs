/*
 * Saves and restores game state as five binary files under Application.persistentDataPath: hands,
 * turn data, current scores, total scores and the cards of the current trick. Card lists go
 * through WriteCards and ReadCards, and integer lists through WriteInts and ReadInts. Each of
 * these writes a count header and then fixed int32 fields. Each Load method mirrors its Save
 * method's order. A missing file yields an empty list, or leaves ScoreManager unchanged for the
 * score files.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class DataManager  {

    /// <summary>
    /// Returns an empty list when no save exists, and null when the file holds a -1 count.
    /// </summary>
    public List<Card> LoadModel()
    {
        List<Card> cards = new List<Card>();
        if (File.Exists(Application.persistentDataPath + "/savedModel.gd"))
        {
            FileStream file = File.Open(Application.persistentDataPath + "/savedModel.gd", FileMode.Open);
            cards = ReadCards(file);
            file.Close();
        }
        return cards;
    }

    public void SaveModel(List<Card> cards)
    {
        // File.Create replaces any earlier save, so the file holds only the latest state.
        FileStream file = File.Create(Application.persistentDataPath + "/savedModel.gd");
        WriteCards(file, cards);
        file.Close();
    }

    public List<int> LoadGameData()
    {
        List<int> data = new List<int>();
        if (File.Exists(Application.persistentDataPath + "/savedData.gd"))
        {
            FileStream file = File.Open(Application.persistentDataPath + "/savedData.gd", FileMode.Open);
            data = ReadInts(file);
            file.Close();
        }
        return data;
    }

    /// <summary>
    /// The values are stored in this order and read back by LoadStage as data[0], data[1] and
    /// data[2]. The flag is 1 or 0. The file is 16 bytes: a count of 3, then three values.
    /// </summary>
    public void SaveGameData(int turn, int player, int canUseHearts)
    {
        List<int> data = new List<int>();
        data.Add(turn);
        data.Add(player);
        data.Add(canUseHearts);

        FileStream file = File.Create(Application.persistentDataPath + "/savedData.gd");
        WriteInts(file, data);
        file.Close();
    }

    public void LoadCurrentScore()
    {
        if (File.Exists(Application.persistentDataPath + "/savedScore.gd"))
        {
            FileStream file = File.Open(Application.persistentDataPath + "/savedScore.gd", FileMode.Open);
            List<int> scores = ReadInts(file);
            // A saved null list becomes a null array. If there is no file, the scores keep their
            // current values.
            ScoreManager.playerScores = scores != null ? scores.ToArray() : null;
            file.Close();
        }
    }

    public void SaveCurrentScore()
    {
        FileStream file = File.Create(Application.persistentDataPath + "/savedScore.gd");
        WriteInts(file, ScoreManager.playerScores);
        file.Close();
    }

    public void LoadTotalScore()
    {
        if (File.Exists(Application.persistentDataPath + "/savedTotalScore.gd"))
        {
            FileStream file = File.Open(Application.persistentDataPath + "/savedTotalScore.gd", FileMode.Open);
            List<int> scores = ReadInts(file);
            ScoreManager.playerTotalScores = scores != null ? scores.ToArray() : null;
            file.Close();
        }
    }

    public void SaveTotalScore()
    {
        FileStream file = File.Create(Application.persistentDataPath + "/savedTotalScore.gd");
        WriteInts(file, ScoreManager.playerTotalScores);
        file.Close();
    }

    public List<Card> LoadTurnCards()
    {
        List<Card> cards = new List<Card>();
        if (File.Exists(Application.persistentDataPath + "/savedTurnCards.gd"))
        {
            FileStream file = File.Open(Application.persistentDataPath + "/savedTurnCards.gd", FileMode.Open);
            cards = ReadCards(file);
            file.Close();
        }
        return cards;
    }

    public void SaveTurnCards(List<Card> turncards)
    {
        FileStream file = File.Create(Application.persistentDataPath + "/savedTurnCards.gd");
        WriteCards(file, turncards);
        file.Close();
    }

    /// <summary>
    /// Deletes all five save files. GameTypeManager enables resuming only while savedModel.gd
    /// exists.
    /// </summary>
    public void DeleteAllData()
    {
        if (File.Exists(Application.persistentDataPath + "/savedModel.gd"))
        {
            File.Delete(Application.persistentDataPath + "/savedModel.gd");
        }
        if (File.Exists(Application.persistentDataPath + "/savedData.gd"))
        {
            File.Delete(Application.persistentDataPath + "/savedData.gd");
        }
        if (File.Exists(Application.persistentDataPath + "/savedScore.gd"))
        {
            File.Delete(Application.persistentDataPath + "/savedScore.gd");
        }
        if (File.Exists(Application.persistentDataPath + "/savedTotalScore.gd"))
        {
            File.Delete(Application.persistentDataPath + "/savedTotalScore.gd");
        }
        if (File.Exists(Application.persistentDataPath + "/savedTurnCards.gd"))
        {
            File.Delete(Application.persistentDataPath + "/savedTurnCards.gd");
        }
    }

    /// <summary>
    /// Writes an int32 count, or -1 for a null list, then five int32s per card in field order. A
    /// 52-card list takes 4 + 52 × 20 = 1044 bytes.
    /// </summary>
    private static void WriteCards(Stream stream, List<Card> cards)
    {
        BinaryWriter writer = new BinaryWriter(stream);
        if (cards == null)
        {
            writer.Write(-1);
            // The writer is never disposed, so Flush pushes its buffered values to the stream
            // before the caller closes the file.
            writer.Flush();
            return;
        }
        writer.Write(cards.Count);
        foreach (var card in cards)
        {
            writer.Write(card.value);
            writer.Write((int)card.suit);
            writer.Write((int)card.state);
            writer.Write(card.playerIndex);
            writer.Write(card.index);
        }
        writer.Flush();
    }

    /// <summary>
    /// Fields are read in the order WriteCards writes them. If one side changes without the other,
    /// every later card is misread.
    /// </summary>
    private static List<Card> ReadCards(Stream stream)
    {
        BinaryReader reader = new BinaryReader(stream);
        int count = reader.ReadInt32();
        if (count < 0)
        {
            return null;
        }
        List<Card> cards = new List<Card>();
        for (int i = 0; i < count; i++)
        {
            Card card = new Card();
            card.value = reader.ReadInt32();
            card.suit = (Card.Suit)reader.ReadInt32();
            card.state = (Card.State)reader.ReadInt32();
            card.playerIndex = reader.ReadInt32();
            card.index = reader.ReadInt32();
            cards.Add(card);
        }
        return cards;
    }

    /// <summary>
    /// Uses the same count-or-minus-one header as WriteCards, then one int32 per value.
    /// </summary>
    private static void WriteInts(Stream stream, IList<int> values)
    {
        BinaryWriter writer = new BinaryWriter(stream);
        if (values == null)
        {
            writer.Write(-1);
            writer.Flush();
            return;
        }
        writer.Write(values.Count);
        foreach (var value in values)
        {
            writer.Write(value);
        }
        writer.Flush();
    }

    /// <summary>
    /// A negative count means a null list was saved, and null is returned.
    /// </summary>
    private static List<int> ReadInts(Stream stream)
    {
        BinaryReader reader = new BinaryReader(stream);
        int count = reader.ReadInt32();
        if (count < 0)
        {
            return null;
        }
        List<int> values = new List<int>();
        for (int i = 0; i < count; i++)
        {
            values.Add(reader.ReadInt32());
        }
        return values;
    }
}
