using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using Prime31;

/// <summary>
/// The pattern sets on sale: lists them from the download server with their billing prices, buys
/// one through billing, and downloads and installs a bought set into the patterns folder.
/// StoreScene runs the coroutines and reads the status fields.
/// </summary>
public class Store : MonoBehaviour
{
	public enum ProductListStatus
	{
		PRODUCTLIST_NOT_STARTED,
		PRODUCTLIST_STARTED,
		PRODUCTLIST_COMPLETED,
		PRODUCTLIST_FAILED,
		PRODUCTLIST_ACKNOWLEDGED
	}

	public enum PurchaseStatus
	{
		NOT_PURCHASING,
		PURCHASING_STARTED,
		PURCHASING_PAID,
		PURCHASING_UNFULLFILLED,
		PURCHASING_COMPLETED,
		PURCHASING_FAILED
	}

	public enum RestoreStatus
	{
		RESTORE_NOT_STARTED,
		RESTORE_STARTED,
		RESTORE_COMPLETED
	}

	public enum ProductStatus
	{
		PurchasedInstalled,
		PurchasedUninstalled,
		Unpurchased,
		Unavailable
	}

	public ProductListStatus m_ProductListStatus;
	public PurchaseStatus m_PurchaseStatus;
	public RestoreStatus m_RestoreStatus;
	public float m_Progress;	// 0..1 of the list or of the set being downloaded
	public int m_PurchaseSet;	// product index being bought or installed

	public List<string> m_Products = new List<string>();	// set IDs, which are also the billing product IDs
	public List<ProductStatus> m_ProductStatus = new List<ProductStatus>();
	public List<string> m_ProductPrices = new List<string>();
	public List<Texture2D> m_ProductImagesLarge = new List<Texture2D>();
	public List<Texture2D> m_ProductImagesSmall = new List<Texture2D>();
	public List<List<string>> m_ProductDescriptions = new List<List<string>>();	// [language index][product]

	// The slice of SystemInfo.deviceUniqueIdentifier written as a bought set's Date, which
	// PatternInventory checks before it lists the set.
	public int DEVICE_IDENTIFIER_START = 4;
	public int DEVICE_IDENTIFIER_LENGTH = 8;

	List<PatternInventory.SetInfo> m_SetInfos = new List<PatternInventory.SetInfo>();
	bool m_bBillingAnswered;
	bool m_bPurchasePaid;

	public void OnEnable()
	{
		// StoreScene calls this as well as Unity, so a handler is never added twice.
		OnDisable();
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
	}

	public void OnDisable()
	{
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
	}

	public string GetSetTitle(int set)
	{
		Hashtable titles = m_SetInfos[set].Alltitle;
		string languageID = Game.Instance.m_LanguageController.GetLanguageID();
		return titles.ContainsKey(languageID) ? (string)titles[languageID] : (string)titles["EN"];
	}

	public DateTime GetSetReleaseDate(int set)
	{
		return m_SetInfos[set].releaseDate;
	}

	public bool GetSetContainsLeaderboard(int set)
	{
		return m_SetInfos[set].containsLeaderboardPattern;
	}

	public int GetSetAvgNumPieces(int set)
	{
		return m_SetInfos[set].averageNumPieces;
	}

	/// <summary>
	/// Reads every set's info and images from the server, then the prices and what this player
	/// owns from billing. STARTED is set before the first yield, as StoreScene starts this every
	/// frame while the list is NOT_STARTED.
	/// </summary>
	public IEnumerator GetProductList()
	{
		Game.Log("Store.GetProductList");
		m_ProductListStatus = ProductListStatus.PRODUCTLIST_STARTED;
		m_Progress = 0f;

		m_Products.Clear();
		m_SetInfos.Clear();
		m_ProductImagesLarge.Clear();
		m_ProductImagesSmall.Clear();
		m_ProductDescriptions.Clear();
		List<string> languageIDs = Game.Instance.m_LanguageController.m_LanguageIDs;
		foreach(string languageID in languageIDs)
		{
			m_ProductDescriptions.Add(new List<string>());
		}

		string[] sets = DownloadServer.GetSetList();
		if(sets == null)
		{
			m_ProductListStatus = ProductListStatus.PRODUCTLIST_FAILED;
			yield break;
		}

		foreach(string setID in sets)
		{
			PatternInventory.SetInfo setInfo = new PatternInventory.SetInfo();
			setInfo.setID = setID;
			setInfo.Alltitle = new Hashtable();
			string[] lines = Encoding.UTF8.GetString(DownloadServer.GetFile(setID, setID + ".inf")).Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
			for(int l = 0; l < lines.Length - 1; ++l)
			{
				string value = lines[l + 1];
				if(lines[l] == "Title")
					setInfo.Alltitle["EN"] = value;
				if(lines[l].StartsWith("Title_"))
					setInfo.Alltitle[lines[l].Substring(6)] = value;
				if(lines[l] == "ReleaseDate")
					setInfo.releaseDate = DateTime.Parse(value, CultureInfo.InvariantCulture);
				if(lines[l] == "AvgNumPieces")
					setInfo.averageNumPieces = Convert.ToInt32(value);
				if(lines[l] == "ContainsLeaderboardPattern")
					setInfo.containsLeaderboardPattern = Convert.ToBoolean(value);
			}
			m_SetInfos.Add(setInfo);
			m_Products.Add(setID);
			for(int language = 0; language < languageIDs.Count; ++language)
			{
				int key = Array.IndexOf(lines, "Description_" + languageIDs[language]);
				m_ProductDescriptions[language].Add(key >= 0 && key < lines.Length - 1 ? lines[key + 1] : string.Empty);
			}
			m_ProductImagesSmall.Add(LoadTexture(DownloadServer.GetFile(setID, setID + "_small.png")));
			m_ProductImagesLarge.Add(LoadTexture(DownloadServer.GetFile(setID, setID + "_large.png")));

			m_Progress = (float)m_Products.Count / sets.Length;
			yield return 0;
		}

		yield return StartCoroutine(QueryBilling());

		m_ProductListStatus = ProductListStatus.PRODUCTLIST_COMPLETED;
	}

	public IEnumerator DoPurchaseSet(int set)
	{
		Game.Log("Store.DoPurchaseSet " + m_Products[set]);
		m_PurchaseSet = set;
		m_Progress = 0f;
		m_PurchaseStatus = PurchaseStatus.PURCHASING_STARTED;

		m_bBillingAnswered = false;
		GoogleIAB.purchaseProduct(m_Products[set]);
		while(!m_bBillingAnswered)
		{
			yield return 0;
		}

		if(!m_bPurchasePaid)
		{
			m_PurchaseStatus = PurchaseStatus.PURCHASING_FAILED;
			yield break;
		}

		m_PurchaseStatus = PurchaseStatus.PURCHASING_PAID;
		m_ProductStatus[set] = ProductStatus.PurchasedUninstalled;
		Game.Instance.m_MetricsController.AddProductPurchaseMetric(m_Products[set]);

		yield return StartCoroutine(InstallSet(set));
	}

	/// <summary>
	/// Installs again a set this player owns, without charging.
	/// </summary>
	public IEnumerator DoFullfillProduct(int set)
	{
		Game.Log("Store.DoFullfillProduct " + m_Products[set]);
		m_PurchaseSet = set;
		m_PurchaseStatus = PurchaseStatus.PURCHASING_PAID;

		yield return StartCoroutine(InstallSet(set));
	}

	/// <summary>
	/// Asks billing what this player owns and installs each owned set that is not installed.
	/// </summary>
	public IEnumerator DoFullfillAll()
	{
		Game.Log("Store.DoFullfillAll");
		m_RestoreStatus = RestoreStatus.RESTORE_STARTED;

		yield return StartCoroutine(QueryBilling());

		for(int set = 0; set < m_Products.Count; ++set)
		{
			if(m_ProductStatus[set] == ProductStatus.PurchasedUninstalled)
			{
				m_PurchaseSet = set;
				m_PurchaseStatus = PurchaseStatus.PURCHASING_PAID;
				yield return StartCoroutine(InstallSet(set));
			}
		}

		m_RestoreStatus = RestoreStatus.RESTORE_COMPLETED;
	}

	IEnumerator QueryBilling()
	{
		m_bBillingAnswered = false;
		GoogleIAB.queryInventory(m_Products.ToArray());
		while(!m_bBillingAnswered)
		{
			yield return 0;
		}
	}

	/// <summary>
	/// Downloads the set's zip, unpacks it into patterns/SET/, stamps its .inf Date with this
	/// device's identifier slice, and has the inventory list it.
	/// </summary>
	IEnumerator InstallSet(int set)
	{
		string setID = m_Products[set];
		Game.Log("Store.InstallSet " + setID);
		m_PurchaseStatus = PurchaseStatus.PURCHASING_UNFULLFILLED;
		m_Progress = 0f;
		yield return 0;

		byte[] zip = DownloadServer.GetFile(setID, setID + ".zip");
		if(zip == null)
		{
			m_PurchaseStatus = PurchaseStatus.PURCHASING_FAILED;
			yield break;
		}
		m_Progress = 0.5f;
		yield return 0;

		string setDirectory = Application.persistentDataPath + "/patterns/" + setID + "/";
		new FastZip().ExtractZip(new MemoryStream(zip), setDirectory, FastZip.Overwrite.Always, null, null, null, false, true);
		// PatternInventory reads the last Date in the file.
		File.AppendAllText(setDirectory + setID + ".inf", "\nDate\n" + SystemInfo.deviceUniqueIdentifier.Substring(DEVICE_IDENTIFIER_START, DEVICE_IDENTIFIER_LENGTH) + "\n");

		Game.Instance.m_PatternInventory.ReLoadPatterns();
		m_ProductStatus[set] = ProductStatus.PurchasedInstalled;
		m_Progress = 1f;
		m_PurchaseStatus = PurchaseStatus.PURCHASING_COMPLETED;
	}

	Texture2D LoadTexture(byte[] bytes)
	{
		Texture2D texture = new Texture2D(2, 2);
		texture.LoadImage(bytes);
		return texture;
	}

	void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		m_ProductPrices.Clear();
		m_ProductStatus.Clear();
		foreach(string setID in m_Products)
		{
			GoogleSkuInfo sku = skus.Find(s => s.productId == setID);
			m_ProductPrices.Add(sku == null ? string.Empty : sku.price);
			if(Game.Instance.m_PatternInventory.HaveSet(setID))
				m_ProductStatus.Add(ProductStatus.PurchasedInstalled);
			else if(purchases.Exists(p => p.productId == setID))
				m_ProductStatus.Add(ProductStatus.PurchasedUninstalled);
			else if(sku != null)
				m_ProductStatus.Add(ProductStatus.Unpurchased);
			else
				m_ProductStatus.Add(ProductStatus.Unavailable);
		}
		m_bBillingAnswered = true;
	}

	void purchaseSucceededEvent(GooglePurchase purchase)
	{
		Game.Log("Store.purchaseSucceededEvent " + purchase.productId);
		m_bPurchasePaid = true;
		m_bBillingAnswered = true;
	}

	void purchaseFailedEvent(string error, int response)
	{
		Game.Log("Store.purchaseFailedEvent " + error + " response=" + response);
		m_bPurchasePaid = false;
		m_bBillingAnswered = true;
	}
}
