/*
 * Runs the store screen. Each frame, Update reads the status fields of the shared Store object and
 * shows or hides the waiting text, progress sliders, retry buttons and blocking overlay to match.
 * Completed product-list, purchase and restore states are acknowledged by resetting them.
 * CreateRows builds one pool of list rows per content panel. UpdateTable refills that pool for the
 * current page whenever m_bTableFilled is cleared, which the sort toggles, page buttons, row
 * clicks, restore-all and retry handlers do. Sorting uses SetIndex.CompareTo, which reads the sort
 * mode and product data through the static g_StoreScene, so that field must be set before
 * List.Sort runs.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class StoreScene : JalvirioScene
{
	/// <summary>
	/// Prefab for one list row. It must carry a StoreSetListItem component, because CreateRows and
	/// UpdateTable both fetch it with GetComponent.
	/// </summary>
	public GameObject m_StoreListPrefabButton;
	/// <summary>
	/// Each UI element is held as a list of every object with that name found in Start, and every
	/// match is updated the same way.
	/// </summary>
	List<GameObject> m_TitleTexts;
	List<GameObject> m_SortTexts;
	List<GameObject> m_DoneButtonTexts;
	List<GameObject> m_SetsContentPanels;
	List<GameObject> m_WaitingTexts;
	List<GameObject> m_RetryButtons;
	List<GameObject> m_RetryButtonTexts;
	List<GameObject> m_RestoreAllTexts;
	List<GameObject> m_AlphabeticToggles;
	List<GameObject> m_NewToggles;
	List<GameObject> m_DifficultyToggles;
	List<GameObject> m_NewTexts;
	List<GameObject> m_Scrollbars;
	List<GameObject> m_UIBlockImages;
	List<GameObject> m_PageNumberTexts;
	List<GameObject> m_LeftPageButtons;
	List<GameObject> m_RightPageButtons;
	List<GameObject> m_LoadingProgresses;
	/// <summary>
	/// A set counts as new when its release date is later than today minus this many days.
	/// </summary>
	const int NUMBER_DAYS_NEW = 60;
	/// <summary>
	/// Rows per page, and also the pool size per content panel. UpdateTable reads children 0 to 49
	/// by index, so CreateRows must have made exactly this many.
	/// </summary>
	const int NUMBER_SETS_PER_PAGE = 50;
	/// <summary>
	/// Page count, recomputed on each table fill. It stays 1 until the first fill succeeds.
	/// </summary>
	int m_MaxPage = 1;
	/// <summary>
	/// Zero-based page index. OnLeftPage and OnRightPage keep it within 0 to m_MaxPage - 1.
	/// </summary>
	int m_Page = 0;
	/// <summary>
	/// Active sort mode. Start switches on the matching toggle, and SetIndex.CompareTo reads it
	/// through g_StoreScene.
	/// </summary>
	eSetListSorting m_SetListSorting = eSetListSorting.NEW;
	/// <summary>
	/// Product indices in display order, rebuilt from scratch on every fill.
	/// </summary>
	List<SetIndex> m_SortOrder;
	bool m_bRowsCreated;
	/// <summary>
	/// Cleared to request a refill. UpdateTable returns without setting it while the store is busy,
	/// so the refill keeps being retried each frame until the list is acknowledged and no purchase
	/// or restore is running.
	/// </summary>
	bool m_bTableFilled;
	/// <summary>
	/// Static so that the parameterless-context CompareTo can reach this scene's sort mode and
	/// store while Sort runs.
	/// </summary>
	static StoreScene g_StoreScene;

	#region Life Cycle
	/// <summary>
	/// Finds the UI objects, switches on the toggle for the initial sort mode, writes the localized
	/// fixed labels, and hides the retry buttons, scrollbars and blocker. Clearing both flags at
	/// the end makes the first Update build the rows and attempt a fill.
	/// </summary>
	public override void Start()
	{
		Game.Log("StoreScene.Start");

		base.Start();

		m_TitleTexts = FindGameObjectsWithName("TitleText");
		m_SortTexts = FindGameObjectsWithName("SortText");
		m_DoneButtonTexts = FindGameObjectsWithName("DoneButtonText");
		m_SetsContentPanels = FindGameObjectsWithName("SetsContentPanel");
		m_WaitingTexts = FindGameObjectsWithName("WaitingText");
		m_RetryButtons = FindGameObjectsWithName("RetryButton");
		m_RetryButtonTexts = FindGameObjectsWithName("RetryButtonText");
		m_RestoreAllTexts = FindGameObjectsWithName("RestoreAllText");
		m_AlphabeticToggles = FindGameObjectsWithName("AlphabeticToggle");
		m_NewToggles = FindGameObjectsWithName("NewToggle");
		m_DifficultyToggles = FindGameObjectsWithName("DifficultyToggle");
		m_NewTexts = FindGameObjectsWithName("NewText");
		m_Scrollbars = FindGameObjectsWithName("Scrollbar");
		m_UIBlockImages = FindGameObjectsWithName("UIBlockImage");
		m_PageNumberTexts = FindGameObjectsWithName("PageNumberText");
		m_LeftPageButtons = FindGameObjectsWithName("LeftPageButton");
		m_RightPageButtons = FindGameObjectsWithName("RightPageButton");
		m_LoadingProgresses = FindGameObjectsWithName("LoadingProgress");

		switch(m_SetListSorting)
		{
		case eSetListSorting.ALPHABETIC:
			foreach(GameObject alphabeticTogle in m_AlphabeticToggles)
			{
				alphabeticTogle.GetComponent<Toggle>().isOn = true;
			}
			break;
		case eSetListSorting.NEW:
			foreach(GameObject newTogle in m_NewToggles)
			{
				newTogle.GetComponent<Toggle>().isOn = true;
			}
			break;
		case eSetListSorting.DIFFICULTY:
			foreach(GameObject difficultyTogle in m_DifficultyToggles)
			{
				difficultyTogle.GetComponent<Toggle>().isOn = true;
			}
			break;
		default:
			break;
		}

		foreach(GameObject titleText in m_TitleTexts)
		{
			titleText.GetComponent<Text>().text = m_LanguageController.GetString("STORE_TITLE");
		}
		
		foreach(GameObject sortText in m_SortTexts)
		{
			sortText.GetComponent<Text>().text = m_LanguageController.GetString("STORE_SORT");
		}
		
		foreach(GameObject doneButtonText in m_DoneButtonTexts)
		{
			doneButtonText.GetComponent<Text>().text = m_LanguageController.GetString("COMMON_DONE");
		}
		
		foreach(GameObject waitingText in m_WaitingTexts)
		{
			waitingText.GetComponent<Text>().text = m_LanguageController.GetString("STORE_WAITING");
			waitingText.GetComponent<Text>().color = Game.WHITE_COLOR;
		}
		
		foreach(GameObject loadingProgress in m_LoadingProgresses)
		{
			loadingProgress.GetComponent<Slider>().value = 0f;
		}
		
		foreach(GameObject retyBtnTxt in m_RetryButtonTexts)
		{
			retyBtnTxt.GetComponent<Text>().text = m_LanguageController.GetString("STORE_RETRY");
		}
		
		foreach(GameObject retryButton in m_RetryButtons)
		{
			retryButton.SetActive(false);
		}
		
		foreach(GameObject restoreAllText in m_RestoreAllTexts)
		{
			restoreAllText.GetComponent<Text>().text = m_LanguageController.GetString("STORE_RESTORE_ALL");
		}
		
		foreach(GameObject newText in m_NewTexts)
		{
			newText.GetComponent<Text>().text = m_LanguageController.GetString("STORE_NEW");
		}
		
		foreach(GameObject scrollbar in m_Scrollbars)
		{
			scrollbar.SetActive(false);
		}
		
		foreach(GameObject uiBlockImage in m_UIBlockImages)
		{
			uiBlockImage.SetActive(false);
			// In uGUI a later sibling draws over earlier ones, so moving the blocker last puts it
			// above the rest of its parent's children.
			uiBlockImage.GetComponent<RectTransform >().SetAsLastSibling();
		}

		m_bRowsCreated = false;
		m_bTableFilled = false;
	} // Start ()

	/// <summary>
	/// Order matters here. Completed states are acknowledged first, then UpdateUI refreshes the
	/// overlays, then rows and table are handled. Because the list status becomes ACKNOWLEDGED
	/// before UpdateTable's guard checks it, the table can fill in the same frame the list
	/// completes.
	/// </summary>
	public override void Update()
	{
		base.Update();	

		if(m_Store.m_ProductListStatus == Store.ProductListStatus.PRODUCTLIST_COMPLETED)
		{
			Game.Log("StoreScene.Update calling ProductList being Acknowledged");
			// The switch to ACKNOWLEDGED is the state UpdateTable waits for. It also keeps this
			// branch from running again on the next frame.
			m_Store.m_ProductListStatus = Store.ProductListStatus.PRODUCTLIST_ACKNOWLEDGED;
			UpdateUIProductListAcknowledged();
		}

		if(m_Store.m_PurchaseStatus == Store.PurchaseStatus.PURCHASING_COMPLETED)
		{
			Game.Log("StoreScene.Update calling PurchaseStatus being Acknowledged");
			// Returning to NOT_PURCHASING lets UpdateTable's guard pass, so the table cleared by
			// SetListSelected is refilled with the new product statuses.
			m_Store.m_PurchaseStatus = Store.PurchaseStatus.NOT_PURCHASING;
			UpdateUIPurchasingFinished();
		}

		if(m_Store.m_RestoreStatus == Store.RestoreStatus.RESTORE_COMPLETED)
		{
			Game.Log("StoreScene.Update calling PurchaseStatus being Acknowledged");
			// A finished restore uses the same finish handler as a purchase and returns the
			// restore status to RESTORE_NOT_STARTED, which UpdateTable also requires.
			m_Store.m_RestoreStatus = Store.RestoreStatus.RESTORE_NOT_STARTED;
			UpdateUIPurchasingFinished();
		}
		
		UpdateUI();

		// CreateRows sets m_bRowsCreated unconditionally, so the row pool is built only once per
		// Start.
		if(!m_bRowsCreated)
		{
			CreateRows();
		}

		if(!m_bTableFilled)
		{
			UpdateTable();
		}


	} // Update()
	
	/// <summary>
	/// Unity calls OnEnable before Start, so the store reference is available by the time Start and
	/// Update run. If large images, small images and descriptions are already cached, the list is
	/// marked COMPLETED and the next Update acknowledges it without fetching. Otherwise NOT_STARTED
	/// makes UpdateUI start GetProductList.
	/// </summary>
	void OnEnable()
	{
		Game.Log("StoreScene.OnEnable");

		if(m_Store == null)
		{
			m_Store = Game.Instance.m_Store;
		}
		m_Store.OnEnable();

		m_Store.m_PurchaseStatus = Store.PurchaseStatus.NOT_PURCHASING;

		if(m_Store.m_ProductImagesLarge.Count > 0 && m_Store.m_ProductImagesSmall.Count > 0 && m_Store.m_ProductDescriptions.Count > 0)
		{
			m_Store.m_ProductListStatus = Store.ProductListStatus.PRODUCTLIST_COMPLETED;
		}
		else
		{
			m_Store.m_ProductListStatus = Store.ProductListStatus.PRODUCTLIST_NOT_STARTED;
		}
	}
	
	/// <summary>
	/// Forwards the disable to the store, matching the OnEnable call.
	/// </summary>
	void OnDisable()
	{
		Game.Log("StoreScene.OnDisable");
		m_Store.OnDisable();
	}
	#endregion
	
	/// <summary>
	/// Removes any children of each content panel, then adds NUMBER_SETS_PER_PAGE inactive rows to
	/// it. The rows are reused for every page and every sort order.
	/// </summary>
	private void CreateRows()
	{
		Game.Log("StoreScene.CreateRows");

		for(int c = 0;c<m_SetsContentPanels.Count;++c)
		foreach (Transform child in m_SetsContentPanels[c].transform)
		{
			Destroy(child.gameObject);
		}
		
		for(int c = 0;c<m_SetsContentPanels.Count;++c)
		for (int i = 0; i < NUMBER_SETS_PER_PAGE; ++i) 
		{
			GameObject newObj = Instantiate(m_StoreListPrefabButton);
			StoreSetListItem newListItem = newObj.GetComponent<StoreSetListItem>();
			// SetParent keeps the world transform by default, which can change the row's scale;
			// the next line resets the local scale to 1.
			newListItem.transform.SetParent( m_SetsContentPanels[c].transform);
			newObj.GetComponent<RectTransform >().localScale = new Vector3(1.0f, 1.0f, 1.0f);
			// Rows start hidden. UpdateTable activates only those that have a product to show.
			newObj.SetActive(false);
		}

		m_bRowsCreated = true;
		Game.Log("StoreScene.CreateRows done");
	}
	private void UpdateTable()
	{
		// Fills only when there are products, the list has been acknowledged, and no purchase or
		// restore is in progress. Otherwise it returns with m_bTableFilled still false, so Update
		// tries again next frame.
		if(m_Store == null || m_Store.m_Products == null || m_Store.m_Products == null || m_Store.m_Products.Count <= 0 ||
		   m_Store.m_ProductListStatus != Store.ProductListStatus.PRODUCTLIST_ACKNOWLEDGED ||
		   m_Store.m_PurchaseStatus    != Store.PurchaseStatus.NOT_PURCHASING ||
		   m_Store.m_RestoreStatus     != Store.RestoreStatus.RESTORE_NOT_STARTED)
		{
			return;
		}
		
		// Integer ceiling of count / 50. For example, 120 products give 119 / 50 + 1 = 3 pages, 50
		// give 1 page, and 51 give 2.
		m_MaxPage = (m_Store.m_Products.Count - 1) / NUMBER_SETS_PER_PAGE + 1;

		m_SortOrder = new List<SetIndex>();
		for(int i = 0; i < m_Store.m_Products.Count; ++i)
		{
			SetIndex currentSetIndex = new SetIndex();
			currentSetIndex.index = i;
			m_SortOrder.Add(currentSetIndex);
		}
		// Must come before Sort, because SetIndex.CompareTo reads the sort mode and store through
		// this static field.
		g_StoreScene = this;
		m_SortOrder.Sort();

		DateTime today    = DateTime.Today;
		// If today is day D, the cutoff is D minus 60 days. A set released on a later date shows
		// the new badge and text.
		DateTime newCutOff= today.AddDays(-NUMBER_DAYS_NEW);
		int languageIndex = m_LanguageController.GetLanguageIndex();
		
		Debug.Log("Language Index " + languageIndex);

		foreach(GameObject setsContent in m_SetsContentPanels)
		{
			for (int uiRow = 0; uiRow < NUMBER_SETS_PER_PAGE; ++uiRow) 
			{
				GameObject obj = setsContent.transform.GetChild(uiRow).gameObject;
				// Maps a pool row to a position in the sorted list. For example, page 1, row 3
				// gives 3 + 1 × 50 = 53.
				int productRow  = uiRow + m_Page * NUMBER_SETS_PER_PAGE;
				
				// Rows past the end are hidden. With 120 products, the third page (m_Page 2) shows
				// products 100 to 119 and hides the last 30 rows.
				if (productRow >= m_SortOrder.Count) 
				{
					obj.SetActive(false);
					continue;
				}

				// Product index after sorting. It is declared inside the loop body, so each click
				// listener below captures its own value.
				int i           = m_SortOrder[productRow].index;
				StoreSetListItem newListItem = obj.GetComponent<StoreSetListItem>();
				
				obj.SetActive(true);
				
				newListItem.setNameText.text = m_Store.GetSetTitle(i);
				newListItem.setNewImage.enabled = DateTime.Compare(m_Store.GetSetReleaseDate(i), newCutOff) > 0;
				newListItem.setNewText.enabled = DateTime.Compare(m_Store.GetSetReleaseDate(i), newCutOff) > 0;
				newListItem.setLeaderboardImage.enabled = m_Store.GetSetContainsLeaderboard(i);
				// The difficulty sprite is loaded from Resources under "Shared/", using the name
				// ChoosePatternScene returns for the set's average piece count.
				newListItem.setDifficultyImage.sprite =  Resources.Load<Sprite>("Shared/" + ChoosePatternScene.GetDifficultyName(m_Store.GetSetAvgNumPieces(i)));
				newListItem.setNumberPiecesText.text = m_Store.GetSetAvgNumPieces(i).ToString() + " " + m_LanguageController.GetString("STORE_PIECES");
				// Frees the sprite an earlier refill made on a product image; the prefab's own is left.
				if (newListItem.setThumbnailImage.sprite != null && m_Store.m_ProductImagesLarge.Contains(newListItem.setThumbnailImage.sprite.texture))
					Destroy(newListItem.setThumbnailImage.sprite);
				// Builds a sprite covering the whole large product image, with its pivot at the
				// bottom-left corner.
				newListItem.setThumbnailImage.sprite = Sprite.Create(m_Store.m_ProductImagesLarge[i], new Rect(0, 0, m_Store.m_ProductImagesLarge[i].width, m_Store.m_ProductImagesLarge[i].height), new Vector2(0, 0));
				// The checkbox is shown only for sets that are purchased and installed.
				newListItem.setCheckboxImage.enabled = (m_Store.m_ProductStatus[i] == Store.ProductStatus.PurchasedInstalled);
				newListItem.setPriceText.text = m_Store.m_ProductPrices[i];
				newListItem.setNewText.text = m_LanguageController.GetString("STORE_NEW");
				newListItem.setButton.enabled = true;
				
				// Chooses the button sprite and label from the product status. Unavailable also
				// disables the button. A status outside these four keeps whatever sprite and label
				// the row had before.
				switch (m_Store.m_ProductStatus[i]) 
				{
				case Store.ProductStatus.PurchasedInstalled: 
						newListItem.setButton.image.sprite = Resources.Load<Sprite>("Shared/Button2BlueUp");
						newListItem.setButtonText.text = m_LanguageController.GetString("STORE_RESTORE");
						break;
				case Store.ProductStatus.PurchasedUninstalled: 
						newListItem.setButton.image.sprite = Resources.Load<Sprite>("Shared/Button2BlueUp");
						newListItem.setButtonText.text = m_LanguageController.GetString("STORE_INSTALL");
						break;
				case Store.ProductStatus.Unpurchased: 
						newListItem.setButton.image.sprite = Resources.Load<Sprite>("Shared/Button2GreenUp");
						newListItem.setButtonText.text = m_LanguageController.GetString("STORE_PURCHASE");
						break;
				case Store.ProductStatus.Unavailable: 
						newListItem.setButton.image.sprite = Resources.Load<Sprite>("Shared/Button2BlueUp");
						newListItem.setButtonText.text = m_LanguageController.GetString("STORE_UNAVAILABLE");
						newListItem.setButton.enabled = false;
						break;
				default: break;
				}
				// Rows are reused on every refill, so old listeners are removed first. Without
				// this, one click would fire for every product the row has ever shown.
				newListItem.setButton.onClick.RemoveAllListeners();
				newListItem.setButton.onClick.AddListener(() => SetListSelected(i));

				// Falls back to the description in language index 0 when the current language's
				// entry is null or empty.
				if (String.IsNullOrEmpty(m_Store.m_ProductDescriptions[languageIndex][i])) 
				{
					newListItem.setText.text = m_Store.m_ProductDescriptions[0][i];
				}
				else 
				{
					newListItem.setText.text = m_Store.m_ProductDescriptions[languageIndex][i];
				}
			}
		}

		// Scrollbars are hidden in Start and are shown only once a fill has completed.
		foreach(GameObject scrollbar in m_Scrollbars)
		{
			scrollbar.SetActive(true);
		}

		m_bTableFilled = true;
	}
	
	/*=======================================================*/
	/* Public Methods                                        */
	/*=======================================================*/
	public void SetListSelected(int val) 
	{
		// Purchased sets, installed or not, start the fulfil coroutine, and the button is labelled
		// restore or install. Unpurchased sets start a purchase. Any other status does nothing.
		// Clearing m_bTableFilled makes the table refill once the store returns to idle.
		Game.Log("StoreScene.SetListSelected..val=" + val + "Product Status=" + (int)m_Store.m_ProductStatus[val]);

		if (m_Store.m_ProductStatus[val] == Store.ProductStatus.PurchasedUninstalled || m_Store.m_ProductStatus[val] == Store.ProductStatus.PurchasedInstalled) 
		{
			m_bTableFilled = false;

			Game.Log("StoreScene.SetListSelected..val=" + val + "Starting Store.FullfillProduct");

			StartCoroutine(m_Store.DoFullfillProduct(val));
		}
		else if (m_Store.m_ProductStatus[val] == Store.ProductStatus.Unpurchased) 
		{
			m_bTableFilled = false;

			Game.Log("StoreScene.SetListSelected..val=" + val + "Starting Store.PurchaseSet");

			StartCoroutine(m_Store.DoPurchaseSet(val));
		}		
	}

	public void OnRestoreAll()
	{
		Game.Log("StoreScene.OnRestoreAll");
		// The table refills after the restore status returns to RESTORE_NOT_STARTED.
		m_bTableFilled = false;
		StartCoroutine(m_Store.DoFullfillAll());
	}
	public void OnToggleAlphabetic()
	{
		// Changing the mode and clearing the flag re-sorts the table on the next fill. The current
		// page index is kept.
		m_SetListSorting = eSetListSorting.ALPHABETIC;
		m_AudioController.PlayAudio(AudioController.eAudioClips.ControlSelect);
		m_bTableFilled = false;
	}
	public void OnToggleNew()
	{
		m_SetListSorting = eSetListSorting.NEW;
		m_AudioController.PlayAudio(AudioController.eAudioClips.ControlSelect);
		m_bTableFilled = false;
	}
	public void OnToggleDifficulty()
	{
		m_SetListSorting = eSetListSorting.DIFFICULTY;
		m_AudioController.PlayAudio(AudioController.eAudioClips.ControlSelect);
		m_bTableFilled = false;
	}
	public void OnDone()
	{
		// Returns to whichever scene the game records as previous.
		Game.Log("StoreScene:OnDone");
		m_AudioController.PlayAudio(AudioController.eAudioClips.ControlSelect);
		m_Game.LoadJalvirioPreviousScene();
	}

	public void OnRetry()
	{
		// Setting the list status back to NOT_STARTED makes UpdateUI start GetProductList again on
		// the next frame.
		Game.Log("StoreScene:OnRetry");
		m_bTableFilled = false;
		m_Store.m_ProductListStatus = Store.ProductListStatus.PRODUCTLIST_NOT_STARTED;
		m_Store.m_RestoreStatus = Store.RestoreStatus.RESTORE_NOT_STARTED;
	}

	public void OnLeftPage()
	{
		// Stays at 0 on the first page. Each scrollbar is then reset to 1 so the new page starts
		// scrolled to that end.
		m_Page = m_Page == 0 ?
			0 :
				m_Page - 1;
		m_AudioController.PlayAudio(AudioController.eAudioClips.ControlSelect);
		m_bTableFilled = false;
		foreach(GameObject scrollbar in m_Scrollbars)
		{
			scrollbar.GetComponent<Scrollbar>().value = 1f;
		}
	}

	public void OnRightPage()
	{
		// Stays on the last page. With m_MaxPage 1 the page remains 0.
		m_Page = m_Page == m_MaxPage - 1 ?
			m_MaxPage - 1 :
				m_Page + 1;
		m_AudioController.PlayAudio(AudioController.eAudioClips.ControlSelect);
		m_bTableFilled = false;
		foreach(GameObject scrollbar in m_Scrollbars)
		{
			scrollbar.GetComponent<Scrollbar>().value = 1f;
		}
	}

	/// <summary>
	/// Hides the waiting text, retry buttons, blocker and progress sliders once the product list
	/// has been taken in.
	/// </summary>
	void UpdateUIProductListAcknowledged()
	{
		foreach(GameObject waitingText in m_WaitingTexts)
		{
			waitingText.SetActive(false);		
		}
		
		foreach(GameObject retryButton in m_RetryButtons)
		{
			retryButton.SetActive(false);
		}
		
		foreach(GameObject uiBlockImage in m_UIBlockImages)
		{
			uiBlockImage.SetActive(false);
		}
		
		foreach(GameObject loadingProgress in m_LoadingProgresses)
		{
			loadingProgress.SetActive(false);
		}
	}
	
	/// <summary>
	/// Hides the same set of overlays when a purchase or restore ends, and again 3 seconds after a
	/// failed purchase.
	/// </summary>
	void UpdateUIPurchasingFinished()
	{
		foreach(GameObject waitingText in m_WaitingTexts)
		{
			waitingText.SetActive(false);
		}
		
		foreach(GameObject retryButton in m_RetryButtons)
		{
			retryButton.SetActive(false);
		}
		
		foreach(GameObject uiBlockImage in m_UIBlockImages)
		{
			uiBlockImage.SetActive(false);
		}
		
		foreach(GameObject loadingProgress in m_LoadingProgresses)
		{
			loadingProgress.SetActive(false);
		}
	}

	/// <summary>
	/// Runs every frame. The list-status switch runs first and the purchase-status switch second,
	/// so during a purchase its darker blocker, slider and text are the last word on those objects.
	/// </summary>
	void UpdateUI()
	{
		switch(m_Store.m_ProductListStatus)
		{
		case Store.ProductListStatus.PRODUCTLIST_NOT_STARTED: 
			// A fetch coroutine is started on every frame in which the status is still
			// NOT_STARTED.
			StartCoroutine(m_Store.GetProductList());
			foreach(GameObject waitingText in m_WaitingTexts)
			{
				// Blinks the text: with m_FrameNum % 4 equal to 0 or 1 it is shown, and with 2 or
				// 3 it is hidden.
				waitingText.SetActive((m_FrameNum % 4) < 2);
				waitingText.GetComponent<Text>().text = m_LanguageController.GetString("STORE_WAITING");
				waitingText.GetComponent<Text>().color = Game.WHITE_COLOR;
			}
			
			foreach(GameObject retryButton in m_RetryButtons)
			{
				retryButton.SetActive(false);
			}
			
			foreach(GameObject uiBlockImage in m_UIBlockImages)
			{
				uiBlockImage.SetActive(true);
				// Alpha 0 makes the blocker cover the list without darkening it.
				uiBlockImage.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 0f);
				uiBlockImage.GetComponent<RectTransform >().SetAsLastSibling();
			}
			
			foreach(GameObject loadingProgress in m_LoadingProgresses)
			{
				loadingProgress.SetActive(true);
				loadingProgress.GetComponent<Slider>().value = 0f;
			}

			foreach(GameObject pageNumberText in m_PageNumberTexts)
			{
				pageNumberText.GetComponent<Text>().text = string.Empty;
			}
			break;

		case Store.ProductListStatus.PRODUCTLIST_STARTED: 
			foreach(GameObject waitingText in m_WaitingTexts)
			{
				waitingText.SetActive((m_FrameNum % 4) < 2);
				waitingText.GetComponent<Text>().text = m_LanguageController.GetString("STORE_WAITING");
				waitingText.GetComponent<Text>().color = Game.WHITE_COLOR;
			}
			
			foreach(GameObject retryButton in m_RetryButtons)
			{
				retryButton.SetActive(false);
			}
			
			foreach(GameObject uiBlockImage in m_UIBlockImages)
			{
				uiBlockImage.SetActive(true);
				uiBlockImage.GetComponent<RectTransform >().SetAsLastSibling();
			}
			
			foreach(GameObject loadingProgress in m_LoadingProgresses)
			{
				loadingProgress.SetActive(true);
				loadingProgress.GetComponent<Slider>().value = m_Store.m_Progress;
			}
			break;

		case Store.ProductListStatus.PRODUCTLIST_COMPLETED: 
			foreach(GameObject waitingText in m_WaitingTexts)
			{
				waitingText.SetActive((m_FrameNum % 4) < 2);
				waitingText.GetComponent<Text>().text = m_LanguageController.GetString("STORE_WAITING");
				waitingText.GetComponent<Text>().color = Game.WHITE_COLOR;
			}
			
			foreach(GameObject retryButton in m_RetryButtons)
			{
				retryButton.SetActive(false);
			}
			
			foreach(GameObject uiBlockImage in m_UIBlockImages)
			{
				uiBlockImage.SetActive(true);
				uiBlockImage.GetComponent<RectTransform >().SetAsLastSibling();
			}
			
			foreach(GameObject loadingProgress in m_LoadingProgresses)
			{
				loadingProgress.SetActive(false);
			}
			break;

		// Shows the error in red and the retry button, and hides the blocker so the retry button
		// can be reached.
		case Store.ProductListStatus.PRODUCTLIST_FAILED: 
			foreach(GameObject waitingText in m_WaitingTexts)
			{
				waitingText.SetActive(true);		
				waitingText.GetComponent<Text>().text = m_LanguageController.GetString("STORE_FAILED");
				waitingText.GetComponent<Text>().color = Game.RED_COLOR;
			}
			
			foreach(GameObject retryButton in m_RetryButtons)
			{
				retryButton.SetActive(true);
			}
			
			foreach(GameObject uiBlockImage in m_UIBlockImages)
			{
				uiBlockImage.SetActive(false);
			}
			break;

		// Nothing to do: the overlays were hidden once by UpdateUIProductListAcknowledged.
		case Store.ProductListStatus.PRODUCTLIST_ACKNOWLEDGED: 
			break;
		default: break;
		}
		
		switch(m_Store.m_PurchaseStatus)
		{
		case Store.PurchaseStatus.NOT_PURCHASING: 
			break;
		case Store.PurchaseStatus.PURCHASING_STARTED: 
			
			foreach(GameObject retryButton in m_RetryButtons)
			{
				retryButton.SetActive(false);
			}
			
			foreach(GameObject uiBlockImage in m_UIBlockImages)
			{
				uiBlockImage.SetActive(true);
				uiBlockImage.GetComponent<RectTransform >().SetAsLastSibling();
				// Dims everything below the blocker to 80% black while the purchase runs.
				uiBlockImage.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0.8f);
			}
			
			foreach(GameObject loadingProgress in m_LoadingProgresses)
			{
				loadingProgress.SetActive(true);
				loadingProgress.GetComponent<Slider>().value = 0f;
				loadingProgress.GetComponent<RectTransform >().SetAsLastSibling();
			}
			
			foreach(GameObject waitingText in m_WaitingTexts)
			{
				waitingText.SetActive((m_FrameNum % 4) < 2);
				waitingText.GetComponent<Text>().text = m_LanguageController.GetString("STORE_PURCHASING") + " " + m_Store.GetSetTitle(m_Store.m_PurchaseSet);
				waitingText.GetComponent<Text>().color = Game.WHITE_COLOR;
				waitingText.GetComponent<RectTransform >().SetAsLastSibling();
			}
			break;

		// These three states share the download view, with the slider following the store's
		// progress and the set title on a second line.
		case Store.PurchaseStatus.PURCHASING_PAID:
		case Store.PurchaseStatus.PURCHASING_UNFULLFILLED:
		case Store.PurchaseStatus.PURCHASING_COMPLETED:
			
			foreach(GameObject retryButton in m_RetryButtons)
			{
				retryButton.SetActive(false);
			}
			
			foreach(GameObject uiBlockImage in m_UIBlockImages)
			{
				uiBlockImage.SetActive(true);
				uiBlockImage.GetComponent<RectTransform >().SetAsLastSibling();
				uiBlockImage.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0.8f);
			}
			
			foreach(GameObject loadingProgress in m_LoadingProgresses)
			{
				loadingProgress.SetActive(true);
				loadingProgress.GetComponent<Slider>().value = m_Store.m_Progress;
				loadingProgress.GetComponent<RectTransform >().SetAsLastSibling();
			}
			
			foreach(GameObject waitingText in m_WaitingTexts)
			{
				waitingText.SetActive((m_FrameNum % 4) < 2);
				waitingText.GetComponent<Text>().text = m_LanguageController.GetString("STORE_DOWNLOADINGSET") + "\n(" + m_Store.GetSetTitle(m_Store.m_PurchaseSet) + ")";
				waitingText.GetComponent<Text>().color = Game.WHITE_COLOR;
				waitingText.GetComponent<RectTransform >().SetAsLastSibling();
			}
			break;

		// CloseWaitingText sets the status to NOT_PURCHASING at once, so this case runs for a
		// single frame. The red message stays until the coroutine hides it 3 seconds later.
		case Store.PurchaseStatus.PURCHASING_FAILED:
			
			StartCoroutine(CloseWaitingText());
			foreach(GameObject waitingText in m_WaitingTexts)
			{
				waitingText.SetActive(true);		
				waitingText.GetComponent<Text>().text = m_LanguageController.GetString("STORE_PURCHASINGFAILED");
				waitingText.GetComponent<Text>().color = Game.RED_COLOR;
			}
			
			foreach(GameObject retryButton in m_RetryButtons)
			{
				retryButton.SetActive(false);
			}
			
			foreach(GameObject uiBlockImage in m_UIBlockImages)
			{
				uiBlockImage.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 0f);
				uiBlockImage.SetActive(false);
			}
			
			foreach(GameObject loadingProgress in m_LoadingProgresses)
			{
				loadingProgress.SetActive(false);
			}
			break;
		default: break;
		}

		foreach(GameObject pageNumberText in m_PageNumberTexts)
		{
			// For example, m_Page 0 and m_MaxPage 3 show "1", the localized STORE_OF word, then
			// "3".
			pageNumberText.GetComponent<Text>().text = (m_Page + 1).ToString() + " " + m_LanguageController.GetString("STORE_OF") + " " + m_MaxPage.ToString();
		}
		
		foreach(GameObject leftPageButton in m_LeftPageButtons)
		{
			// The page buttons are disabled at either end of the page range.
			leftPageButton.GetComponent<Button>().interactable = m_Page  > 0     ? true : false;
		}
		foreach(GameObject rightPageButton in m_RightPageButtons)
		{
			rightPageButton.GetComponent<Button>().interactable = m_Page  < m_MaxPage - 1 ? true : false;
		}
	} // UpdateUI
	
	/// <summary>
	/// Resets the purchase status at once, so the failure case in UpdateUI runs only once, then
	/// hides the overlays after 3 seconds.
	/// </summary>
	public IEnumerator CloseWaitingText()
	{
		m_Store.m_PurchaseStatus = Store.PurchaseStatus.NOT_PURCHASING;
		yield return new WaitForSeconds(3f);
		UpdateUIPurchasingFinished();
	}
	
	private enum eSetListSorting
	{
		ALPHABETIC,
		NEW,
		DIFFICULTY
	}

	/// <summary>
	/// Wraps a product index so that List.Sort can order products by the scene's active sort mode,
	/// which it reads through g_StoreScene.
	/// </summary>
	public class SetIndex : IComparable 	
	{
        public int index;

		public int CompareTo(object obj)
		{
			if(null == obj)
			{
				// A null argument makes this instance compare greater.
				return 1;
			}
			SetIndex newSetIndex = obj as SetIndex;
			switch(g_StoreScene.m_SetListSorting)
			{
			case eSetListSorting.ALPHABETIC: 
				// Ascending order by set title.
				return String.Compare(g_StoreScene.m_Store.GetSetTitle(index), g_StoreScene.m_Store.GetSetTitle(newSetIndex.index));
			case eSetListSorting.NEW: 
				// The date comparison is negated, so newer release dates come first.
				return -DateTime.Compare(g_StoreScene.m_Store.GetSetReleaseDate(index), g_StoreScene.m_Store.GetSetReleaseDate(newSetIndex.index));
			case eSetListSorting.DIFFICULTY: 
				// Sets with fewer average pieces sort first; equal counts compare as 0.
				if(g_StoreScene.m_Store.GetSetAvgNumPieces(index) > g_StoreScene.m_Store.GetSetAvgNumPieces(newSetIndex.index))
				{
					return 1;
				}
				if(g_StoreScene.m_Store.GetSetAvgNumPieces(index) < g_StoreScene.m_Store.GetSetAvgNumPieces(newSetIndex.index))
				{
					return -1;
				}
				return 0;
			default: return 1;
			}
		}
	}
} // StoreScene
