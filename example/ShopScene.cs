/*
 * Builds the shop scene in code: a camera with an audio source, the IAP test store, a set of
 * prefabs, and a Shop object whose ShopManager is handed all of them. Objects stay inactive while
 * their components are added and are switched on afterwards. The prefabs are made before the Shop
 * so the ShopManager's fields can refer to them. Serialized fields, private ones included, are
 * filled by name through Add, the way the scene file would hold them.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.Video;

namespace Example
{
	/// <summary>The shop scene and its prefabs, as the Unity scene would hold them (sizes in world units).</summary>
	static class ShopScene
	{
		public static void BuildShop()
		{
			var camera = new GameObject("Main Camera");
			camera.SetActive(false);
			camera.transform.position = new Vector3(0, 0, -10);
			camera.AddComponent<Camera>();
			camera.AddComponent<AudioSource>();
			camera.SetActive(true);

			// The store, where packs are bought.
			var store = new GameObject("IAP Test");
			store.SetActive(false);
			store.AddComponent<Telvelix.TelvelixIAPTestBehaviour>();
			store.SetActive(true);

			// Row prefabs are 16 wide with 0.5 padding each side and 0.5 spacing. Six 2-wide
			// thumbnails, PackLayoutManager's row size, take 6×2 + 5×0.5 + 2×0.5 = 15.5 units.
			var buttonRow = Row("Button row", 1f);
			var packRow = Row("Pack row", 2.2f);

			var thumbnail = Prefab("Pack thumbnail");
			View<TelvelixButton>(thumbnail, 2, 2);
			var overlay = Child(thumbnail, "Overlay", 0, 0);
			overlay.SetActive(false);
			// The overlay starts hidden and goes into the listener's public overlayMesh; Add finds
			// public fields too.
			var thumbnailListener = Add<PackThumbnailListener>(thumbnail, ("overlayMesh", overlay));

			var appIcon = Prefab("App icon");
			View<TelvelixButton>(appIcon, 2, 2);
			appIcon.AddComponent<RedeemAppButtonListener>();

			var categoryButton = Prefab("Category button");
			View<TelvelixButton>(categoryButton, 0, 1);
			TextView(categoryButton, "");
			var scalableButton = categoryButton.AddComponent<HorizontallyScalableButton>();

			var header = Prefab("Category header");
			View<TelvelixView>(header, 16, 1);
			TextView(header, "");
			var categoryHeader = header.AddComponent<CategoryHeader>();

			var message = Prefab("Redeem message");
			View<TelvelixView>(message, 16, 1.2f);
			Add<ShopRedeemMessage>(message, ("redeemText", TextView(message, "")));

			var details = Prefab("Details view");
			View<TelvelixView>(details, 16, 7);
			var video = Child(details, "Shop video", 0, -1);
			video.AddComponent<VideoPlayer>();
			View<TelvelixButton>(video, 8, 4.5f);
			Add<DetailsView>(details, ("title", TextView(details, "")), ("video", video.AddComponent<ShopVideoPlayerListener>()));

			var redeemPopup = Prefab("Redeem popup");
			TextView(redeemPopup, "");
			var lifeAppRedeemPopup = redeemPopup.AddComponent<LifeAppRedeemPopup>();
			var updatePopup = Prefab("Update needed popup");
			TextView(updatePopup, "Update this app to redeem it");
			var lifeAppUpdateNeededPopup = updatePopup.AddComponent<LifeAppUpdateNeededPopup>();

			var shop = new GameObject("Shop");
			shop.SetActive(false);
			var title = View<TelvelixButton>(Child(shop, "Title", 0, 4.4f), 4, 1);
			TextView(title.gameObject, "Shop");
			var back = Child(shop, "Back", -7.5f, 4.4f);
			View<TelvelixButton>(back, 2, 1);
			var close = Child(shop, "Close", 7.5f, 4.4f);
			View<TelvelixButton>(close, 2, 1);
			var loading = Child(shop, "Loading animation", 0, 0);
			loading.SetActive(false);
			var comeBackSoon = Child(shop, "Come back soon", 0, -2);
			TextView(comeBackSoon, "Come back soon!");
			comeBackSoon.SetActive(false);
			var scroll = Child(shop, "ScrollView", 0, 3.8f);
			scroll.AddComponent<ShopHeaderController>();
			var content = View<TelvelixView>(Child(scroll, "Content", 0, 0), 16, 0);
			Add<TelvelixVerticalLayoutGroup>(content.gameObject, ("spacing", 0.3f));
			// Some objects fill several fields. packRow is used as a GameObject for the
			// redeem-apps row and through its TelvelixView for the pack and my-playsets rows, and
			// thumbnailListener serves both thumbnail fields. Each value must match its field's
			// type or SetValue throws.
			Add<ShopManager>(shop,
				("packLayoutManager", Add<PackLayoutManager>(shop, ("rowPrefab", packRow.GetComponent<TelvelixView>()), ("thumbnailPrefab", thumbnailListener))),
				("detailsViewPrefab", details), ("redeemMessagePrefab", message), ("redeemAppsRowPrefab", packRow), ("lifeAppIconPrefab", appIcon),
				("scrollView", Add<TelvelixScrollView>(scroll, ("content", content))), ("contentView", content),
				("backButton", back.AddComponent<BackButtonListener>()), ("closeButton", close.AddComponent<CloseButtonListener>()),
				("loadingAnimation", loading), ("comeBackSoonAnimation", comeBackSoon), ("shopTitleButton", title),
				("categoryButtonRowPrefab", buttonRow), ("categoryButtonPrefab", scalableButton), ("categoryHeaderPrefab", categoryHeader),
				("myPlaysetsRowPrefab", packRow.GetComponent<TelvelixView>()), ("myPlaysetsPackPrefab", thumbnailListener),
				("lifeAppNeedUpdatePopupPrefab", lifeAppUpdateNeededPopup), ("lifeAppRedeemPopupPrefab", lifeAppRedeemPopup));
			shop.SetActive(true);
		}

		static GameObject Row(string name, float height)
		{
			var row = Prefab(name);
			View<TelvelixView>(row, 16, height);
			Add<TelvelixHorizontalLayoutGroup>(row, ("paddingLeft", 0.5f), ("paddingRight", 0.5f), ("spacing", 0.5f));
			return row;
		}

		static GameObject Prefab(string name) => EngineHost.MakePrefab(new GameObject(name));

		static GameObject Child(GameObject parent, string name, float x, float y)
		{
			var child = new GameObject(name);
			// Setting parent keeps the world position, but localPosition is set right after, so
			// the child ends at (x, y, 0) in parent space.
			child.transform.parent = parent.transform;
			child.transform.localPosition = new Vector3(x, y, 0);
			return child;
		}

		static T View<T>(GameObject gameObject, float width, float height) where T : TelvelixView
		{
			var view = gameObject.AddComponent<T>();
			// rect is written in place on the new view, not replaced.
			view.rect.width = width;
			view.rect.height = height;
			return view;
		}

		static TelvelixTextView TextView(GameObject gameObject, string text)
		{
			// The text goes on the TextMesh, which is added before the TelvelixTextView.
			gameObject.AddComponent<TextMesh>().text = text;
			return gameObject.AddComponent<TelvelixTextView>();
		}

		/// <summary>Adds a component with its serialized fields set, as the scene file holds them.</summary>
		static T Add<T>(GameObject gameObject, params (string field, object value)[] fields) where T : Component
		{
			var component = gameObject.AddComponent<T>();
			// Fields are looked up on T, public or not, by exact name. A missing name makes
			// GetField return null and SetValue throw, and a private field declared on a base
			// class of T is not found.
			foreach (var (field, value) in fields)
				typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
			return component;
		}
	}
}
