/*
 * Tests InAppManager's purchase callbacks and free-clover offers. The constructor registers four
 * product ids with the plugin, only the second one priced, plus one ad. It also builds a
 * LevelSelector whose inApp is the shop, a NoMore panel for messages, and every field the shop
 * draws to. Tests then only need to Play and call the shop's methods, or feed inApp_CallBack a
 * result.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using PluginProps;

public class ShopTests : SceneTest
{
    readonly PluginScript plugin;
    readonly InAppManager shop;
    readonly NoMore noMore;
    readonly string[] ids = { "app.clovers10", "app.clovers50", "app.clovers100", "app.infinitehints" };

    public ShopTests()
    {
        plugin = Add<PluginScript>("Plugin");
        plugin.listInApp = ids.Select(id => new InApp { identifier = id }).ToList();
        plugin.listInApp[1].price = "1.99";
        plugin.listAds.Add("banner");
        LevelSelector selector = Add<LevelSelector>("LevelSelector");
        selector.levels = new ButtonLevel[0];
        selector.lockers = new ButtonLock[0];
        selector.popupMoreClovers = Child("MoreClovers");
        GameObject pan = Child("NoMore", null, false);
        noMore = selector.textNoMore = pan.AddComponent<NoMore>();
        noMore.pan = pan;
        noMore.text = pan.AddComponent<Text>();

        shop = selector.inApp = Add<InAppManager>("Shop");
        // Every public PlayerPreferenceBool on InAppManager gets a false preference named after
        // its field, so each purchase flag starts unset.
        foreach (var field in typeof(InAppManager).GetFields().Where(f => f.FieldType == typeof(PlayerPreferenceBool)))
            field.SetValue(shop, new PlayerPreferenceBool(field.Name, false));
        // A minimum reset time is already in the past.
        shop.pref_timeToReset = new PlayerPreferenceDateTime("freeReset", DateTime.MinValue);
        shop.inAppDesc = Texts(3);
        shop.inAppPrice = Texts(4);
        shop.IGInappPrice = Texts(1)[0];
        shop.freeCloversTxt = Texts(4);
        shop.adsSpriteFromSettings = Child("AdsIcon");
        shop.goAchiev = Child("Achievements").transform;
        shop.popupAchiev = Child("PopupAchiev").GetComponent<RectTransform>();
        shop.popupInAppIG = Child("PopupInApp");
        GameObject scroll = Child("Scroll");
        shop.scrollContent = scroll.GetComponent<RectTransform>();
        shop.inAppHints = Add<AdvancedButton>("Hints", scroll);
        shop.freeHints = Add<AdvancedButton>("FreeHints", scroll);
        shop.freeFB = Add<AdvancedButton>("Facebook", scroll);
        shop.freeTT = Add<AdvancedButton>("Twitter", scroll);
        shop.freeWS = Add<AdvancedButton>("Site", scroll);
        shop.freeFTW = Add<AdvancedButton>("Game", scroll);
        shop.separators = new Transform[6];
        shop.endSpacing = Child("End", scroll).transform;
    }

    Text[] Texts(int count)
    {
        return Enumerable.Range(0, count).Select(i => Add<Text>("Text" + i)).ToArray();
    }

    [Fact]
    public void UnpaidBuyFreesTheButtonAndAPaidPackAddsCloversAndRemovesAds()
    {
        Play();
        Assert.Equal("+50", shop.inAppDesc[1].text);
        Assert.Equal("1.99", shop.inAppPrice[1].text);
        // Clicking a product marks the shop busy. After one frame with no answer the flag clears
        // and no clovers are granted.
        shop.OnClickInApp(1);
        Assert.True(shop.InAppIsBusy);
        Frames(1);
        Assert.False(shop.InAppIsBusy);
        Assert.Equal(0, prefs.pref_nbClovers.val);

        // The ad shown here must close on purchase. The id arrives in upper case, so the test
        // expects product matching to ignore case. A paid pack adds its 50 clovers, shows the
        // message, hides the ad icon and moves popupAchiev under goAchiev.
        plugin.showPub(0);
        shop.inApp_CallBack(true, InAppType.InAppBuyed, "APP.CLOVERS50");
        Assert.Equal(50, prefs.pref_nbClovers.val);
        Assert.Equal("+50 clovers", noMore.text.text);
        Assert.False(plugin.pub);
        Assert.Empty(plugin.adsShown);
        Assert.False(shop.adsSpriteFromSettings.activeSelf);
        Assert.Same(shop.goAchiev, shop.popupAchiev.parent);
    }

    [Fact]
    public void PurchaseAnswerActsByTypeAndProduct()
    {
        Play();
        // A failed buy and a refusal both change nothing.
        shop.inApp_CallBack(false, InAppType.InAppBuyed, ids[0]);
        shop.inApp_CallBack(true, InAppType.InAppNoWantToBuy, ids[0]);
        Assert.Equal(0, prefs.pref_nbClovers.val);
        Assert.False(shop.pref_inAppBuyed.val);

        // Infinite hints bought from the in-game popup set the preference, disable the hints
        // button and close that popup, with no message and no clovers. A restore of the same
        // product shows the restore message.
        shop.BuyInAppFromInGame();
        shop.inApp_CallBack(true, InAppType.InAppBuyed, ids[3]);
        Assert.True(prefs.pref_infiniteHints.val);
        Assert.False(shop.inAppHints.interactable);
        Assert.False(shop.popupInAppIG.activeSelf);
        Assert.False(noMore.alreadyShow);
        Assert.Equal(0, prefs.pref_nbClovers.val);

        shop.inApp_CallBack(true, InAppType.InAppRestored, ids[3]);
        Assert.Equal("Purchases restored", noMore.text.text);
    }

    [Fact]
    public void FreeCloversGoThenClaimOnce()
    {
        Play();
        // showFree closes popupMoreClovers. The TT offer takes two clicks: the first opens its
        // link and turns GO into CLAIM, and the second grants 50 clovers, disables the button and
        // moves it just before endSpacing, last in the scroll. Later clicks grant nothing.
        shop.showFree();
        Assert.False(LevelSelector.Instance.popupMoreClovers.activeSelf);
        Assert.Equal("GO", shop.freeCloversTxt[1].text);
        shop.ClickFreeTT();
        Assert.Equal("CLAIM", shop.freeCloversTxt[1].text);
        Assert.Contains("twitter.com", Application.openedURL);
        Assert.Equal(0, prefs.pref_nbClovers.val);
        shop.ClickFreeTT();
        Assert.Equal(50, prefs.pref_nbClovers.val);
        Assert.True(noMore.alreadyShow);
        Assert.False(shop.freeTT.interactable);
        Assert.Equal(new[] { shop.freeTT.transform, shop.endSpacing }, shop.scrollContent.Cast<Transform>().TakeLast(2));
        shop.ClickFreeTT();
        Assert.Equal(50, prefs.pref_nbClovers.val);
    }

    [Fact]
    public void FreeOffersComeBackOnTheNextDay()
    {
        Play();
        shop.showFree();
        shop.ClickFreeWS();
        shop.ClickFreeWS();
        shop.InitFree();
        Assert.False(shop.freeWS.interactable);
        // InitFree keeps a claimed offer off until the reset time has passed. After that it
        // restores the offer and sets the next reset to midnight tomorrow.
        shop.pref_timeToReset.val = DateTime.Now.AddMinutes(-1);
        shop.InitFree();
        Assert.True(shop.freeWS.interactable);
        Assert.Equal("GO", shop.freeCloversTxt[2].text);
        Assert.Equal(DateTime.Today.AddDays(1), shop.pref_timeToReset.val);
    }
}
