/*
 * Covers three scripts on the plugin layer: GPGSSwitch's sign-in display, HidePubPopup's rule for
 * when an ad may show, and the promotion icons' cache, download and click report. The last test
 * serves HTTP itself from a local HttpListener that logs each request and answers with fixed
 * bytes, so the download and the report travel over a real connection.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PluginTests : SceneTest
{
    [Fact]
    public void GooglePlayStateIsDrawnAndToggledExceptOnAmazon()
    {
        GPGSSwitch sw = Add<GPGSSwitch>("GPGS");
        sw.texts = new[] { Add<Text>("Label", sw.gameObject), Add<Text>("Action", sw.gameObject) };
        sw.popup_GPGS = Child("Popup", sw.gameObject, false);
        sw.icn = Add<Image>("Icon", sw.gameObject);
        sw.s_GPGS = new Sprite();
        sw.btnColors = Colors(sw.icn);
        sw.GPGS_Btns = new ButtonChangeChilds[0];
        sw.useImage = true;
        sw.imgs = new[] { Add<Image>("State", sw.gameObject), Add<Image>("Board", sw.gameObject) };
        sw.i_ON = new Sprite();
        sw.i_ACTIF = new Sprite();
        sw.i_OFF = new Sprite();
        AdvancedButton leaderboards = Add<AdvancedButton>("Leaderboards", sw.gameObject);
        sw.GPGS_BtnsDisabled = new[] { leaderboards };
        Play();
        // The constructor's logout leaves the switch signed out: both texts read CONNECT, the
        // board image shows i_OFF and the leaderboards button is disabled.
        Assert.Equal(new[] { "CONNECT", "CONNECT" }, sw.texts.Select(t => t.text));
        Assert.Same(sw.i_OFF, sw.imgs[1].sprite);
        Assert.False(leaderboards.interactable);

        // While signed out, ShowPopup signs in instead of opening the popup and redraws the texts,
        // sprites and buttons. A second call, now signed in, opens the popup.
        sw.ShowPopup();
        Assert.False(sw.popup_GPGS.activeSelf);
        Assert.True(GameServices.isSignedIn());
        Assert.Equal(new[] { "GOOGLE PLAY", "DISCONNECT" }, sw.texts.Select(t => t.text));
        Assert.Equal(new[] { sw.i_ON, sw.i_ACTIF }, sw.imgs.Select(i => i.sprite));
        Assert.True(leaderboards.interactable);
        sw.ShowPopup();
        Assert.True(sw.popup_GPGS.activeSelf);

        sw.ClickConnect();
        Assert.False(GameServices.isSignedIn());
        Assert.Equal("CONNECT", sw.texts[1].text);
        // With onAmazonStore set, goLeaderboards must not sign in.
        AndroidPlugin.Core.onAmazonStore = true;
        sw.goLeaderboards();
        Assert.False(GameServices.isSignedIn());
        AndroidPlugin.Core.onAmazonStore = false;
        // Once the switch is destroyed, a sign-in no longer reaches its texts, which keep CONNECT.
        Object.Destroy(sw);
        PluginUtils.shared.PlayServicesLogin();
        Assert.Equal("CONNECT", sw.texts[1].text);
    }

    [Fact]
    public void AdShowsOnlyWithNoPopupOpenAndNoAdsNotBought()
    {
        PluginScript plugin = Add<PluginScript>("Plugin");
        LevelSelector selector = Add<LevelSelector>("LevelSelector");
        selector.levels = new ButtonLevel[0];
        selector.lockers = new ButtonLock[0];
        selector.inApp = Child("Shop", null, false).AddComponent<InAppManager>();
        selector.inApp.pref_inAppBuyed = new PlayerPreferenceBool("inAppBuyed", false);
        HidePubPopup ads = Add<HidePubPopup>("Ads");
        GameObject popup = Child("Popup");
        ads.popups = new[] { popup };
        ads.SetPubID(1);
        Play();
        // An open popup in popups blocks the ad. Once that popup is hidden, ad id 1 shows, and a
        // popup enabling takes the ad down again. With the purchase flag set, no ad shows even
        // while the popup is hidden.
        ads.CheckNeedToShowPub();
        Assert.Empty(plugin.adsShown);
        popup.SetActive(false);
        ads.CheckNeedToShowPub();
        Assert.Equal(new[] { 1 }, plugin.adsShown);
        ads.OnPopupEnable(popup);
        Assert.Empty(plugin.adsShown);
        selector.inApp.pref_inAppBuyed.val = true;
        ads.CheckNeedToShowPub();
        Assert.Empty(plugin.adsShown);
    }

    [Fact]
    public void PromotionIconsComeFromCacheOrDownloadAndAClickReportsIt()
    {
        // Port 0 lets the OS pick a free port, and stopping the probe frees that port for the
        // HttpListener prefix.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        string server = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        List<string> reports = new List<string>();
        using HttpListener listener = new HttpListener();
        listener.Prefixes.Add(server);
        listener.Start();
        // The background loop records each request as method, path and body under the lock on
        // reports, and answers every request with the same three bytes.
        Task.Run(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx = listener.GetContext();
                lock (reports) reports.Add(ctx.Request.HttpMethod + " " + ctx.Request.Url.AbsolutePath + " " + new StreamReader(ctx.Request.InputStream).ReadToEnd());
                ctx.Response.OutputStream.Write(new byte[] { 7, 8, 9 });
                ctx.Response.Close();
            }
        });
        MagmaIntroScreen.apiUrl = server + "api";
        Add<PluginScript>("Plugin");
        Directory.CreateDirectory(Application.persistentDataPath);
        string Item(string app) => "{\"appid\":\"" + app + "\",\"name\":\"" + app + "\",\"pname\":\"pkg." + app + "\",\"url\":\"https://store/" + app + "\",\"iconurl\":\"" + server + app + ".png\"}";
        // Both items come from the JSON cache file, but only a's icon is in the image cache, so
        // b's icon must be downloaded.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "mmusiaprehomejsoncache"), "{\"OK\":1,\"items\":[" + Item("a") + "," + Item("b") + "]}");
        IntroScreenImageCacheManager.saveImageCache(server + "a.png", new byte[] { 1, 2, 3 });
        introscreencacheditems promo = Add<introscreencacheditems>("Promo");
        promo.images = new[] { Add<RawImage>("IconA"), Add<RawImage>("IconB") };
        foreach (RawImage img in promo.images)
        {
            // Images and buttons start disabled, so the test can see the script enable them once
            // an icon is set.
            img.enabled = false;
            img.gameObject.AddComponent<AdvancedButton>().enabled = false;
        }
        Play();
        Assert.Equal(new byte[] { 1, 2, 3 }, ((Texture2D)promo.images[0].texture).EncodeToPNG());
        Assert.True(promo.images[0].enabled && promo.images[0].GetComponent<AdvancedButton>().enabled);
        // Waits up to about two seconds for the download to land.
        for (int i = 0; i < 200 && promo.images[1].texture == null; i++)
        {
            Thread.Sleep(10);
            Frames(1);
        }
        Assert.Equal(new byte[] { 7, 8, 9 }, ((Texture2D)promo.images[1].texture).EncodeToPNG());
        Assert.True(IntroScreenImageCacheManager.isUrlInCache(server + "b.png"));

        Click(promo.images[0]);
        Assert.Equal("https://store/a", Application.openedURL);
        // The first request logged is b's icon download, so the click report is the second: a POST
        // to /api that carries the clicked app's package name.
        for (int i = 0; i < 200 && reports.Count < 2; i++) Thread.Sleep(10);
        lock (reports)
        {
            Assert.StartsWith("POST /api ", reports[1]);
            Assert.Contains("a=cph", reports[1]);
            Assert.Contains("pn2=pkg.a", reports[1]);
        }
    }
}
