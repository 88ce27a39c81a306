/*
 * Runs the store through StoreScene and Store, checking their status fields after frames have run.
 * host.Serve starts the served folder; until it is called, the product list request fails.
 * Purchases come back unpaid unless GoogleIAB.TestAnswerPaid(true) is set, and BuyASet takes a
 * whole paid purchase through to the installed set.
 */
using System;
using System.IO;
using Prime31;
using UnityEngine;
using Xunit;

/// <summary>
/// The store as StoreScene and Store run it, against a served folder each test makes from a free set
/// (SP3M is a product the billing stand-in sells for $0.99).
/// </summary>
public class StoreTests
{
	/// <summary>
	/// A property rather than a field, so each read goes through Game.Instance and follows the game
	/// of the current host.
	/// </summary>
	static Store Store { get { return Game.Instance.m_Store; } }

	[Fact]
	public void APaidPurchaseDownloadsInstallsAndListsTheSet()
	{
		using (GameHost host = new GameHost())
		{
			host.BuyASet();
			Assert.Equal(Store.ProductStatus.PurchasedInstalled, Store.m_ProductStatus[0]);
			Assert.Equal(Store.PurchaseStatus.NOT_PURCHASING, Store.m_PurchaseStatus);
			Assert.True(Game.Instance.m_PatternInventory.HaveSet("SP3M"));
			Assert.Equal(18, Game.Instance.m_PatternInventory.m_Patterns.Count);
			Assert.True(File.Exists(Path.Combine(host.DataPath, "patterns", "SP3M", "SP3M001.segt")));
			// The installed .inf must end with a Date line and this slice of the device
			// identifier.
			string slice = SystemInfo.deviceUniqueIdentifier.Substring(Store.DEVICE_IDENTIFIER_START, Store.DEVICE_IDENTIFIER_LENGTH);
			Assert.EndsWith("Date\n" + slice + "\n", File.ReadAllText(Path.Combine(host.DataPath, "patterns", "SP3M", "SP3M.inf")));
			Assert.Contains("flurry: logEvent Purchase_v4 Set=SP3M", host.Output.ToString());
			Assert.Empty(Engine.Errors);
		}
	}

	[Fact]
	public void WithoutTheServerTheListFailsAndRetryFetchesIt()
	{
		using (GameHost host = new GameHost())
		{
			StoreScene scene = host.OpenStore();
			// Serve has not been called yet, so fetching the list fails.
			Assert.Equal(Store.ProductListStatus.PRODUCTLIST_FAILED, Store.m_ProductListStatus);

			host.Serve();
			scene.OnRetry();
			Engine.Run(1);
			Assert.Equal(Store.ProductListStatus.PRODUCTLIST_ACKNOWLEDGED, Store.m_ProductListStatus);
			Assert.Equal(new[] { "SP3M" }, Store.m_Products);
			Assert.Equal("Test Set", Store.GetSetTitle(0));
			Assert.Equal(new DateTime(2026, 1, 2), Store.GetSetReleaseDate(0));
			Assert.True(Store.GetSetContainsLeaderboard(0));
			Assert.Equal(150, Store.GetSetAvgNumPieces(0));
			Assert.Equal("Six shapes.", Store.m_ProductDescriptions[0][0]);
			Assert.Equal("$0.99", Store.m_ProductPrices[0]);
			Assert.Equal(Store.ProductStatus.Unpurchased, Store.m_ProductStatus[0]);
			Assert.True(Store.m_ProductImagesLarge[0].width > 2);
		}
	}

	[Fact]
	public void AnUnpaidPurchaseFailsAndInstallsNothing()
	{
		using (GameHost host = new GameHost())
		{
			host.Serve();
			StoreScene scene = host.OpenStore();
			scene.SetListSelected(0);
			// The failure shows at once, before any frame runs; one second of frames then puts the
			// status back to NOT_PURCHASING.
			Assert.Equal(Store.PurchaseStatus.PURCHASING_FAILED, Store.m_PurchaseStatus);
			Engine.Run(1);
			Assert.Equal(Store.PurchaseStatus.NOT_PURCHASING, Store.m_PurchaseStatus);
			Assert.Equal(Store.ProductStatus.Unpurchased, Store.m_ProductStatus[0]);
			Assert.False(Directory.Exists(Path.Combine(host.DataPath, "patterns", "SP3M")));
			Assert.DoesNotContain("Purchase_v4", host.Output.ToString());
		}
	}

	[Fact]
	public void RestoreInstallsOnlyOwnedSetsThatAreNotInstalled()
	{
		using (GameHost host = new GameHost())
		{
			host.Serve();
			StoreScene scene = host.OpenStore();
			// With no owned set, restore ends back at RESTORE_NOT_STARTED and changes nothing.
			scene.OnRestoreAll();
			Engine.Run(1);
			Assert.Equal(Store.RestoreStatus.RESTORE_NOT_STARTED, Store.m_RestoreStatus);
			Assert.Equal(Store.ProductStatus.Unpurchased, Store.m_ProductStatus[0]);

			// Purchases are answered as paid from here on; the finally block turns this off again,
			// so later tests get unpaid answers even if a step throws.
			GoogleIAB.TestAnswerPaid(true);
			try
			{
				scene.SetListSelected(0);
				Engine.Run(1);
				// Deleting the installed folder and reloading leaves the set owned but not
				// installed, which the list fetched by OnRetry shows as PurchasedUninstalled.
				Directory.Delete(Path.Combine(host.DataPath, "patterns", "SP3M"), true);
				Game.Instance.m_PatternInventory.ReLoadPatterns();
				scene.OnRetry();
				Engine.Run(1);
				Assert.Equal(Store.ProductStatus.PurchasedUninstalled, Store.m_ProductStatus[0]);

				scene.OnRestoreAll();
				Engine.Run(1);
			}
			finally
			{
				GoogleIAB.TestAnswerPaid(false);
			}
			Assert.Equal(Store.RestoreStatus.RESTORE_NOT_STARTED, Store.m_RestoreStatus);
			Assert.Equal(Store.ProductStatus.PurchasedInstalled, Store.m_ProductStatus[0]);
			Assert.True(Game.Instance.m_PatternInventory.HaveSet("SP3M"));
			// The first list item's checkbox is shown for the set that is now installed.
			Assert.True(GameObject.Find("SetsContentPanel").transform.GetChild(0).GetComponent<StoreSetListItem>().setCheckboxImage.enabled);
		}
	}
}
