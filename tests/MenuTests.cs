/*
 * Drives the menu scene through the text commands that Do passes to Program.Run, then checks
 * PlayerPrefs, which objects are active, component state and the console output captured by
 * GameTest. Menu reloads the "Menu" scene before each batch, so a test that calls it twice sees
 * the scene rebuilt from the prefs the earlier batch left behind. Repeatable outcomes, such as the
 * rate-panel draw, rest on GameTest clearing prefs and seeding Random with 1. The purchase tests
 * call IAPManager.ProcessPurchase directly with Product objects built in the test.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Loading before the commands means the scene's start-up code reads the prefs each test set
    /// beforehand; most batches begin with "frames 1" so that code runs before anything is checked.
    /// </summary>
    static void Menu(params string[] lines)
    {
        Engine.Load("Menu");
        Do(lines);
    }

    /// <summary>
    /// activeInHierarchy is false when any parent is inactive, so this also fails for children of a
    /// closed menu.
    /// </summary>
    static bool Active(string path)
    {
        return Program.Find(path).activeInHierarchy;
    }

    [Fact]
    public void SavedNameFillsTheFieldAndPlaySavesTheTypedName()
    {
        // Set before loading, so the name field is filled from the pref when the scene starts.
        PlayerPrefs.SetString("Username", "Ann");
        Menu("frames 1");
        Assert.Equal("Ann", Get<Text>("NameField/Text").text);
        // The frame after Play lets the scene change happen, which prints the "Scene loaded" line.
        Do("type NameField Bob", "press Menu Play", "frames 1");
        Assert.Equal("Bob", PlayerPrefs.GetString("Username"));
        Assert.Contains("Scene loaded: PartidaOffline", Output);
    }

    [Fact]
    public void PlayWithAnEmptyFieldSavesGuest()
    {
        Menu("frames 1", "press Menu Play");
        Assert.Equal("Guest", PlayerPrefs.GetString("Username"));
    }

    [Fact]
    public void MenusSwitchBetweenMainAndSkins()
    {
        Menu("frames 1");
        Assert.True(Active("MenuPrincipal") && !Active("MenuSkins"));
        Do("press Menu MenuSkins");
        Assert.True(!Active("MenuPrincipal") && Active("MenuSkins"));
        Do("press Menu MenuPrincipal");
        Assert.True(Active("MenuPrincipal") && !Active("MenuSkins"));
    }

    [Fact]
    public void SoundTogglesThePrefTheSpriteAndMutesEverySource()
    {
        // After this press Sound is 1, and the expected SoundOff sprite and muted sources show
        // that 1 means off; the extra frame lets the mute reach the sources.
        Menu("frames 1", "press Menu Sound", "frames 1");
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.Equal("SoundOff", Get<Image>("SoundButton").sprite.name);
        Assert.True(Get<AudioSource>("CouponNo").mute);
        // A muted source prints no "Sound:" line, so the CouponNo played for the empty field stays
        // out of the output.
        Do("press Menu Coupon");
        Assert.DoesNotContain("Sound: CouponNo", Output);
        // Two frames after Play, the game scene's source is muted as well, so the setting carries
        // across scenes.
        Do("press Menu Play", "frames 2");
        Assert.True(Get<AudioSource>("Sound Bola").mute);
        // Reloading and pressing again shows the press toggles the pref back rather than only
        // setting it.
        Menu("frames 1", "press Menu Sound", "frames 1");
        Assert.Equal("SoundOn", Get<Image>("SoundButton").sprite.name);
        Assert.False(Get<AudioSource>("CouponNo").mute);
    }

    [Fact]
    public void CouponFC288UnlocksSkin12()
    {
        Menu("frames 1", "press Menu MenuSkins", "frames 1");
        Assert.False(Active("Skin12"));
        Do("type CouponField FC288", "press Menu Coupon", "frames 1");
        Assert.Contains("Sound: CouponYes", Output);
        Assert.Equal(1, PlayerPrefs.GetInt("Skin12"));
        Assert.True(Active("Skin12") && Active("Skin12/Use") && !Active("Skin12/Candado") && !Active("Skin12/Logro"));
        Assert.Equal("Roto2", Get<Text>("Skin12/Name").text);
    }

    [Fact]
    public void OtherCouponsUnlockTheSkinsOrPlayTheNoSound()
    {
        // This code unlocks skins 5–11 and 13–22 but leaves Skin12 locked, and it plays neither
        // CouponYes nor CouponNo, since the later count finds exactly two CouponNo lines.
        Menu("frames 1", "type CouponField 2808", "press Menu Coupon");
        int[] unlocked = { 5, 6, 7, 8, 9, 10, 11, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22 };
        Assert.All(unlocked, i => Assert.Equal(1, PlayerPrefs.GetInt("Skin" + i)));
        Assert.Equal(0, PlayerPrefs.GetInt("Skin12"));
        // The lowercase code and the empty field each give one CouponNo, so matching is
        // case-sensitive; "type CouponField" with no text clears the field.
        Do("type CouponField fc288", "press Menu Coupon", "type CouponField", "press Menu Coupon");
        // Splitting on the text and subtracting one counts its occurrences: three pieces mean two
        // lines.
        Assert.Equal(2, Output.Split("Sound: CouponNo").Length - 1);
        Assert.DoesNotContain("CouponYes", Output);
    }

    [Fact]
    public void LinksOpenTheirUrlsAndRateSetsThePref()
    {
        Menu("press Menu PrivacyPolicy", "press Menu Twitter", "press Menu Instagram", "press Menu YouTube", "press Menu Rate");
        string[] urls = { "freeprivacypolicy.com/privacy", "twitter.com/", "instagram.com/", "youtube.com/channel/", "market://details?id=" };
        // Five presses and five "Open URL" lines: each button opens exactly one link, and none
        // needs a frame to do so.
        Assert.Equal(5, Output.Split('\n').Count(l => l.StartsWith("Open URL: ")));
        Assert.All(urls, url => Assert.Contains(url, Output));
        Assert.Equal(1, PlayerPrefs.GetInt("Rate"));
    }

    [Fact]
    public void RatePanelShowsHalfASecondAfterTheEighthGame()
    {
        PlayerPrefs.SetInt("totalGames", 8);
        // After 30 frames the panel is still hidden and one frame more shows it, so its delay ends
        // between frames 30 and 31.
        Menu("frames 30");
        Assert.False(Active("RatePanel"));
        Do("frames 1");
        Assert.True(Active("RatePanel") && Active("Fondo Negro"));
        // raycastTarget set means the backdrop takes pointer hits, so clicks behind the panel land
        // on it.
        Assert.True(Get<Image>("Fondo Negro").raycastTarget);
    }

    /// <summary>
    /// An earlier rating or a count other than 8 blocks the panel; at 15 games NewTop shows it,
    /// while the row without NewTop relies on the draw for seed 1.
    /// </summary>
    [Theory]
    [InlineData(15, 1, 0, true)]
    [InlineData(15, 0, 0, false)]
    [InlineData(8, 0, 1, false)]
    [InlineData(9, 0, 0, false)]
    public void RatePanelConditions(int games, int newTop, int rated, bool shown)
    {
        PlayerPrefs.SetInt("totalGames", games);
        PlayerPrefs.SetInt("NewTop", newTop);
        PlayerPrefs.SetInt("Rate", rated);
        Menu("frames 31");
        Assert.Equal(shown, Active("RatePanel"));
        // Every row expects NewTop cleared after the menu starts, shown or not.
        Assert.Equal(0, PlayerPrefs.GetInt("NewTop"));
    }

    [Fact]
    public void RatePanelAfterTwelveGamesShowsSometimes()
    {
        int shown = 0;
        // Past twelve games the panel is drawn at random; across 40 seeds it must appear at least
        // once but at most 12 times.
        for (int seed = 0; seed < 40; seed++)
        {
            // Set again on each pass so every pass starts from the same count; the other prefs
            // carry over between passes.
            PlayerPrefs.SetInt("totalGames", 13);
            UnityEngine.Random.InitState(seed);
            Menu("frames 31");
            shown += Active("RatePanel") ? 1 : 0;
        }
        Assert.InRange(shown, 1, 12);
    }

    [Fact]
    public void StatsShowTheTotalsAndTops()
    {
        // Distinct values 10–14 make a swapped field show up as a wrong number.
        string[] keys = { "totalGames", "totalKills", "totalScore", "topKills", "topScore" };
        for (int i = 0; i < keys.Length; i++)
        {
            PlayerPrefs.SetInt(keys[i], 10 + i);
        }
        Menu("frames 1");
        Assert.Equal(new[] { "10", "11", "12", "13", "14" }, new[] { "TotalGames", "TotalKills", "TotalScore", "TopKills", "TopScore" }.Select(n => Get<Text>(n).text));
    }

    [Fact]
    public void AchievementsUnlockSkinsAtTheirThresholds()
    {
        // Each stat is one below a value used in the next step, and none of skins 13–22 unlocks.
        PlayerPrefs.SetInt("totalScore", 9999);
        PlayerPrefs.SetInt("topKills", 9);
        PlayerPrefs.SetInt("topScore", 999);
        PlayerPrefs.SetInt("totalKills", 299);
        Menu("frames 1");
        Assert.All(Enumerable.Range(13, 10), i => Assert.Equal(0, PlayerPrefs.GetInt("Skin" + i)));
        PlayerPrefs.SetInt("totalScore", 25000);
        PlayerPrefs.SetInt("topKills", 30);
        PlayerPrefs.SetInt("topScore", 1000);
        PlayerPrefs.SetInt("totalKills", 300);
        Menu("frames 1");
        // At these values skins 15, 20 and 22 stay locked; the next step raises totalScore,
        // topScore and totalKills (topKills stays 30) to unlock them.
        Assert.Equal(new[] { 1, 1, 0, 1, 1, 1, 1, 0, 1, 0 }, Enumerable.Range(13, 10).Select(i => PlayerPrefs.GetInt("Skin" + i)));
        PlayerPrefs.SetInt("totalScore", 50000);
        PlayerPrefs.SetInt("topScore", 2000);
        PlayerPrefs.SetInt("totalKills", 500);
        Menu("frames 1");
        Assert.All(Enumerable.Range(13, 10), i => Assert.Equal(1, PlayerPrefs.GetInt("Skin" + i)));
    }

    [Fact]
    public void SkinListShowsLocksAndTheChosenSkin()
    {
        Menu("frames 1", "press Menu MenuSkins", "frames 1");
        // Skin4 is free from the start, while Skin5 is locked, with its Ad and Logro children
        // shown.
        Assert.True(!Active("Skin4/Candado") && Active("Skin4/Use") && !Active("Skin4/Ad"));
        Assert.True(Active("Skin5/Candado") && !Active("Skin5/Use") && Active("Skin5/Ad") && Active("Skin5/Logro"));
        Assert.True(Active("Skin0/Tick"));
        // Use saves the index in skinPlayer and moves the Tick to that skin.
        Do("press Skin3 Use", "frames 1");
        Assert.Equal(3, PlayerPrefs.GetInt("skinPlayer"));
        Assert.True(Active("Skin3/Tick") && !Active("Skin0/Tick"));
    }

    [Fact]
    public void FollowingUnlocksSkins5To7()
    {
        Menu("frames 1", "press Menu MenuSkins", "frames 1", "press Skin6 Buy");
        Assert.Contains("Open URL: https://instagram.com/", Output);
        Assert.Equal(1, PlayerPrefs.GetInt("Skin6"));
        Assert.True(!Active("Skin6/Candado") && Active("Skin6/Use"));
    }

    [Fact]
    public void RewardedAdUnlocksSkins8To11()
    {
        // The rewarded video is followed directly by the SkinUnlocked sound, and only skins 8–11
        // are unlocked this way, so Buy on Skin13 changes nothing.
        Menu("frames 1", "press Menu MenuSkins", "frames 1", "press Skin9 Buy", "frames 1");
        Assert.Contains("Ad: rewarded video shown (rewardedVideo)\nSound: SkinUnlocked", Output);
        Assert.Equal(1, PlayerPrefs.GetInt("Skin9"));
        Assert.True(!Active("Skin9/Candado") && Active("Skin9/Use"));
        Do("press Skin13 Buy");
        Assert.Equal(0, PlayerPrefs.GetInt("Skin13"));
    }

    [Fact]
    public void TryingASkinStartsOneGameWearingIt()
    {
        // The trial sets TrySkin, and the game clears it once it has dressed the player, so the
        // restart goes back to the saved skinPlayer 0.
        Menu("frames 1", "press Menu MenuSkins", "frames 1", "press Skin15 TryAd", "frames 2");
        Assert.Equal("Skin15", Get<SpriteRenderer>("player").sprite.name);
        Assert.Equal(0, PlayerPrefs.GetInt("TrySkin"));
        Do("press player RestartScene", "frames 2");
        Assert.Equal("Skin0", Get<SpriteRenderer>("player").sprite.name);
    }

    [Fact]
    public void RemoveAdsIsNeverPaidHereButAProcessedPurchaseUnlocks()
    {
        // In this host the store declines the payment, so nothing is unlocked.
        Menu("frames 1", "press Menu BuyRemoveAds");
        var iap = Get<IAPManager>("Menu");
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'remove_ads', PurchaseFailureReason: PaymentDeclined", Output);
        Assert.Equal(0, PlayerPrefs.GetInt("RemoveAds"));
        Assert.False(iap.IsPurchased("remove_ads"));

        // A Product built here bypasses the store; a processed remove_ads purchase unlocks the
        // same skins as the coupon and hides the Ad buttons of skins 8–11.
        var paid = new Product { definition = new ProductDefinition { id = "remove_ads" } };
        Assert.Equal(PurchaseProcessingResult.Complete, iap.ProcessPurchase(new PurchaseEventArgs(paid)));
        Do("frames 1");
        Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
        Assert.All(new[] { 5, 6, 7, 8, 9, 10, 11, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22 }, i => Assert.Equal(1, PlayerPrefs.GetInt("Skin" + i)));
        // activeSelf is used because the skins menu is closed, which would make activeInHierarchy
        // false either way.
        Assert.All(Enumerable.Range(8, 4), i => Assert.False(Program.Find("Skin" + i + "/Ad").activeSelf));
    }

    [Fact]
    public void AnUnknownProductUnlocksNothing()
    {
        Menu("frames 1");
        // An id the manager does not know is logged as a failure and sets no pref.
        Get<IAPManager>("Menu").ProcessPurchase(new PurchaseEventArgs(new Product { definition = new ProductDefinition { id = "coins" } }));
        Assert.Contains("ProcessPurchase: FAIL. Unrecognized product: 'coins'", Output);
        Assert.Equal(0, PlayerPrefs.GetInt("RemoveAds"));
    }
}
