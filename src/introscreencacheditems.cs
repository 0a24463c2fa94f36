/*
 * Fills a set of RawImage buttons with promoted app icons listed in a cached JSON file under
 * persistentDataPath. Start parses the cache and keeps the entries that have all five fields. If
 * there are at least as many entries as images, it loads each icon through getImageCacheCoroutine,
 * which reads the local image cache or downloads the icon and stores it. Clicking a filled image
 * opens the entry's url and reports the click through preHomeClick.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Nix.Text.Json;

using UnityEngine;
using UnityEngine.UI;

public class introscreencacheditems : MonoBehaviour {
	public RawImage[] images;
	
	private List<MagmaIntroScreen.preHome.preHomeItem> apiPreHome;
	void Start ()
	{
		if (Application.isPlaying)
		{
			if (System.IO.File.Exists(Application.persistentDataPath + "/mmusiaprehomejsoncache")) {
				string txt = System.IO.File.ReadAllText(Application.persistentDataPath + "/mmusiaprehomejsoncache");
				var json = MagmaJson.Deserialize(txt) as Dictionary<string, object>;
				// Entries are used only when OK prints as "1" and an items list exists; items
				// missing any of the five keys are skipped.
				if (json != null && json.ContainsKey("OK") && json.ContainsKey("items") && json["OK"].ToString() == "1") {
					var items = (List<object>)json ["items"];
					apiPreHome = new List<MagmaIntroScreen.preHome.preHomeItem> ();
					foreach (Dictionary<string, object> p in items) {
						if (p.ContainsKey ("appid") && p.ContainsKey ("name") && p.ContainsKey ("pname") && p.ContainsKey ("url") && p.ContainsKey ("iconurl")) {
							MagmaIntroScreen.preHome.preHomeItem item = new MagmaIntroScreen.preHome.preHomeItem ();
							item.appid = p ["appid"].ToString ();
							item.name = p ["name"].ToString ();
							item.pname = p ["pname"].ToString ();
							item.url = p ["url"].ToString ();
							item.iconurl = p ["iconurl"].ToString ();
							apiPreHome.Add (item);
						}
					}
				}
            }
			// Images map to entries by position, so fewer entries than images leaves all images
			// untouched.
			if (apiPreHome == null || apiPreHome.Count < images.Length)
				return;
			int n = 0;
			foreach (RawImage img in images) {
				// Each callback captures this iteration's image and item, so the icon and URL land
				// on the matching button.
				var img2 = img;
				MagmaIntroScreen.preHome.preHomeItem item = apiPreHome [n];
				StartCoroutine (
					getImageCacheCoroutine (item.iconurl,
						delegate(Texture t) {
							img2.texture = t;
							img2.enabled = true;
							// The button becomes usable only once its texture arrives; a failed
							// download never runs this callback.
							img2.GetComponent<Selectable>().enabled = true;
							img2.GetComponent<AdvancedButton>().OnClick.AddListener(delegate() {
								Application.OpenURL(item.url);
								preHomeClick(item);
							});
					
						})
				);
				n++;
			}
		}
	}

	public static void preHomeClick(MagmaIntroScreen.preHome.preHomeItem ns)
	{
		// Posts a form describing the click without waiting on the reply, with language reduced to
		// fr or en, then tracks the click as an event named with the entry's pname.
		var form = new WWWForm();
		form.AddField("di", AndroidPlugin.Core.getUniqueID());
		form.AddField("a", "cph");
		form.AddField("lng", SystemLanguage.French.Equals(Application.systemLanguage) ? "fr" : "en");
		form.AddField("pn", PluginScript.Instance.packageName);
		form.AddField("pn2", ns.pname);
		form.AddField("os", MagmaIntroScreen.getPlatformString());
		var headers = new Dictionary<string, string>();
		headers.Add("Accept-Encoding", "gzip, deflate");
		WWW www = new WWW (MagmaIntroScreen.apiUrl, form.data, headers);
		PluginScript.Instance.StartCoroutine (MagmaIntroScreen.ignoreResponse (www));
		PluginScript.Instance.track("HomePromo/Click/" + ns.pname);
	}
	
	IEnumerator getImageCacheCoroutine(string url, System.Action<Texture> act) {
		
		byte[] tempbytes = null;
		
		if (string.IsNullOrEmpty (url)) {
			tempbytes = new byte[0];
		}
		if (IntroScreenImageCacheManager.isUrlInCache(url)) {
			string fname = IntroScreenImageCacheManager.getFilename (url);
			if (fname == string.Empty) {
				tempbytes = new byte[0];
			}
			System.IO.FileStream fs = System.IO.File.OpenRead(Application.persistentDataPath + "/imgcache/" + fname);
			tempbytes = IntroScreenImageCacheManager.ReadFully (fs);
			fs.Close();
			// The 200x200 size is provisional; LoadImage resizes the texture to the decoded image.
			Texture2D t = new Texture2D(200,200,TextureFormat.ARGB32, false);
			t.LoadImage(tempbytes);
			act.Invoke(t);
		} else {
			WWW www = new WWW(url);
			yield return www;
			if (string.IsNullOrEmpty(www.error)) {
				// Downloads are re-encoded to PNG before caching, so later runs load PNG bytes
				// from imgcache.
				tempbytes = www.texture.EncodeToPNG();
				IntroScreenImageCacheManager.saveImageCache(url, tempbytes);
				act.Invoke(www.texture);
			}
		}
	}
	
}
