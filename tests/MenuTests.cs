using System;
using UnityEngine;
using Xunit;

public class MenuTests : Harness
{
    // Job 1: the menu with the energy, Continue off without a save, and the banner.
    [Fact]
    public void StartShowsTheMenu()
    {
        Program.Start();
        Engine.Frame();
        Assert.Contains("Energy: 50/50", Program.Screen());
        Loaded();
        Assert.Contains("Energy: 50/60", Program.Screen());
        Assert.Contains("(Continue, off)", Program.Screen());
        Assert.Contains("[ad] banner shown: defaultBanner", Out.ToString());
    }

    // Job 2: a new game costs EnergyPerGame; with too little energy there is no game.
    [Fact]
    public void NewGameCostsEnergy()
    {
        Start();
        Do("click NewGame");
        Do("wait 1");
        Assert.Equal(40, Energy);
        Assert.Equal(13, Hand.Count);
        Assert.Contains("To Pass Them To The Left", Program.Screen());

        Do("click Back");
        PlayerPrefs.SetInt("EnergyCount", 9);
        Do("click NewGame");
        Assert.Equal("Not enough energy to start new game.", Message);
        Assert.Equal(9, Energy);
        Assert.Contains("[MoreEnergy]", Do("wait 1"));
    }

    // Job 9: one unit per TimePerEnergy, paid for the time the game was closed, up to the maximum.
    [Fact]
    public void EnergyRefillsForTimeAway()
    {
        PlayerPrefs.SetInt("IsFirstInitialization", 1);
        PlayerPrefs.SetInt("EnergyCount", 20);
        PlayerPrefs.SetInt("MaxEnergyCount", 60);
        PlayerPrefs.SetInt("TimePerEnergy", 90);
        PlayerPrefs.SetString("NextEnergyTime", DateTime.Now.AddSeconds(-460).ToString());
        Start();
        Assert.Equal(26, Energy);
        Assert.Contains("Energy: 26/60", Program.Screen());
        // Paid once: loading the menu again pays nothing more.
        Do("click Rules");
        Do("click Back");
        Assert.Equal(26, Energy);

        Engine.Quit();
        PlayerPrefs.SetInt("EnergyCount", 58);
        PlayerPrefs.SetString("NextEnergyTime", DateTime.Now.AddSeconds(-460).ToString());
        Start();
        Assert.Equal(60, Energy);
    }

    // Job 13: three pages; Back on the first and Next on the last go to the menu.
    [Fact]
    public void RulesPageThrough()
    {
        Start();
        Assert.Contains("Rules 1/3", Do("click Rules"));
        Assert.DoesNotContain("Rules 2/3", Do("wait 1"));
        Do("click Next");
        Assert.Contains("Rules 2/3", Do("wait 1"));
        Do("click Next");
        Do("click Back");
        Assert.Contains("Rules 2/3", Do("wait 1"));
        Do("click Next");
        Assert.Contains("[MoreGames]", Do("click Next"));
        Do("click Rules");
        Assert.Contains("[MoreGames]", Do("click Back"));
    }

    // Job 14: the name shows in the game; the sliders set the volumes; Back and Apply go back.
    [Fact]
    public void OptionsAreSavedAndUsed()
    {
        Start();
        Do("click Options");
        Do("type Name    ");
        Assert.Equal("You", PlayerPrefs.GetString("PlayerName"));
        Do("type Name Ann");
        Do("slide SFX 0.2");
        Do("slide Music 0.7");
        Assert.Equal(0.7f, Program.Find<AudioSource>("Music").volume);
        Assert.Contains("[MoreGames]", Do("click Apply"));
        Do("click NewGame");
        Do("wait 1");
        Assert.Equal("Ann", Label("PlayerName").text);
        Assert.Contains("[Audio] SFX plays Shuffle at volume 0.2", Log);
        Assert.Equal(0.2f, Program.Find<AudioSource>("SFX").volume);
        Assert.Equal(0.7f, Program.Find<AudioSource>("Music").volume);
        Do("click Back");
        Do("click Options");
        Assert.Contains("[MoreGames]", Do("click Back"));
    }

    // Job 15: More Games opens the store's address.
    [Fact]
    public void MoreGamesOpensTheStore()
    {
        Start();
        Do("click MoreGames");
        Assert.Contains("[browser] https://play.google.com/store/apps/developer?id=Example%20Studio", Out.ToString());
    }
}

public class RemoveAdsTimeTests : Harness
{
    // Job 11: while ads are off the button stays hidden; once the time is over it returns.
    [Fact]
    public void RemoveAdsButtonReturnsWhenTheTimeIsOver()
    {
        PlayerPrefs.SetFloat("ShowAdsTime_Seconds", (float)DateTime.Now.Subtract(DateTime.MinValue).TotalSeconds + 3 * 3600);
        Start();
        Assert.DoesNotContain("[RemoveAds]", Program.Screen());
        Assert.Contains("[ad] banner removed", Out.ToString());
        Do("click Rules");
        Do("click Back");
        Assert.DoesNotContain("[ad] banner shown", Out.ToString());
        PlayerPrefs.SetFloat("ShowAdsTime_Seconds", 0f);
        Do("click Rules");
        Assert.Contains("[RemoveAds]", Do("click Back"));
        Assert.Contains("[ad] banner shown", Out.ToString());
    }
}
