using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using Xunit;

// The store opened the ways a player opens it: the level brief's "no talisman" popup, a scare
// meter's skull in play, a talisman card's store button, the menu's Boo Bucks button.
public class StoreTests
{
	const string Store = "MiddleCenterAnchor/StoreOverlay/Container";
	const string FirstTile = Store + "/SingleStore/chunk_0_0/StoreTileMiddle(Clone)";
	const string Money = "UpperCenterAnchor/BooBucksButton/txtBooBucks";
	const string Brief = "MiddleCenterAnchor/LevelBriefingScreen";
	const string OpenBrief = "wait 8\ntap MiddleCenterAnchor/MainMenuScreen/MenuBar/btnStart\nwait 3\n";
	// Play without the picked talisman, then the popup's "get more": the store opens on the
	// talismans page with 2,500 Boo Bucks or more, on the bundles page with less.
	const string NoTalismanStore = "tap " + Brief + "/btnPlay\nwait 1\ntap " + Brief + "/NoTalismanPopup/btnGetMore\nwait 1\n";

	// A player on level 7 (with the scare meter) who owns five possession talismans and has the
	// given one picked and the given Boo Bucks.
	static HostSession PlayerOnLevel7(int selectedTalisman, int money)
	{
		return Levels.PlayerOnLevel7(new Dictionary<int, int> { { 0, 5 } }, selectedTalisman, money);
	}

	// 2,500 Boo Bucks and no lightning talisman: the brief's popup opens the talismans page, the
	// five-pack (10,000, the middle tile) warns of too few Boo Bucks and offers their page; back
	// through the popup, one talisman is bought for all 2,500, and the store closes on the brief.
	[Fact]
	public void TalismanIsBoughtWithBooBucksAndSavedAndShortMoneyOffersTheBooBucksPage()
	{
		HostSession session = PlayerOnLevel7(1, 2500);
		string output = session.Run(OpenBrief + NoTalismanStore +
			"show " + FirstTile + "/Talismans(Clone)/TalismanIcon\n" +
			"tapat 1024 568\nwait 0.5\nshow " + Store + "/OutOfBooBucks\n" +
			"tap " + Store + "/OutOfBooBucks/btnGetBooBucks\nwait 1\n" +
			"show " + FirstTile + "/PurchaseButton/txtCost\nshow " + Store + "/DisableAds/txtCost\n" +
			"tap " + Store + "/btnClose\nwait 1\n" + NoTalismanStore +
			"tap " + FirstTile + "/PurchaseButton\nwait 1\n" +
			"show MiddleCenterAnchor/StoreOverlay\nshow " + Brief + "/btnTalisman/txtQty\nshow " + Money + "\n", "--age", "under");
		string page = Levels.After(output, "show " + FirstTile + "/Talismans(Clone)/TalismanIcon");
		Assert.Contains("TalismanIcon/Icon sprite=LIGHTNING", page);
		Assert.Contains("TalismanIcon/txtQty text=\"0\"", page);
		Assert.Contains(Store + "/OutOfBooBucks/txtWarning text=\"NOT ENOUGH BOO BUCKS\"", output);
		Assert.Contains(FirstTile + "/PurchaseButton/txtCost text=\"$0.99\"", output);
		Assert.Contains(Store + "/DisableAds/txtCost text=\"$1.99\"", output);
		Assert.DoesNotContain(Store, Levels.After(output, "show MiddleCenterAnchor/StoreOverlay"));
		Assert.Contains(Brief + "/btnTalisman/txtQty text=\"1\"", output);
		Assert.Contains(Money + " text=\"0\"", output);

		string again = new HostSession(session.PrefsFile).Run(OpenBrief + "show " + Brief + "/btnTalisman\nshow " + Money + "\n", "--age", "under");
		Assert.Contains(Brief + "/btnTalisman/Icon sprite=LIGHTNING", again);
		Assert.Contains(Brief + "/btnTalisman/txtQty text=\"1\"", again);
		Assert.Contains(Money + " text=\"0\"", again);
	}

	// The menu's STORE screen: its talismans tab lists the talismans; a tapped item opens the popup,
	// whose BUY opens the store on that talisman, bought for Boo Bucks; on the Boo Bucks tab the
	// same way ends in billing, which refuses. The back key leaves the screen, and the Boo Bucks
	// button still opens the store on the menu.
	[Fact]
	public void MenuStoreScreenItemsAreBoughtThroughTheStore()
	{
		const string screen = "Store/MiddleCenterAnchor";
		const string popup = screen + "/SelectedItemPopup";
		string output = PlayerOnLevel7(0, 5000).Run("wait 8\ntap MiddleCenterAnchor/MainMenuScreen/btnStore\nwait 1\n" +
			"show " + screen + "/TALISMANSPage\ntapat 1325 768\nwait 0.5\nshow " + popup + "\n" +
			"tap " + popup + "/btnPurchase\nwait 1\ntapat 574 568\nwait 1\nshow " + Money + "\n" +
			"tap " + popup + "/btnClose\ntap " + screen + "/TabBar/Tab2\nwait 1\ntapat 875 768\nwait 0.5\n" +
			"tap " + popup + "/btnPurchase\nwait 1\nlisten PURCHASE_PROGRESS string\ntapat 574 568\nwait 0.5\n" +
			"tap " + Store + "/btnClose\nwait 1\nkey Escape\nwait 1\nshow Store\n" +
			"tap UpperCenterAnchor/BooBucksButton\nwait 1\nshow " + Store + "/BooBucks\n", "--age", "under");
		Assert.Contains("StoreItemSelectButton(Clone)/ItemName text=\"GIANT MONSTER\"", Levels.After(output, "show " + screen + "/TALISMANSPage"));
		Assert.Contains(popup + "/StoreItem/ItemName text=\"LIGHTNING\"", output);
		Assert.Contains("Flurry: bought_ingame item=store_talisman_1", output);
		Assert.Contains(Money + " text=\"2,500\"", output);
		Assert.Contains("heard PURCHASE_PROGRESS PURCHASE FAILED", output);
		Assert.Contains("error: show: no active object Store", output);
		Assert.Contains(Store + "/BooBucks/txtBooBucks text=\"2,500\"", Levels.After(output, "show " + Store + "/BooBucks"));
	}

	// In play, short of a tier's Boo Bucks, its skull opens the level's store on the Boo Bucks
	// page; billing refuses the unpaid purchase: the store says so, closes its message and stays
	// open with nothing granted.
	[Fact]
	public void BillingRefusesAnUnpaidPurchaseAndTheStoreSaysSo()
	{
		const string store = "Main Camera/UI/" + Store;
		const string tile = "Main Camera/UI/" + FirstTile;
		string output = PlayerOnLevel7(0, 0).Run(Levels.Play +
			"tap Main Camera/UI/MiddleRightAnchor/SpookMeter/TalismanRank1\nwait 1\n" +
			"listen PURCHASE_PROGRESS string\ntap " + tile + "/PurchaseButton\nwait 0.5\n" +
			"show " + store + "\n", "--age", "under");
		Assert.Contains("heard PURCHASE_PROGRESS PURCHASE FAILED. PLEASE CHECK YOUR GOOGLE PLAY STORE ACCOUNT", output);
		string after = output.Substring(output.LastIndexOf("> show"));
		Assert.DoesNotContain("PurchaseProgress", after);
		Assert.Contains(store + "/BooBucks/txtBooBucks text=\"0\"", after);
		Assert.Contains(tile + "/PurchaseButton/txtCost text=\"$0.99\"", after);
	}

	// Paid by the test: the large bundle, reached from the possession card's store button on the
	// talisman screen (the bundles page, with no Boo Bucks), and, back on the menu, the ad removal
	// on the Boo Bucks page its Boo Bucks button opens; both are granted and kept after a restart.
	[Fact]
	public void PaidBundleAndAdRemovalAreGrantedAndSaved()
	{
		const string card = "TalismanChooseScreen/MiddleCenterAnchor/TalismanTileContainer/chunk_0_0/POSSESSION_Talisman";
		const string chooseTalisman = "wait 8\ntap MiddleCenterAnchor/MainMenuScreen/btnPlay\nwait 1\n";
		HostSession session = new HostSession();
		MethodInfo markPaid = session.Type("Stubs", "GoogleIAB").GetMethod("MarkPaidForTest");
		markPaid.Invoke(null, new object[] { "bundle_large" });
		markPaid.Invoke(null, new object[] { "disable_ads" });
		string output = session.Run(chooseTalisman +
			"tap " + card + "/btnStore\nwait 1\n" +
			"tap " + Store + "/BundleStore/Arrows/btnNext\n" +
			"show " + Store + "/BundleStore/txtTitle\n" +
			"tap " + Store + "/BundleStore/btnBuy\nwait 0.5\n" +
			"show " + Money + "\n" +
			"tap " + Store + "/btnClose\nwait 1\ntap TalismanChooseScreen/MiddleCenterAnchor/btnBack\nwait 1\n" +
			"tap UpperCenterAnchor/BooBucksButton\nwait 1\n" +
			"tap " + Store + "/DisableAds\nwait 0.5\n", "--age", "under");
		Assert.Contains(Store + "/BundleStore/txtTitle text=\"POLTERGEIST BUNDLE\"", output);
		Assert.Contains(Money + " text=\"40,000\"", output);
		Assert.Contains("ADS ARE NOW DISBABLED", output);

		string again = new HostSession(session.PrefsFile).Run(chooseTalisman + "show " + card + "/txtQty\nshow " + Money + "\n", "--age", "under");
		Assert.Contains(card + "/txtQty text=\"20\"", again);
		Assert.Contains(Money + " text=\"40,000\"", again);
		Assert.DoesNotContain("offers button: shown", again);
	}
}
