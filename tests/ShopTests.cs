/*
 * Drives the shop scene against a fake server whose answer is a JSON file that says whether it is
 * online and which standalone apps it reports. Each test points TELVELIX_SERVER_DATA at that file
 * with Server and opens the shop with Open, which can unlock packs before the sync. The tests then
 * read the Content hierarchy by child names, tap buttons, and check scroll positions, popups, the
 * video and the redeem message. The constructor clears the graphics device name and serves two
 * apps, one Installed and one that needs an update; tests that call Server again replace that
 * default.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Example;
using Telvelix;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class ShopTests : SceneTest
	{
		const string Apps = "[{\"ProductId\":\"pack_cafe\",\"State\":\"Installed\"},{\"ProductId\":\"pack_school\",\"State\":\"NeedUpdate\"}]";

		public ShopTests()
		{
			Environment.SetEnvironmentVariable("GRAPHICS_DEVICE_NAME", null);
			Server(Apps);
		}

		static void Server(string apps, bool online = true)
		{
			string path = Path.Combine(AppContext.BaseDirectory, "test-server.json");
			// The file has the form {"online":true,"apps":[...]}; Server can be called again
			// mid-test to change what the next Open sees.
			File.WriteAllText(path, "{\"online\":" + (online ? "true" : "false") + ",\"apps\":" + apps + "}");
			Environment.SetEnvironmentVariable("TELVELIX_SERVER_DATA", path);
		}

		/// <summary>Opens the shop; the store has started by the first frame, so products bought then show at the sync.</summary>
		static void Open(params string[] bought)
		{
			Scenes.Build("shop");
			EngineHost.RunFrames(1);
			foreach (var id in bought) IAP.UnlockProduct(id);
			EngineHost.RunFrames(1);
		}

		static GameObject Find(string name) => EngineHost.Find(name);
		static void Tap(string name) => EngineHost.Tap(Find(name));
		static string[] Children(string name) => Enumerable.Range(0, Find(name).transform.childCount).Select(i => Find(name).transform.GetChild(i).gameObject.name).ToArray();
		/// <summary>
		/// Lists the names of the children of t's child at index, which is one row of Content.
		/// </summary>
		static string[] Children(Transform t, int index) => Enumerable.Range(0, t.GetChild(index).childCount).Select(i => t.GetChild(index).GetChild(i).gameObject.name).ToArray();
		static Transform Content => Find("Content").transform;
		static Vector2 Scroll => Find("Content").GetComponent<TelvelixView>().GetUIPosition();

		[Fact]
		public void OpeningShowsLoadingWhileSyncingThenTheLandingPage()
		{
			Server("[]");
			Scenes.Build("shop");
			EngineHost.RunFrames(1);
			Assert.NotNull(Find("Loading animation"));
			Assert.Empty(Children("Content"));
			IAP.UnlockProduct("pack_city");
			EngineHost.RunFrames(1);
			Assert.Null(Find("Loading animation"));
			// With no apps, the landing page shows the redeem message, the category buttons two to
			// a row, and a pack row without the unlocked pack_city.
			Assert.Equal(new[] { "Redeem message(Clone)", "Button row(Clone)", "Button row(Clone)", "Pack row(Clone)" }, Children("Content"));
			Assert.Equal(new[] { "Farm and Country", "Seasonal Specials" }, Children(Content, 1));
			Assert.Equal(new[] { "My Playsets" }, Children(Content, 2));
			Assert.Equal(new[] { "pack_farm", "pack_stable", "pack_cafe", "pack_school" }, Children(Content, 3));
		}

		[Fact]
		public void AFailedSyncKeepsTheLoadingAnimation()
		{
			Server("[]", false);
			Open();
			EngineHost.RunFrames(3);
			Assert.NotNull(Find("Loading animation"));
			Assert.Empty(Children("Content"));
			Assert.Contains("Failed to sync pack states with server, so user is not allowed in the shop.", Log);
		}

		[Fact]
		public void RedeemMessageShowsThreeTimesAndNotWhileAppsAreRedeemable()
		{
			Open();
			// The default server reports redeemable apps, so no message is shown and the count is
			// not raised.
			Assert.Null(Find("Redeem message(Clone)"));
			Server("[]");
			for (int i = 1; i <= 4; i++)
			{
				Open();
				Assert.Equal(i <= 3, Find("Redeem message(Clone)") != null);
				// The shown count in PlayerPrefs rises with each open and stops at 3, after which
				// the message is no longer shown.
				Assert.Equal(Math.Min(i, 3), PlayerPrefs.GetInt("shop_redeem_message_shown_count"));
			}
		}

		[Fact]
		public void RedeemableAppsComeSixARowLeavingUnlockedPacksOut()
		{
			Server("[" + string.Join(",", Enumerable.Repeat("{\"ProductId\":\"pack_cafe\"}", 7)) + ",{\"ProductId\":\"pack_farm\"}]");
			// pack_farm is unlocked, so its app is left out, and the seven pack_cafe entries fill
			// a row of six and a row of one.
			Open("pack_farm");
			Assert.Equal(6, Content.GetChild(0).childCount);
			Assert.Equal(new[] { "App pack_cafe" }, Children(Content, 1));
			Assert.Equal("Button row(Clone)", Content.GetChild(2).gameObject.name);
		}

		[Fact]
		public void CategoryButtonsOpenTheirCategories()
		{
			Open("pack_cafe", "pack_farm");
			Tap("Seasonal Specials");
			Assert.NotNull(Find("Come back soon"));
			Assert.Equal(new[] { "Category header(Clone)" }, Children("Content"));

			Tap("Back");
			Assert.Null(Find("Come back soon"));
			Tap("Farm and Country");
			Assert.Equal(new[] { "pack_stable" }, Children(Content, 1));

			Tap("Back");
			Tap("My Playsets");
			// My Playsets fills five rows. The last row lists pack_city, pack_cafe and
			// pack_school, and only pack_cafe, the pack bought here, has its first child active.
			Assert.Equal(5, Content.childCount);
			Assert.Contains("\"Countryside\"", EngineHost.DescribeScene("Content"));
			Assert.Equal(new[] { "pack_city", "pack_cafe", "pack_school" }, Children(Content, 4));
			Assert.Equal(new[] { false, true, false }, new[] { "pack_city", "pack_cafe", "pack_school" }.Select(id => Find(id).transform.GetChild(0).gameObject.activeSelf));
		}

		[Fact]
		public void CategoryButtonsWrapCountingTheButtonThatStartsARow()
		{
			var manager = GameManager.GetShopCategoryManager();
			var field = typeof(ShopCategoryManager).GetField("categories", BindingFlags.Instance | BindingFlags.NonPublic);
			var categories = (ShopCategory[])field.GetValue(manager);
			// Doubling the three categories to six shows the wrapping, with rows of two running on
			// across the repeat.
			field.SetValue(manager, categories.Concat(categories).ToArray());
			// The private array is put back in finally because the category manager is shared with
			// later tests.
			try { Open(); }
			finally { field.SetValue(manager, categories); }
			Assert.Equal(new[] { "Farm and Country", "Seasonal Specials" }, Children(Content, 1));
			Assert.Equal(new[] { "My Playsets", "Farm and Country" }, Children(Content, 2));
			Assert.Equal(new[] { "Seasonal Specials", "My Playsets" }, Children(Content, 3));
		}

		[Fact]
		public void TappingAPackOpensItsDetails()
		{
			Open();
			Tap("pack_stable");
			Assert.Equal(new[] { "Details view(Clone)" }, Children("Content"));
			Assert.Contains("text \"Stable\"", EngineHost.DescribeScene("Details view(Clone)"));
			Assert.NotNull(Find("Back"));
		}

		[Fact]
		public void BackAndEscapeRestoreTheScrollAndEscapeOnTheLandingPageCloses()
		{
			Open("pack_cafe");
			// This drag leaves the landing page scrolled to 2, and the 4.8 drag below leaves My
			// Playsets at 1; these are the values that Escape and Back restore, while a newly
			// opened page starts at 0.
			EngineHost.Drag(Find("Content"), new Vector2(0, 5.8f));
			Tap("My Playsets");
			Assert.Equal(0f, Scroll.y);
			EngineHost.Drag(Find("Content"), new Vector2(0, 4.8f));
			Tap("pack_cafe");
			Assert.Equal(0f, Scroll.y);

			EngineHost.PressKey(KeyCode.Escape);
			Assert.Equal(1f, Scroll.y, 3);
			Tap("Back");
			Assert.Equal(2f, Scroll.y, 3);
			Assert.Null(Find("Back"));
			Tap("My Playsets");
			Assert.NotNull(Find("Back"));
			// Tapping Title goes to the landing page without restoring its scroll.
			Tap("Title");
			Assert.Null(Find("Back"));
			Assert.Equal(0f, Scroll.y);

			// Back from the details to a normal category: its scroll is restored, and it scrolls vertically again.
			Tap("Farm and Country");
			EngineHost.Drag(Find("Content"), new Vector2(0, 4.8f));
			Tap("pack_stable");
			Tap("Back");
			Assert.Equal(1f, Scroll.y, 3);
			// Reaching 2 with a second drag shows that the category scrolls vertically again after
			// the details view.
			EngineHost.Drag(Find("Content"), new Vector2(0, 5.8f));
			Assert.Equal(2f, Scroll.y, 3);
			Tap("Back");
			EngineHost.PressKey(KeyCode.Escape);
			Assert.Null(Find("Shop"));
		}

		[Fact]
		public void TheRedeemMessageHeightComesOffTheSavedLandingScroll()
		{
			Server("[]");
			Open();
			EngineHost.Drag(Find("Content"), new Vector2(0, 5.8f));
			Tap("My Playsets");
			Tap("Back");
			// With the redeem message on the landing page, the restored scroll is 0.5, not the 2
			// seen when no message is shown.
			Assert.Equal(2f - 1.2f - 0.3f, Scroll.y, 3);
		}

		[Fact]
		public void TappingAnAppOpensTheRedeemOrTheUpdateNeededPopup()
		{
			Open();
			// pack_cafe is Installed, so its app opens the redeem popup; pack_school needs an
			// update, so it opens the update-needed popup.
			Tap("App pack_cafe");
			Assert.Contains("Redeem popup(Clone) pos (0, 0, 0) rot (0, 0, 0) scale (1, 1, 1) | text \"pack_cafe\"", EngineHost.DescribeScene());
			Assert.Null(Find("Update needed popup(Clone)"));
			Tap("App pack_school");
			Assert.NotNull(Find("Update needed popup(Clone)"));
		}

		[Fact]
		public void TheVideoPlaysAndATapPausesOrPlaysIt()
		{
			Open();
			Tap("pack_farm");
			EngineHost.RunFrames(2);
			Assert.Contains("video Videos/pack_farm.mp4 playing, sound to Main Camera", EngineHost.DescribeScene("Shop video"));
			Tap("Shop video");
			Assert.Contains("pack_farm.mp4 paused", EngineHost.DescribeScene("Shop video"));
			Tap("Shop video");
			// Playing again takes a frame before the description says playing.
			EngineHost.RunFrames(1);
			Assert.Contains("pack_farm.mp4 playing", EngineHost.DescribeScene("Shop video"));
		}

		[Fact]
		public void ABlacklistedDeviceOrACameraWithoutSoundDisablesTheVideo()
		{
			Environment.SetEnvironmentVariable("GRAPHICS_DEVICE_NAME", "Intelligent Renderer");
			// The first device name is not blacklisted, so the video stays.
			Open();
			Tap("pack_farm");
			Assert.NotNull(Find("Shop video"));

			Environment.SetEnvironmentVariable("GRAPHICS_DEVICE_NAME", "PowerVR SGX544MP");
			Open();
			Tap("pack_farm");
			Assert.Null(Find("Shop video"));
			// The log names only the part of the device name after the space.
			Assert.Contains("Device \"SGX544MP\" is blacklisted, disabling video players game object.", Log);

			Environment.SetEnvironmentVariable("GRAPHICS_DEVICE_NAME", null);
			Open();
			// Removing the camera's AudioSource before the details open also removes the video.
			UnityEngine.Object.Destroy(Find("Main Camera").GetComponent<AudioSource>());
			Tap("pack_farm");
			Assert.Null(Find("Shop video"));
			Assert.Contains("Camera does not have an AudioSource. Disabling video player game object.", Log);
		}

		[Fact]
		public void TheRedeemMessageIsInTheDevicesLanguageElseEnglish()
		{
			Server("[]");
			SetCulture("sv-SE");
			// The device culture picks the message language: Swedish here, with English as the
			// fallback for German.
			Open();
			Assert.Contains("text \"Har du en av våra fristående appar?", EngineHost.DescribeScene("Content"));
			SetCulture("de-DE");
			Open();
			Assert.Contains("text \"Have one of our standalone apps?", EngineHost.DescribeScene("Content"));
		}
	}
}
