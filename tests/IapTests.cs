/*
 * Builds the iap scene and checks, through button clicks, the log and the IAP queries, how
 * purchases come out, how prices are formatted per culture, and how the saved purchase data in
 * PlayerPrefs is reloaded, or refused when its hash does not match; the catalog test needs no
 * scene.
 */
using System;
using System.Linq;
using System.Text;
using Example;
using Telvelix;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class IapTests : SceneTest
	{
		const string SaveKey = "telvelix_iap_data";

		static void Start()
		{
			Scenes.Build("iap");
			EngineHost.RunFrames(1);
		}

		/// <summary>
		/// Keeps the scene lines that are indented by two spaces and open with a bracket, then
		/// strips the brackets, so a line "  [Buy pack_farm: $2.99]" becomes "Buy pack_farm:
		/// $2.99".
		/// </summary>
		static string[] Buttons() => EngineHost.DescribeScene().Split('\n').Where(l => l.StartsWith("  [")).Select(l => l.Trim().Trim('[', ']')).ToArray();

		[Fact]
		public void StoreScreenListsEveryProductWithItsPrice()
		{
			Start();
			Assert.Equal(new[] { "Buy pack_farm: $2.99", "Buy coins_100: $0.99", "Buy hat_gold: 30 poops", "Buy pack_city: $5.99", "Buy pack_stable: $2.99", "Buy pack_cafe: $2.99", "Buy pack_school: $2.99" }, Buttons());

			// The Swedish culture gives pack_farm its own amount, 30,00 with a kr suffix, rather
			// than a reformatted 2.99.
			SetCulture("sv-SE");
			EngineHost.RunFrames(1);
			Assert.StartsWith("Buy pack_farm: 30,00", Buttons()[0]);
			Assert.EndsWith("kr", Buttons()[0]);
		}

		[Fact]
		public void BuyingUnlocksAddsCoinsAndTakesCoins()
		{
			Start();
			Assert.True(EngineHost.Click("Buy pack_farm"));
			Assert.True(EngineHost.Click("Buy pack_farm"));
			// hat_gold is priced in coins, so with a balance of 0 it is declined; after coins_100
			// adds 100, the second try succeeds and leaves 100 - 30 = 70.
			Assert.True(EngineHost.Click("Buy hat_gold"));
			Assert.True(EngineHost.Click("Buy coins_100"));
			Assert.True(EngineHost.Click("Buy hat_gold"));
			Assert.Equal(new[] { "Purchase success", "Purchase failed AlreadyPurchased", "Purchase failed PaymentDeclined", "Purchase success", "Purchase success" }, Log.ToArray());
			Assert.Equal(new[] { "pack_farm", "hat_gold" }, IAP.GetUnlockedProducts());
			Assert.Equal(70, IAP.GetCurrencyBalance());
		}

		[Fact]
		public void BuyingIsRefusedWhilePurchasesAreOffInSettings()
		{
			// The switch is written to PlayerPrefs before the scene is built, so the store starts
			// with purchases off.
			PlayerPrefs.SetInt("telvelix_iap_enabled", 0);
			Start();
			EngineHost.Click("Buy pack_farm");
			Assert.Equal("Purchase failed Unknown", Log.Single());
			Assert.Empty(IAP.GetUnlockedProducts());
		}

		[Fact]
		public void PurchasesSurviveARestartAndTamperedDataIsRefused()
		{
			Start();
			EngineHost.Click("Buy coins_100");
			// pack_city is unlocked and then locked again, so only pack_farm and the 100 coins
			// should come back after the restart.
			IAP.UnlockProduct("pack_city");
			IAP.LockProduct("pack_city");
			IAP.UnlockProduct("pack_farm");
			string saved = PlayerPrefs.GetString(SaveKey);

			IAP.SetService(null);
			Start();
			Assert.Equal(100, IAP.GetCurrencyBalance());
			Assert.Equal(new[] { "pack_farm" }, IAP.GetUnlockedProducts());

			// Hand-made save data verifies only with the salt that takes this machine's vendor ID.
			string inner = "{\"currencyBalance\":5,\"products\":[\"hat_gold\"]}";
			Save(inner, MD5Utils.GetMd5Hash("DraleTra" + MelreDor.Controller.Instance.Native.VendorId + inner));
			IAP.SetService(null);
			Start();
			Assert.Equal(5, IAP.GetCurrencyBalance());

			// Only the data is changed to 500, while the hash still covers the original text, so
			// verification fails and the balance and products are expected to be reset.
			Save(inner.Replace("5", "500"), MD5Utils.GetMd5Hash("DraleTra" + MelreDor.Controller.Instance.Native.VendorId + inner));
			IAP.SetService(null);
			Start();
			Assert.Equal(0, IAP.GetCurrencyBalance());
			Assert.Empty(IAP.GetUnlockedProducts());
			Assert.Contains("The telvelix iap data appears to be tampered with, does not verify", Log);
			Assert.NotEqual(saved, PlayerPrefs.GetString(SaveKey));
		}

		static void Save(string inner, string hash)
		{
			// Writes the layout the loader reads: a version 1 wrapper that holds the data object
			// and its hash under ver, encoded as UTF-16 bytes and then as Base64.
			string json = "{\"version\":1,\"data\":" + inner + ",\"ver\":\"" + hash + "\"}";
			PlayerPrefs.SetString(SaveKey, Convert.ToBase64String(Encoding.Unicode.GetBytes(json)));
		}

		[Fact]
		public void RestoringReportsCompletionToEachListener()
		{
			Start();
			IAP.RestorePurchases();
			Assert.Equal("restore complete True", Log.Single());
		}

		[Fact]
		public void CatalogFindsProductsByIdInAnyCaseAndBySkuWithTheActivePlatformsOverride()
		{
			var catalog = IAPProductCatalogManager.GetSharedInstance();
			// Product IDs match regardless of case.
			Assert.Equal("pack_farm", catalog.GetProductForProductID("PACK_Farm").id);
			Assert.Equal("pack_city", catalog.GetProductForSKU("playset.standalone.pack.city").id);
			Assert.False(catalog.ContainsSKU("playset.pack.city"));
			Assert.False(catalog.ContainsProductID("pack_none"));
			// pack_city's override for this platform turns it off in the store's list.
			Assert.False(catalog.GetProductForProductID("pack_city").ShouldBeAddedToAppStoreProductList());
			Assert.True(catalog.GetProductForProductID("pack_farm").ShouldBeAddedToAppStoreProductList());
		}
	}
}
