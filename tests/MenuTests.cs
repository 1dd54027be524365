using UnityEngine;
using Xunit;

public class MenuTests
{
    static UIController ui { get { return UIController.Instance; } }

    [Fact]
    public void StartShowsTheSavedPanelCardAndPrices()
    {
        string log = Fresh.Log(() => Fresh.Load(1, ("uiIndex", 3), ("character", 2), ("upgrade_1", 2), ("upgrade_4", 1)));
        Assert.Equal(1, Fresh.Pref("character_0"));
        Assert.Equal(0, Fresh.Pref("uiIndex"));
        Assert.Equal(new Vector3(-300f, 0f), ui.mainPanel.transform.localPosition);
        Assert.Equal(Vector3.zero, ui.shopPanel.transform.localPosition);
        Assert.True(ui.charItem[2].gameObject.activeSelf && ui.charItem[2].lockImage.activeSelf);
        Assert.False(ui.charItem[0].gameObject.activeSelf);
        Assert.Equal("USD4.99", ui.shopPriceLabel[2].text);
        Assert.Contains("music: main_bgm", log);
        Assert.Contains("Tapjoy user level: 3", log);
        Assert.Contains("No content available for main", log);
    }

    [Fact]
    public void CoinLabelsFollowTheCoins()
    {
        Fresh.Load(1, ("coinAmount", 1234));
        Assert.Equal("1234", ui.coinLabel.text);
        SecurePlayerPrefs.SetInt("coinAmount", 50);
        Host.Frame(Fresh.Step);
        Assert.Equal("50", ui.shopCoinLabel.text);
    }

    [Fact]
    public void CarouselWrapsAndShowsThatCharactersButtons()
    {
        Fresh.Load(1, ("coinAmount", 3000));
        ui.PrevCharacter();
        Host.Run(1f);
        Assert.Equal("Tank", ui.charNameLabel.text);
        Assert.Equal(313f, ui.charNamePanel.GetViewSize().x);
        Assert.True(ui.buyBtn.activeSelf);
        Assert.False(ui.playBtn.activeSelf || ui.moreBtn.activeSelf || ui.shareBtn.activeSelf);
        ui.NextCharacter();
        Assert.True(ui.charItem[0].gameObject.activeSelf && ui.playBtn.activeSelf && ui.shareBtn.activeSelf);
        Assert.False(ui.charItem[2].gameObject.activeSelf || ui.buyBtn.activeSelf);
        SecurePlayerPrefs.SetInt("coinAmount", 2999);
        ui.NextCharacter();
        Assert.True(ui.moreBtn.activeSelf);
        Assert.False(ui.buyBtn.activeSelf);
    }

    [Fact]
    public void BuyingUnlocksTheCharacterOnceItsAnimationEnds()
    {
        Fresh.Load(1, ("coinAmount", 3500));
        ui.NextCharacter();
        ui.BuyCharacter();
        ui.BuyCharacter();
        Assert.False(ui.charItem[1].lockImage.activeSelf);
        Assert.True(ui.openCharAnimator.GetCurrentAnimatorStateInfo(0).IsName("openCharAnimation"));
        Host.Run(2.7f);
        Assert.False(ui.playBtn.activeSelf);
        Host.Run(0.2f);
        Assert.Equal(500, Fresh.Pref("coinAmount"));
        Assert.Equal(1, Fresh.Pref("character_1"));
        Assert.True(ui.playBtn.activeSelf);
        ui.BuyCharacter();
        Host.Run(3f);
        Assert.Equal(500, Fresh.Pref("coinAmount"));
    }

    [Fact]
    public void BuyingWithTooFewCoinsChangesNothing()
    {
        Fresh.Load(1, ("coinAmount", 2999));
        ui.NextCharacter();
        ui.BuyCharacter();
        Host.Run(3f);
        Assert.True(ui.charItem[1].lockImage.activeSelf);
        Assert.Equal(2999, Fresh.Pref("coinAmount"));
        Assert.Equal(0, Fresh.Pref("character_1"));
    }

    [Fact]
    public void PlaySavesTheCharacterAndLoadsTheGame()
    {
        Fresh.Load(1, ("character_2", 1));
        ui.PrevCharacter();
        ui.Play();
        Host.Frame(Fresh.Step);
        Assert.Equal(2, Fresh.Pref("character"));
        Assert.Null(UIController.Instance);
        Assert.Equal(300f, GameController.Instance.player.maxLife);
    }

    [Fact]
    public void UpgradeItemsShowLevelCostAndDescription()
    {
        Fresh.Load(1, ("coinAmount", 1000), ("upgrade_1", 3), ("upgrade_5", 10));
        UIUpgradeItem move = ui.upgradeItem[1];
        Assert.Equal("LV.2", move.levelLabel.text);
        Assert.Equal(0.2f, move.levelBar.value);
        Assert.Equal("1350", move.costLabel.text);
        Assert.True(move.moreBtn.activeSelf);
        Assert.Equal("Move speed 160% for 14s", move.descLabel.text);
        Assert.Equal("LV.MAX", ui.upgradeItem[5].levelLabel.text);
        Assert.Equal("Max life +150%", ui.upgradeItem[5].descLabel.text);
        Assert.Equal("LOCKED", ui.upgradeItem[3].levelLabel.text);
        Assert.Equal(0.5f, ui.upgradeItem[3].icon.color.r);
        Assert.True(ui.upgradeItem[3].buyBtn.activeSelf);
        Assert.Equal("Heals 10% of max life", ui.upgradeItem[4].descLabel.text);
    }

    [Fact]
    public void UpgradeSpendsItsCostAndSavesTheLevel()
    {
        Fresh.Load(1, ("coinAmount", 800));
        string log = Fresh.Log(() => ui.upgradeItem[3].Upgrade());
        Assert.Equal(400, Fresh.Pref("coinAmount"));
        Assert.Equal(1, Fresh.Pref("upgrade_3"));
        Assert.Equal("600", ui.upgradeItem[3].costLabel.text);
        Assert.True(ui.upgradeItem[3].moreBtn.activeSelf);
        Assert.Contains("sound: buy_item", log);
        Assert.Contains("upgrade_item upgrade3 1", log);
        ui.upgradeItem[3].Upgrade();
        Assert.Equal(400, Fresh.Pref("coinAmount"));
    }

    [Fact]
    public void UpgradeStopsAtTheTopLevel()
    {
        Fresh.Load(1, ("coinAmount", 100000), ("upgrade_0", 10), ("upgrade_5", 9));
        Assert.Contains("achievement upgrade0", Fresh.Log(() => ui.upgradeItem[0].Upgrade()));
        ui.upgradeItem[0].Upgrade();
        Assert.Contains("achievement upgrade5", Fresh.Log(() => ui.upgradeItem[5].Upgrade()));
        ui.upgradeItem[5].Upgrade();
        Assert.Equal(11, Fresh.Pref("upgrade_0"));
        Assert.Equal(10, Fresh.Pref("upgrade_5"));
        Assert.Equal(100000 - 4500 - 6750, Fresh.Pref("coinAmount"));
    }

    [Fact]
    public void FinishedRewardedVideoAddsItsReward()
    {
        Fresh.Load(1);
        ui.adBtn.isEnabled = false;
        Host.Frame(Fresh.Step);
        Assert.True(ui.adBtn.isEnabled);
        ui.ShowRewardedAd();
        Assert.Equal(AdController.AdReward, Fresh.Pref("coinAmount"));
    }

    [Fact]
    public void CoinPackAddsCoinsOnlyWhenPaid()
    {
        Fresh.Load(1, ("coinAmount", 10));
        GameObject pack = ui.shopPriceLabel[1].transform.parent.gameObject;
        Assert.Contains("coin_1 purchase Failed", Fresh.Log(() => ui.IAP_Purchase(pack)));
        Assert.Equal(10, Fresh.Pref("coinAmount"));
        UM_InAppPurchaseManager.Client.nextPurchasePaid = true;
        ui.IAP_Purchase(pack);
        Assert.Equal(20010, Fresh.Pref("coinAmount"));
        Assert.Equal(1, Fresh.Pref("IAP_USER"));
    }

    [Fact]
    public void GameServicesConnectAndShowTheBoards()
    {
        Fresh.Load(1);
        string log = Fresh.Log(() => { ui.Ready(); ui.ShowRank(); ui.ShowAchievement(); });
        Assert.Contains("connect", log);
        Assert.Contains("leaderboard ranking", log);
        Assert.Contains("achievements", log);
    }

    [Fact]
    public void BackKeyAsksBeforeQuitting()
    {
        Fresh.Load(1);
        Host.Frame(Fresh.Step, KeyCode.Escape);
        MobileNativeDialog.open.Answer(MNDialogResult.NO);
        Assert.True(Host.running);
        Host.Frame(Fresh.Step, KeyCode.Escape);
        MobileNativeDialog.open.Answer(MNDialogResult.YES);
        Assert.False(Host.running);
    }

    [Fact]
    public void IntroReplaysAndTurnsItsColliderOff()
    {
        Fresh.Load(1);
        ui.Intro();
        Assert.True(ui.introAnimator.GetCurrentAnimatorStateInfo(0).IsName("end"));
        Assert.False(ui.introAnimator.GetComponent<BoxCollider2D>().enabled);
    }
}
