using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the example's scenes as a player does, each test with its own data folder and deal.
public abstract class Harness : IDisposable
{
    protected readonly string Data = Directory.CreateTempSubdirectory("hearts").FullName;
    protected readonly StringWriter Out = new StringWriter();
    static readonly TextWriter console = Console.Out;

    static Harness()
    {
        // The loads run on the thread pool while a test holds its thread.
        System.Threading.ThreadPool.SetMinThreads(16, 16);
        string root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "Hearts.sln")))
            root = Path.GetDirectoryName(root);
        TcpListener server = Server.Start(0, Path.Combine(root, "stubs", "server", "www"));
        string address = "http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port;
        Environment.SetEnvironmentVariable("http_proxy", address);
        Environment.SetEnvironmentVariable("HTTP_PROXY", address);
        Environment.SetEnvironmentVariable("HEARTS_POPUPS_URL", address + "/popups.json");
        Environment.SetEnvironmentVariable("HEARTS_PARSE", Path.Combine(root, "stubs", "parse"));
    }

    protected Harness()
    {
        Engine.Quit();
        Environment.SetEnvironmentVariable("HEARTS_DATA", Data);
        Console.SetOut(Out);
        UnityEngine.Random.InitState(7);
    }

    public void Dispose()
    {
        Engine.Quit();
        Console.SetOut(console);
    }

    protected static string Do(string command)
    {
        return Program.Run(command);
    }

    protected static void Start()
    {
        Program.Start();
        Loaded();
    }

    // The offers, Parse and the save load as the game runs on.
    protected static void Loaded()
    {
        System.Threading.Thread.Sleep(300);
        Engine.Run(1.5f);
    }

    protected string Log
    {
        get { return File.ReadAllText(Path.Combine(Data, "Player.log")); }
    }

    protected static int Energy
    {
        get { return PlayerPrefs.GetInt("EnergyCount"); }
    }

    protected static Text Label(string name)
    {
        return Program.Find<Text>(name);
    }

    // The player's cards still in hand, Card1 to Card13 in hand order.
    protected static List<CardView> Hand
    {
        get { return Program.Find<CardsCollectionView>("Hand4").cards.Where(c => c.gameObject.activeInHierarchy && c.transform.parent.name == "Hand4").ToList(); }
    }

    protected static string Sprite(Component card)
    {
        return card.GetComponentInChildren<Image>().sprite.name;
    }

    // The cards on the field in the order played, as (player, "suit_value").
    protected static List<(int player, string card)> Field
    {
        get
        {
            Transform cards = Program.Find<Transform>("Field");
            return Enumerable.Range(0, cards.childCount).Select(i => cards.GetChild(i)).Where(t => t.gameObject.activeSelf)
                .Select(t => (t.name.StartsWith("P") ? t.name[1] - '0' : 4, Sprite(t))).ToList();
        }
    }

    protected static int RoundScore(int player)
    {
        return int.Parse(Program.Find<PlayerScore>("Score" + player).currentStageScore.text);
    }

    protected static string Message
    {
        get { return Program.Find<Button>("OK") == null ? null : Label("Info").text; }
    }

    // Selects the card and presses Play; the message a refused card gets, or null.
    protected static string TryPlay(string card)
    {
        Do("click " + Hand.First(c => Sprite(c) == card).name);
        Do("click Play");
        string message = Message;
        if (message != null)
            Do("click OK");
        return message;
    }

    // Plays the player's first legal card at its next turn; false once the score panel shows.
    protected static bool PlayCard()
    {
        for (int step = 0; step < 60 && Label("ButtonText")?.text != "Play Again"; step++)
        {
            foreach (CardView card in Hand)
            {
                Do("click " + card.name);
                Do("click Play");
                if (card.transform.parent.name == "Field")
                    return true;
                string message = Message;
                if (message != null)
                    Do("click OK");
                Do("click " + card.name);
                if (message == null)
                    break;
            }
            Do("wait 1");
        }
        return false;
    }

    protected static void PlayRound()
    {
        while (PlayCard())
        {
        }
    }

    // A new Model in which the player holds the given cards ("suit_value"), the two of clubs only
    // if given, and the rest as dealt.
    protected static Model Deal(params string[] hand)
    {
        Model model = new Model();
        List<Card> wanted = hand.Select(h => model.cards.First(c => (int)c.suit + "_" + c.value == h)).ToList();
        Card two = model.GetCard(Card.Suit.club, 2);
        if (!wanted.Contains(two) && two.playerIndex == 4)
            Swap(two, model.GetPlayerCards(1).First(c => !wanted.Contains(c)));
        List<Card> spare = model.GetPlayerCards(4).Except(wanted).ToList();
        foreach (Card card in wanted.Where(c => c.playerIndex != 4).ToList())
        {
            Swap(card, spare[0]);
            spare.RemoveAt(0);
        }
        return model;
    }

    protected static void Swap(Card a, Card b)
    {
        (a.playerIndex, b.playerIndex, a.state, b.state) = (b.playerIndex, a.playerIndex, b.state, a.state);
    }

    // Writes a saved game and continues it from the menu.
    protected static void Resume(Model model, int turn, int player, bool hearts, params int[] totals)
    {
        Engine.Quit();
        DataManager data = new DataManager();
        data.SaveModel(model.cards);
        data.SaveGameData(turn, player, hearts ? 1 : 0);
        ScoreManager.playerScores = new int[4];
        ScoreManager.playerTotalScores = totals;
        data.SaveCurrentScore();
        data.SaveTotalScore();
        data.SaveTurnCards(new List<Card>());
        Start();
        Do("click Continue");
        Do("wait 1");
    }
}
