/*
 * Exercises the menu scenes through text commands, with each test starting in MainManu as Game
 * sets it up. Tests click buttons, wait and edit prefs, then check saved PlayerPrefs, labels and
 * which named panels are active. The cases cover the main menu's saved defaults and buttons, the
 * seven card upgrades and their coin check, level unlocking, the briefing screen and the ad
 * manager that stays across scenes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Game
{
    [Fact]
    public void MainMenuSavesDefaultsAndItsButtonsWork()
    {
        // Loading MainManu alone has saved the defaults: 10 coins, prices from 100 to 500, and
        // level 1 for every card.
        Assert.Equal(10f, PlayerPrefs.GetFloat("Coins"));
        string[] prices = { "SoldierCoins", "H1Coins", "H2Coins", "T1Coins", "T2Coins", "T3Coins", "T4Coins" };
        Assert.Equal(new[] { 100f, 200f, 300f, 200f, 300f, 400f, 500f }, prices.Select(k => PlayerPrefs.GetFloat(k)));
        Assert.All(new[] { "SCLevel", "H1Level", "H2Level", "T1Level", "T2Level", "T3Level", "T4Level" }, k => Assert.Equal(1f, PlayerPrefs.GetFloat(k)));
        Assert.Equal("10", Label("totalcointext"));
        Assert.Equal("500", Label("t4coinstext"));

        Do("click Rate", "click MoreGame", "click privacy");
        Assert.Equal(3, log.Count(l => l.StartsWith("OpenURL https://")));

        Do("click Upanel", "click CardCollection");
        Assert.True(Shows("upgradepanel") && Shows("ccpanel"));
        // Each of the two panel buttons tried an interstitial before the ad system was
        // initialized.
        Assert.Equal(2, Logged("Ad not shown, ads are not initialized: interstitial"));
        Do("click Back");
        Assert.False(Shows("upgradepanel") || Shows("ccpanel"));

        string[] details = { "Soldier", "Heli1", "Heli2", "Tank1", "Tank2", "Tank3", "Tank4" };
        string[] panels = { "commandopanel", "heli1", "heli2", "tank1", "tank2", "tank3", "tank4" };
        foreach (var button in details) Do("click " + button);
        Assert.All(panels, p => Assert.True(Shows(p)));
        Do("click Exiter");
        Assert.All(panels, p => Assert.False(Shows(p)));

        Do("click Play");
        Assert.Equal("LevelSelection", Scene);
    }

    [Fact]
    public void UpgradeSpendsCoinsRaisesLevelAndPriceAndShowsTheBanner()
    {
        // With 300 coins, one soldier upgrade costs its price of 100: coins fall to 200, the price
        // rises to 200 and SCLevel to 2.
        Do("pref Coins 300", "load MainManu", "click UpgradeSoldier");
        Assert.Equal(200f, PlayerPrefs.GetFloat("Coins"));
        Assert.Equal(200f, PlayerPrefs.GetFloat("SoldierCoins"));
        Assert.Equal(2f, PlayerPrefs.GetFloat("SCLevel"));
        Assert.Equal("200", Label("totalcointext"));
        Assert.True(Shows("Cards0"));
        Assert.False(Shows("bg") || Shows("leveluper"));
        // The card shows at once, the level-up banner after half a second, and by 3 seconds the
        // menu background is back with both hidden.
        Do("wait 0.5");
        Assert.True(Shows("leveluper"));
        Do("wait 2.5");
        Assert.True(Shows("bg"));
        Assert.False(Shows("Cards0") || Shows("leveluper"));
    }

    [Theory]
    [InlineData("UpgradeH1", "H1Coins", "H1Level", "Cards1")]
    [InlineData("UpgradeH2", "H2Coins", "H2Level", "Cards2")]
    [InlineData("UpgradeT1", "T1Coins", "T1Level", "Cards3")]
    [InlineData("UpgradeT2", "T2Coins", "T2Level", "Cards4")]
    [InlineData("UpgradeT3", "T3Coins", "T3Level", "Cards5")]
    [InlineData("UpgradeT4", "T4Coins", "T4Level", "Cards6")]
    public void EachUpgradeTouchesOnlyItsOwnCard(string upgrade, string price, string level, string card)
    {
        float before = PlayerPrefs.GetFloat(price);
        Do("pref Coins 1000.0", "load MainManu", "click " + upgrade);
        // Coins drop by the card's old price, which then rises by 100. For example, H1 at 200
        // takes 1000 coins to 800 and H1Coins to 300.
        Assert.Equal(1000f - before, PlayerPrefs.GetFloat("Coins"));
        Assert.Equal(before + 100f, PlayerPrefs.GetFloat(price));
        Assert.Equal(2f, PlayerPrefs.GetFloat(level));
        Assert.Equal(100f, PlayerPrefs.GetFloat("SoldierCoins"));
        // Only the upgraded card's image among Cards0 to Cards6 is shown.
        Assert.Equal(new[] { card }, Enumerable.Range(0, 7).Select(i => "Cards" + i).Where(Shows));
    }

    [Fact]
    public void TooFewCoinsShowTheFailPanelAndSaveNothing()
    {
        // The default 10 coins fall short of T4's price of 500.
        Do("click UpgradeT4");
        Assert.True(Shows("failpanel"));
        Assert.Equal(10f, PlayerPrefs.GetFloat("Coins"));
        Assert.Equal(500f, PlayerPrefs.GetFloat("T4Coins"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("T4Level"));
        Assert.True(Shows("bg"));
        Do("wait 1");
        Assert.False(Shows("leveluper"));
        Do("click Ok");
        Assert.False(Shows("failpanel"));
    }

    [Fact]
    public void LevelSelectUnlocksUpToTheSavedLevelAndStartsTheChosenOne()
    {
        Do("load LevelSelection");
        Assert.Equal(0, PlayerPrefs.GetInt("ulevels"));
        Do("pref ulevels 2", "load LevelSelection");
        // The test reads a level button's first child, when active, as its lock.
        System.Func<int, bool> locked = i => Get("Level" + i).transform.GetChild(0).gameObject.activeSelf;
        Assert.False(locked(2));
        Assert.True(locked(3));

        // With ulevels 2, Level3 stays locked, so its click is refused and the scene stays.
        Do("click Level3");
        Assert.Contains("Level3 is not enabled", log);
        Assert.Equal("LevelSelection", Scene);

        Do("click Level2");
        Assert.Contains("Ad not shown, ads are not initialized: interstitial", log);
        Assert.Equal(2, PlayerPrefs.GetInt("level"));
        Assert.Equal("GamePlay", Scene);

        Do("load LevelSelection", "click back");
        Assert.Equal("MainManu", Scene);
    }

    [Fact]
    public void BriefingShowsTheLevelsDescriptionAndTypesTheStory()
    {
        Do("pref level 3", "load Loading");
        // Only the description for level 3 is active, and the story starts with one character.
        Assert.Equal(new[] { "description3" }, Enumerable.Range(0, 30).Select(i => "description" + i).Where(Shows));
        Assert.Equal("H", Label("Story"));
        Do("wait 1");
        // After one second the story reads "Hold the ", nine characters.
        Assert.Equal("Hold the ", Label("Story"));
        Do("click OkBtn");
        Assert.Equal("GamePlay", Scene);
    }

    [Fact]
    public void OneAdManagerServesTheWholeRun()
    {
        Do("load GamePlay");
        // Loading GamePlay directly still gives one AdManager, initialized once.
        Assert.Equal(1, Count("AdManager"));
        Assert.Equal(1, Logged("Ads initialized"));
        Do("click Paused", "click Home");
        Assert.Equal(1, Logged("Ad shown: interstitial"));
        Assert.Equal(1, Logged("Ad shown: video"));
        // Leaving through Paused and Home shows one interstitial and one video and still leaves a
        // single AdManager.
        Assert.Equal(1, Count("AdManager"));
    }
}
