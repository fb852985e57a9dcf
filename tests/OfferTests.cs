/*
 * Runs the offer flow once and lets three tests check what it captured. OffersFixture builds a
 * menu scene with MoreHintsTool and MoreEnergyTool beside it, switches which handler answers
 * MoreEnergy, accepts each offer, and stores dialogs, energy, ads time and output in fields. xUnit
 * makes one fixture for OfferTests, so the 61-second wait is paid once.
 */
using System;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The menu with MoreHintsTool and MoreEnergyTool placed beside it; every offer is taken, then the
// player comes back once after the real 60 seconds that an offer asks for.
public class OffersFixture : Harness
{
    public readonly string FirstOffer, SecondOffer, ToolOffer, HintsOffer, RemoveAdsOffer, Back, HintsAgain, Output, PlayerLog;
    public readonly int EnergyBackSooner, EnergyBack;
    public readonly float AdsOffUntil;

    public OffersFixture()
    {
        Engine.RegisterScene("offers", () =>
        {
            Scenes.Menu();
            Tool<MoreHintsTool>(PopUpScreen.MoreHints);
            Tool<MoreEnergyTool>(PopUpScreen.MoreEnergy);
        });
        Program.Start();
        SceneManager.LoadScene("offers");
        Engine.Frame();
        Loaded();
        PlayerPrefs.SetInt("EnergyCount", 10);
        GameObject popUpTool1 = Program.Find<PopUpTool1>("PopUpTool1").gameObject;
        GameObject energyTool = Program.Find<MoreEnergyTool>("MoreEnergyTool").gameObject;

        // With MoreEnergyTool inactive, the MoreEnergy click reaches PopUpTool1's offer;
        // MoreEnergyTool answers later.
        energyTool.SetActive(false);
        FirstOffer = Do("click MoreEnergy");
        Do("answer yes");
        // Returning straight away, before 60 s, must credit nothing, so EnergyBackSooner stays at
        // 10.
        Do("pause");
        Do("resume");
        EnergyBackSooner = Energy;
        SecondOffer = Do("click MoreEnergy");
        Do("answer yes");

        // Hands the next click to MoreEnergyTool's offer.
        popUpTool1.SetActive(false);
        energyTool.SetActive(true);
        ToolOffer = Do("click MoreEnergy");
        Do("answer yes");
        popUpTool1.SetActive(true);
        NotificationCenter.DefaultCenter().PostNotification("MoreHints");
        HintsOffer = Do("show");
        Do("answer yes");
        RemoveAdsOffer = Do("click RemoveAds");
        Do("answer yes");

        Do("pause");
        // Real time past the 60 s that each accepted offer asks for, so on resume both energy
        // offers credit: 10 + 10 + 7 = 27.
        Thread.Sleep(61000);
        Back = Do("resume");
        EnergyBack = Energy;
        AdsOffUntil = PlayerPrefs.GetFloat("ShowAdsTime_Seconds");
        // Posted after Remove Ads was accepted; the tests expect no interstitial in Output.
        NotificationCenter.DefaultCenter().PostNotification("ShowInterstitial");
        NotificationCenter.DefaultCenter().PostNotification("MoreHints");
        // The hints offer was already taken, so this show should bring no dialog.
        HintsAgain = Do("show");
        Output = Out.ToString();
        PlayerLog = Log;
    }

    /// <summary>
    /// Reads the output live, unlike Output, for checks made after the constructor.
    /// </summary>
    public string Printed
    {
        get { return Out.ToString(); }
    }

    static void Tool<T>(PopUpScreen screen) where T : PopUpToolBase
    {
        // Named after its type so Program.Find can look it up by that name.
        T tool = new GameObject(typeof(T).Name).AddComponent<T>();
        // screen is a private instance field of PopUpToolBase, so it is set through reflection.
        typeof(PopUpToolBase).GetField("screen", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(tool, screen);
    }
}

public class OfferTests : IClassFixture<OffersFixture>
{
    readonly OffersFixture offers;

    public OfferTests(OffersFixture offers)
    {
        this.offers = offers;
    }

    // Job 10: PopUpTool1's offer; back sooner adds nothing; back after 60 s adds its credit.
    [Fact]
    public void MoreEnergyOfferCreditsEnergy()
    {
        Assert.Contains("DIALOG More Energy: Try our racing game", offers.FirstOffer);
        Assert.Contains("[browser] https://example.com/games/racing", offers.Output);
        Assert.Equal(10, offers.EnergyBackSooner);
        Assert.Contains("racing", offers.SecondOffer);
        // 10 from PopUpTool1's offer, 7 from MoreEnergyTool's.
        Assert.Equal(27, offers.EnergyBack);
        Assert.Contains("DIALOG More Energy: Try our mahjong", Program.Run("click MoreEnergy"));
        Program.Run("answer no");
        PlayerPrefs.SetInt("UsedMoreGames", 2);
        PlayerPrefs.SetFloat("ShowAdsTime_Seconds", 0f);
        // With UsedMoreGames at 2 and the ads time cleared, no dialog opens; Printed shows the
        // interstitial in its place.
        Assert.DoesNotContain("DIALOG", Program.Run("click MoreEnergy"));
        Assert.Contains("[ad] interstitial shown", offers.Printed);
    }

    // Job 11: Remove Ads turns ads off for the offer's hours: the banner goes, the button hides,
    // interstitials are skipped.
    [Fact]
    public void RemoveAdsOfferTurnsAdsOff()
    {
        Assert.Contains("DIALOG Remove Ads: Try our puzzle", offers.RemoveAdsOffer);
        Assert.Contains("[browser] https://example.com/games/puzzle", offers.Output);
        Assert.Contains("[ad] banner removed: defaultBanner", offers.Output);
        Assert.DoesNotContain("[RemoveAds]", offers.Back);
        Assert.DoesNotContain("[ad] interstitial shown", offers.Output);
        // Both values count seconds from DateTime.MinValue; the difference over 3600 gives the
        // hours left, which may fall anywhere between 22 and 26.
        double hours = (offers.AdsOffUntil - DateTime.Now.Subtract(DateTime.MinValue).TotalSeconds) / 3600;
        Assert.InRange(hours, 22, 26);
    }

    // Job 12: MoreEnergyTool and MoreHintsTool credit energy and hints; a used offer is not shown
    // again.
    [Fact]
    public void OtherOfferHandlersCredit()
    {
        Assert.Contains("DIALOG More Energy: Try our chess game", offers.ToolOffer);
        Assert.Contains("DIALOG More Hints: Try our word game", offers.HintsOffer);
        Assert.Equal(8, Hints.GetHints());
        Assert.DoesNotContain("DIALOG", offers.HintsAgain);
        Assert.DoesNotContain("Exception", offers.PlayerLog);
    }
}
