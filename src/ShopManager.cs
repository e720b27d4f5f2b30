/*
 * Drives the in-game shop screen. On Start it syncs product data with a server, then builds a
 * landing page of redeem prompts, category buttons and packs inside contentView. Each screen
 * change runs the same cycle: ThrowAwayCurrentView saves the scroll position into the current
 * ViewStack entry and destroys contentView's children, then a new entry is pushed and a Show
 * method rebuilds the content. StepBack pops the stack and re-runs the matching Show method, which
 * restores the saved position. Escape acts as back while there is history and as close at the
 * root.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopManager : CountedMonoBehaviour, ITelvelixButtonListener
{

	/// <summary>
	/// Connects one category button to EnterCategoryView and holds the category that button opens.
	/// </summary>
	public class ShopCategoryButtonListener : ITelvelixButtonListener
	{
		private ShopManager shopManager;
		public ShopCategory ShopCategory;

		public void Setup(ShopManager shopManager, ShopCategory shopCategory)
		{
			ShopCategory = shopCategory;
			this.shopManager = shopManager;
		}

		public void ButtonTapped(TelvelixButton button)
		{
			shopManager.EnterCategoryView(ShopCategory);
		}
	}

	[SerializeField]
	PackLayoutManager packLayoutManager;

	[SerializeField]
	GameObject detailsViewPrefab;

    [SerializeField]
    GameObject redeemMessagePrefab;

    [SerializeField]
    GameObject redeemAppsRowPrefab;

    [SerializeField]
    GameObject lifeAppIconPrefab;

    [SerializeField]
	TelvelixScrollView scrollView;

	[SerializeField]
	TelvelixView contentView;

	[SerializeField]
	BackButtonListener backButton;

	[SerializeField]
	CloseButtonListener closeButton;

	[SerializeField]
	GameObject loadingAnimation;

    [SerializeField]
    GameObject comeBackSoonAnimation;

    [SerializeField]
    TelvelixButton shopTitleButton;

	[Header("Category Prefabs")]

	[SerializeField]
	GameObject categoryButtonRowPrefab;

	[SerializeField]
	HorizontallyScalableButton categoryButtonPrefab;

	[SerializeField]
	CategoryHeader categoryHeaderPrefab;

	[SerializeField]
	TelvelixView myPlaysetsRowPrefab;

	[SerializeField]
	PackThumbnailListener myPlaysetsPackPrefab;

    [SerializeField]
    LifeAppUpdateNeededPopup lifeAppNeedUpdatePopupPrefab;

    [SerializeField]
    LifeAppRedeemPopup lifeAppRedeemPopupPrefab;

    private ShopHeaderController shopHeaderController;

    private LifeAppUpdateNeededPopup lifeAppNeedUpdatePopup;

    private LifeAppRedeemPopup lifeAppRedeemPopup;

    private PackManager packManager;

    // Data
    private ViewStack viewStack = new ViewStack();

	/// <summary>
	/// Holds a reference to each listener and is exposed through GetCategoryButtonListeners; it is
	/// rebuilt every time the category buttons are laid out.
	/// </summary>
	private List<ShopCategoryButtonListener> shopCategoryButtonListeners = new List<ShopCategoryButtonListener>();

    /// <summary>
    /// Filled during the server sync with app states whose products are not yet unlocked; decides
    /// whether redeem icons or the redeem message appear.
    /// </summary>
    private List<LocalStandaloneAppState> redeemableOrUpdatableApps = new List<LocalStandaloneAppState>();

	public List<ShopCategoryButtonListener> GetCategoryButtonListeners()
	{
		return shopCategoryButtonListeners;
	}

	private void Start()
	{
        packManager = GameManager.GetPackManager();

        Debug.LogError("The shop only works in world, fix your define flags!");

        shopHeaderController = scrollView.GetComponent<ShopHeaderController>();

        // true makes this first opening sync with the server before building anything.
        EnterStartView(true);
    }

	public void ButtonTapped(TelvelixButton button)
	{
		// Tapping the title returns to the landing page, unless the landing page is already
		// showing.
		if (button == shopTitleButton && viewStack.GetCurrentViewType() != ViewType.LandingPage)
		{
			EnterStartView();
		}
	}

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // GetStackCount counts only the history below the current view, so zero means the
            // landing page is the root.
            if (viewStack.GetStackCount() > 0)
            {
                if (backButton.isActiveAndEnabled)
                {
                    backButton.ButtonTapped(null);
                }
            }
            else
            {
                closeButton.ButtonTapped(null);
            }
        }
    }

	/// <summary>
	/// Wraps category buttons into rows. A running width adds each button's width plus spacing, and
	/// once it exceeds the usable row width a new row starts with the current button. Example:
	/// usable width 100, spacing 10, buttons 40 wide. After two buttons the sum is 100, which is
	/// not over the limit. The third makes 150, so it opens a new row and the sum resets to 50.
	/// </summary>
	private void LayoutCategoryButtons()
	{
		var shopCategoryManager = GameManager.GetShopCategoryManager();
		var shopCategories = shopCategoryManager.GetAllCategories();

		var currentCategoryCount = 0f;
		var categoryButtonRow = InstantiateBlockFromPrefab(categoryButtonRowPrefab).GetComponent<TelvelixHorizontalLayoutGroup>();
		// Usable width is the content width minus both paddings and one spacing.
		var categoryRowLength = contentView.rect.GetLocalSize().x - categoryButtonRow.paddingRight - categoryButtonRow.paddingLeft - categoryButtonRow.spacing;

		shopCategoryButtonListeners.Clear();

		for (var i=0; i < shopCategories.Count; i++)
		{
			var shopCategory = shopCategories[i];
			var categoryButton = Instantiate(categoryButtonPrefab);

			categoryButton.SetText(shopCategory.Name);
			categoryButton.SetMeshes(shopCategory.leftButtonSVGReference, shopCategory.centerButtonSVGReference, shopCategory.rightButtonSVGReference);

			var listener = new ShopCategoryButtonListener();
			listener.Setup(this, shopCategory);
			shopCategoryButtonListeners.Add(listener);

			categoryButton.Button.AddListener(listener);

			var buttonLocalWidth = categoryButton.Button.rect.GetLocalSize().x;
			currentCategoryCount += buttonLocalWidth + categoryButtonRow.spacing;

			if (currentCategoryCount > categoryRowLength)
			{
				currentCategoryCount = buttonLocalWidth + categoryButtonRow.spacing;
				categoryButtonRow = InstantiateBlockFromPrefab(categoryButtonRowPrefab).GetComponent<TelvelixHorizontalLayoutGroup>();
			}

			// Parenting happens after the wrap check so an overflowing button lands in the newly
			// created row.
			categoryButton.Button.SetParentView(categoryButtonRow.GetTelvelixView());
			var localPosition = categoryButton.transform.localPosition;
			// After reparenting, z is zeroed so the button sits at the row's depth.
			localPosition.z = 0f;
			categoryButton.transform.localPosition = localPosition;
		}
	}

    /// <summary>
    /// The message appears only when no app can be redeemed or updated, and at most three times,
    /// counted in PlayerPrefs by ShowRedeemMessage.
    /// </summary>
    private bool ShouldShowRedeemMessage()
    {
        var redeemMessageShownCount = PlayerPrefs.GetInt("shop_redeem_message_shown_count", 0);
        return redeemableOrUpdatableApps.Count == 0 && redeemMessageShownCount < 3;
    }

    #region Category View

    /// <summary>
    /// The current view is saved and cleared before the push, so its scroll position is stored for
    /// StepBack.
    /// </summary>
    private void EnterCategoryView(ShopCategory shopCategory)
	{
		ThrowAwayCurrentView();
		var viewStackData = new CategoryViewStackData{ shopCategory = shopCategory };
		viewStack.Push(viewStackData);
		ShowCategoryView(viewStackData);
	}

	/// <summary>
	/// Shared by EnterCategoryView and StepBack; a Purchased category shows owned playsets instead
	/// of the category's own packs.
	/// </summary>
	private void ShowCategoryView(CategoryViewStackData viewStackData)
	{
        var shopCategory = viewStackData.shopCategory;

        backButton.gameObject.SetActive(true);

		var categoryHeader = Instantiate(categoryHeaderPrefab);
		categoryHeader.View.SetParentView(contentView);
		categoryHeader.SetText(shopCategory.Name);
        categoryHeader.SetMeshes(shopCategory.leftHeaderSVGReference, shopCategory.rightHeaderSVGReference);

        var categoryType = shopCategory.CategoryType;

        switch(categoryType)
        {
            case ShopCategory.Type.Normal:
                var normalPacks = shopCategory.Packs;
                // A copy is passed because LayoutPacks removes entries from the list it receives.
                LayoutPacks(new List<Pack>(normalPacks), true);
                var normalPackCount = normalPacks.Count;
                // The count is taken before LayoutPacks filters anything; ThrowAwayCurrentView
                // hides this animation again when the view is left.
                if (normalPackCount == 0)
                {
                    comeBackSoonAnimation.SetActive(true);
                }
                scrollView.scrollDirection = TelvelixScrollView.ScrollDirection.Vertical;
                contentView.SetUIPosition(viewStack.GetCurrentScrollPosition());
                break;
            case ShopCategory.Type.Purchased:
                LayoutMyPlaysetPacks();
                break;
        }
	}

    /// <summary>
    /// For each district pack containing a purchased sub-pack, adds a header and then all its
    /// sub-packs in rows of six, with the overlay active on those already unlocked. Example: 8
    /// sub-packs give one row of 6 and one of 2.
    /// </summary>
    private void LayoutMyPlaysetPacks()
    {
        var districtPacks = packManager.GetPacksOfType(Pack.PackTypeEnum.District);

        for (var i = 0; i < districtPacks.Count; ++i)
        {
            var districtPack = districtPacks[i];
            if (packManager.PackContainsPurchasedSubPack(districtPack))
            {
                var header = Instantiate(categoryHeaderPrefab);
                header.View.SetParentView(contentView);
                header.SetText(districtPack.ProductName);
                header.SetMeshes(null, null);

                var itemsPerRow = 0;

                TelvelixView currentRowView = null;

                for (var j = 0; j < districtPack.SubPacks.Count; j++)
                {
                    var currentSubPack = districtPack.SubPacks[j];

                    // itemsPerRow counts the slots left in the current row, and reaching zero
                    // starts a new row.
                    if (itemsPerRow <= 0)
                    {
                        currentRowView = Instantiate(myPlaysetsRowPrefab);
                        currentRowView.SetParentView(contentView);
                        itemsPerRow = 6;
                    }

                    var playsetInstance = Instantiate(myPlaysetsPackPrefab);
                    playsetInstance.View.SetParentView(currentRowView);
                    CSTransform.SetLocalZ(playsetInstance.transform, -0.01f);
                    playsetInstance.SetupFor(currentSubPack, currentSubPack.DetailsSvgReference);
                    var unlocked = packManager.IsPackUnlocked(currentSubPack.ProductID);
                    playsetInstance.overlayMesh.SetActive(unlocked);

                    itemsPerRow--;
                }
            }
        }

        scrollView.scrollDirection = TelvelixScrollView.ScrollDirection.Vertical;
        contentView.SetUIPosition(viewStack.GetCurrentScrollPosition());
    }

    #endregion

    #region Generic Shop Code

    /// <summary>
    /// Filters the list in place. Null entries are dropped first, walking backwards so a removal
    /// doesn't shift unvisited items. Inactive or already unlocked packs are dropped next, and the
    /// rest go to packLayoutManager.
    /// </summary>
    private void LayoutPacks(List<Pack> packs, bool isCategoryView = false)
    {
        for (var i = packs.Count - 1; i > -1; i--)
        {
            if (packs[i].IsNull())
            {
                packs.RemoveAt(i);
                Debug.LogError("Packs list contained null elements! Check scriptable objects..");
            }
        }

        var unlockedPacks = packManager.GetUnlockedPacks();

        for (var i = 0; i < packs.Count; i++)
        {
            var currentPack = packs[i];
            if (!currentPack.IsActive || unlockedPacks.Contains(currentPack))
            {
                // i-- makes up for RemoveAt shifting the next item into slot i, so that item is
                // not skipped.
                packs.RemoveAt(i--);
            }
        }

        packLayoutManager.Layout(packs, contentView, isCategoryView);
    }

	#endregion

	#region Shop Start View

	/// <summary>
	/// Only the first opening waits for the server; later returns to the landing page rebuild from
	/// data already held.
	/// </summary>
	private void EnterStartView(bool fetchNewData = false)
	{
        backButton.gameObject.SetActive(false);

        // Fetch new data from server only if it's the first time opening the shop

        if (fetchNewData)
        {
            loadingAnimation.SetActive(true);

            Singleton<TelvelixServerAPI>.I.TrySyncProducts(success =>
            {
                // Unity's overloaded == reports a destroyed component as null, so this catches the
                // shop having closed before the callback ran.
                if (this == null)
                {
                    Debug.Log("Shop was left before request to life server came back, bailing out");
                    return;
                }

                if (success)
                {
                    redeemableOrUpdatableApps = Singleton<TelvelixServerAPI>.I.GetLocalStandaloneAppStates();

                    // Walking backwards lets entries be removed during the loop.
                    for (var i = redeemableOrUpdatableApps.Count - 1; i >= 0; --i)
                    {
                        var localStandAloneAppState = redeemableOrUpdatableApps[i];
                        if (packManager.IsPackUnlocked(localStandAloneAppState.ProductId))
                        {
                            redeemableOrUpdatableApps.Remove(localStandAloneAppState);
                        }
                    }

                    ContinueEnterStartView();
                }
                else
                {
                    // ContinueEnterStartView is not called on failure, so the loading animation
                    // stays on and no content is built.
                    Debug.Log("Failed to sync pack states with server, so user is not allowed in the shop.");
                }
            });
        }
        else
        {
            ContinueEnterStartView();
        }
    }

    void ContinueEnterStartView()
    {
        shopTitleButton.AddListener(this);
        loadingAnimation.SetActive(false);
        ThrowAwayCurrentView();
        // Clearing makes the landing page the root, so Update treats Escape as close.
        viewStack.Clear();

        var viewStackData = new LandingPageViewStackData();
        viewStack.Push(viewStackData);
        ShowStartView(viewStackData);
    }

    private void ShowRedeemMessage()
    {
        var redeemMessageView = InstantiateBlockFromPrefab(redeemMessagePrefab);
        var shopRedeemMessage = redeemMessageView.transform.GetComponent<ShopRedeemMessage>();
        shopRedeemMessage.ShowMessage("SHOP_REDEEM_MESSAGE_NO_LIFE_APPS");
        // Increments the counter read by ShouldShowRedeemMessage.
        PlayerPrefs.SetInt("shop_redeem_message_shown_count", PlayerPrefs.GetInt("shop_redeem_message_shown_count", 0) + 1);
    }

    /// <summary>
    /// Builds the landing page in this order: the redeem message or the redeemable app icons, then
    /// the category rows, then the packs. ThrowAwayCurrentView expects the redeem message to be the
    /// first child.
    /// </summary>
    private void ShowStartView(LandingPageViewStackData viewStackData)
	{
        backButton.gameObject.SetActive(false);
        if (ShouldShowRedeemMessage())
        {
            ShowRedeemMessage();
        }
        else if (redeemableOrUpdatableApps.Count > 0)
        {
            ShowRedeemableApps();
        }

        LayoutCategoryButtons();

		var packs = packManager.GetPacks();
		LayoutPacks(new List<Pack>(packs));

		scrollView.scrollDirection = TelvelixScrollView.ScrollDirection.Vertical;
        contentView.SetUIPosition(viewStack.GetCurrentScrollPosition());
    }

    /// <summary>
    /// Lays out app icons in rows of six. Only icons actually added count toward a row. Example: 8
    /// locked apps give 6 icons in the first row and 2 in the second.
    /// </summary>
    private void ShowRedeemableApps()
    {
        const int itemsPerRow = 6;
        int itemCounter = 0;
        var rowView = InstantiateBlockFromPrefab(redeemAppsRowPrefab);
        for (var i = 0; i < redeemableOrUpdatableApps.Count; ++i)
        {
            if (itemCounter == itemsPerRow)
            {
                rowView = InstantiateBlockFromPrefab(redeemAppsRowPrefab);
                itemCounter = 0;
            }

            var localStandaloneAppState = redeemableOrUpdatableApps[i];
            var packUnlocked = packManager.IsPackUnlocked(localStandaloneAppState.ProductId);
            if (!packUnlocked)
            {
                var lifeAppIconTelvelixView = Instantiate(lifeAppIconPrefab).GetComponent<TelvelixView>();
                lifeAppIconTelvelixView.SetParentView(rowView);
                CSTransform.SetLocalZ(lifeAppIconTelvelixView.transform, -0.1f);

                var redeemAppButtonListener = lifeAppIconTelvelixView.transform .GetComponent<RedeemAppButtonListener>();
                // The second argument tells the button whether the product needs an update rather
                // than a redeem.
                redeemAppButtonListener.Init(localStandaloneAppState.ProductId, 
                    localStandaloneAppState.State == LocalStandaloneAppStateEnum.NeedUpdate);
                itemCounter++;
            }
        }
    }

    #endregion

    #region Details View

    /// <summary>
    /// Public so other components can open the details page for a product; the page is pushed like
    /// any other view.
    /// </summary>
    public void EnterDetailsView(string productID)
	{
		ThrowAwayCurrentView();
		var viewStackData = new DetailsViewStackData{ productID = productID };
		viewStack.Push(viewStackData);
		ShowDetailsView(viewStackData);
	}

	private void ShowDetailsView(DetailsViewStackData viewStackData)
	{
        string productID = viewStackData.productID;

		backButton.gameObject.SetActive(true);

		var pack = packManager.GetPackForProductID(productID);
		var detailsView = InstantiateBlockFromPrefab(detailsViewPrefab);
        detailsView.GetComponent<DetailsView>().SetupFor(pack);

        // Details always open at the start and scroll horizontally, unlike the vertical list
        // views; the scroll position stored for details is not read here.
        contentView.SetUIPosition(Vector2.zero);
        scrollView.scrollDirection = TelvelixScrollView.ScrollDirection.Horizontal;
    }


    #endregion

    #region Generic View Code
    /// <summary>
    /// Returns early when no view exists yet, as on first opening. Otherwise it records the scroll
    /// position for category and landing page entries, then destroys every child of contentView.
    /// </summary>
    private void ThrowAwayCurrentView()
	{
		if (viewStack.IsEmpty())
		{
			return;
		}

		switch(viewStack.GetCurrentViewType())
		{
			case ViewType.Category:
				comeBackSoonAnimation.SetActive(false);
				var categoryViewStackData = viewStack.GetCurrentViewStackData<CategoryViewStackData>();
				categoryViewStackData.scrollPosition = contentView.GetUIPosition();
				break;
			case ViewType.LandingPage:
                // With the redeem message as first child, the saved y is reduced by the message's
                // world height plus the layout spacing. Example: y 500, height 120, spacing 20
                // stores 360.
                if (contentView.transform.childCount > 0 && contentView.transform.GetChild(0).GetComponent<ShopRedeemMessage>() != null)
                {
                    var viewPos = contentView.GetUIPosition();
                    var verticalLayoutGroup = contentView.GetComponent<TelvelixVerticalLayoutGroup>();
                    var spacing = verticalLayoutGroup.spacing;
                    var redeemMessageHeight =
                        contentView.transform.GetChild(0).GetComponent<TelvelixView>().rect.GetWorldHeight();
                    viewPos.y = viewPos.y - (redeemMessageHeight + spacing);
                    var landingPageViewStackData = viewStack.GetCurrentViewStackData<LandingPageViewStackData>();
                    landingPageViewStackData.scrollPosition = viewPos;
                }
                else
                {
                    var landingPageViewStackData = viewStack.GetCurrentViewStackData<LandingPageViewStackData>();
                    landingPageViewStackData.scrollPosition = contentView.GetUIPosition();
                }
                break;
            default:
				break;

		}
		
		int childCount = contentView.transform.childCount;
		for (var i=0; i < childCount; ++i)
		{
			// Destroy is deferred to the end of the frame, so the childCount read beforehand stays
			// valid and GetChild(i) still finds each child during the loop.
			Destroy(contentView.transform.GetChild(i).gameObject);
		}
	}

	#endregion

	#region Helpers

	/// <summary>
	/// Instantiates a prefab as a block under contentView and sets its local z to 0.
	/// </summary>
	private TelvelixView InstantiateBlockFromPrefab(GameObject prefab)
	{
		var view = Instantiate(prefab).GetComponent<TelvelixView>();
		view.SetParentView(contentView);
		CSTransform.SetLocalZ(view.transform, 0f);
		return view;
	}

	/// <summary>
	/// Stack.Pop throws when there is no history, so this only works while GetStackCount is above
	/// zero.
	/// </summary>
	public void StepBack()
	{
		ThrowAwayCurrentView();
		viewStack.Pop();

		switch(viewStack.GetCurrentViewType())
		{
			case ViewType.Category:
				var viewStackData = viewStack.GetCurrentViewStackData<CategoryViewStackData>();
				ShowCategoryView(viewStackData);
				break;
			case ViewType.LandingPage:
				var vdata = viewStack.GetCurrentViewStackData<LandingPageViewStackData>();
				ShowStartView(vdata);
				break;
			case ViewType.Details:
				var detailsViewstackData = viewStack.GetCurrentViewStackData<DetailsViewStackData>();
				ShowDetailsView(detailsViewstackData);
				break;
			default:
				break;
		}
	}

    #endregion

    #region StandaloneApps

    /// <summary>
    /// The popup is created once and reused afterwards; productID is only logged.
    /// </summary>
    public void ShowRedeemableAppNeedsUpdatePopup(string productID)
    {
        if (lifeAppNeedUpdatePopup == null)
        {
            lifeAppNeedUpdatePopup = Instantiate(lifeAppNeedUpdatePopupPrefab);
        }
        lifeAppNeedUpdatePopup.gameObject.SetActive(true);

        Debug.Log("ShowStandaloneAppNeedsUpdatePopup: productID" + productID);
    }

    /// <summary>
    /// Also created lazily on first use; the popup itself begins the redeem for the product.
    /// </summary>
    public void ShowRedeemPopup(string productID)
    {
        if (lifeAppRedeemPopup == null)
        {
            lifeAppRedeemPopup = Instantiate(lifeAppRedeemPopupPrefab);
        }
        lifeAppRedeemPopup.ShowAndBeginRedeemForProductID(productID);
        Debug.Log("ShowStandaloneAppRedemPopup");
    }

    #endregion

}
