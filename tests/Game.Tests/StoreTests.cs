using System.Reflection;
using Xunit;

public class StoreTests
{
	const string Store = "MiddleCenterAnchor/Store/Container";
	const string FirstTile = Store + "/SingleStore/chunk_0_0/StoreTileMiddle(Clone)";
	const string Qty = FirstTile + "/Talismans(Clone)/TalismanIcon/txtQty";
	const string Money = "UpperCenterAnchor/BooBucksButton/txtBooBucks";

	[Fact]
	public void TalismanIsBoughtWithBooBucksAndSavedAndShortMoneyOffersTheBooBucksPage()
	{
		HostSession session = new HostSession();
		string output = session.Run(
			"wait 8\n" +
			"store TALISMAN bucks POSESSION\nwait 1\n" +
			"tap " + FirstTile + "/PurchaseButton\n" +
			"show " + Store + "/OutOfBooBucks\nshow " + Qty + "\n" +
			"tap " + Store + "/OutOfBooBucks/btnGetBooBucks\nwait 1\n" +
			"show " + FirstTile + "/PurchaseButton/txtCost\nshow " + Store + "/DisableAds/txtCost\n" +
			"tap " + Store + "/btnClose\nwait 1\n" +
			"console BigSpender\n" +
			"store TALISMAN bucks POSESSION\nwait 1\n" +
			"tap " + FirstTile + "/PurchaseButton\nwait 1\n" +
			"show MiddleCenterAnchor/Store\nshow " + Money + "\n", "--age", "under");
		Assert.Contains(Store + "/OutOfBooBucks/txtWarning text=\"NOT ENOUGH BOO BUCKS\"", output);
		Assert.Contains(Qty + " text=\"5\"", output);
		Assert.Contains(FirstTile + "/PurchaseButton/txtCost text=\"$0.99\"", output);
		Assert.Contains(Store + "/DisableAds/txtCost text=\"$1.99\"", output);
		Assert.DoesNotContain(Store + "/SingleStore", output.Substring(output.IndexOf("> show MiddleCenterAnchor/Store\n")));
		Assert.Contains(Money + " text=\"997,500\"", output);

		string again = new HostSession(session.PrefsFile).Run(
			"wait 8\nstore TALISMAN bucks POSESSION\nwait 1\nshow " + Qty + "\nshow " + Money + "\n", "--age", "under");
		Assert.Contains(Qty + " text=\"6\"", again);
		Assert.Contains(Money + " text=\"997,500\"", again);
	}

	[Fact]
	public void BillingRefusesAnUnpaidPurchaseAndTheStoreSaysSo()
	{
		string output = new HostSession().Run(
			"wait 8\n" +
			"tap UpperCenterAnchor/BooBucksButton\nwait 1\n" +
			"tap " + FirstTile + "/PurchaseButton\nwait 0.2\n" +
			"show " + Store + "/PurchaseProgress\n" +
			"tap " + Store + "/PurchaseProgress/btnOk\n" +
			"show " + Store + "\n", "--age", "under");
		Assert.Contains(Store + "/PurchaseProgress/txtProgress text=\"PURCHASE FAILED. PLEASE CHECK YOUR GOOGLE PLAY STORE ACCOUNT\"", output);
		string after = output.Substring(output.LastIndexOf("> show"));
		Assert.DoesNotContain("PurchaseProgress", after);
		Assert.Contains(Store + "/BooBucks/txtBooBucks text=\"0\"", after);
		Assert.Contains(FirstTile + "/PurchaseButton", after);
	}

	[Fact]
	public void PaidBundleAndAdRemovalAreGrantedAndSaved()
	{
		HostSession session = new HostSession();
		MethodInfo markPaid = session.Type("Stubs", "GoogleIAB").GetMethod("MarkPaidForTest");
		markPaid.Invoke(null, new object[] { "bundle_large" });
		markPaid.Invoke(null, new object[] { "disable_ads" });
		string output = session.Run(
			"wait 8\n" +
			"store BUNDLE real POSESSION\nwait 1\n" +
			"tap " + Store + "/BundleStore/Arrows/btnNext\n" +
			"show " + Store + "/BundleStore/txtTitle\n" +
			"tap " + Store + "/BundleStore/btnBuy\nwait 0.5\n" +
			"show " + Money + "\n" +
			"store GAME_BUNDLE real POSESSION\nwait 1\n" +
			"show " + Store + "/BundleStore/txtTitle\n" +
			"tap " + Store + "/btnClose\nwait 1\n" +
			"tap UpperCenterAnchor/BooBucksButton\nwait 1\n" +
			"tap " + Store + "/DisableAds\nwait 0.5\n", "--age", "under");
		Assert.Contains(Store + "/BundleStore/txtTitle text=\"POLTERGEIST BUNDLE\"", output);
		Assert.Contains(Money + " text=\"40,000\"", output);
		Assert.Contains("ADS ARE NOW DISBABLED", output);
		Assert.Contains(Store + "/BundleStore/txtTitle text=\"SCARE BOOST\"", output);

		string again = new HostSession(session.PrefsFile).Run(
			"wait 8\nstore TALISMAN bucks POSESSION\nwait 1\nshow " + Qty + "\nshow " + Money + "\n", "--age", "under");
		Assert.Contains(Qty + " text=\"20\"", again);
		Assert.Contains(Money + " text=\"40,000\"", again);
		Assert.DoesNotContain("offers button: shown", again);
	}
}
