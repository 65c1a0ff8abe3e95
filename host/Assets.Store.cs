using System.IO;
using Newtonsoft.Json.Linq;
using Rotorz.Tile;
using UnityEngine;

namespace Host
{
	// The store's assets: the item pictures StoreBehaviour loads by the items' "prefab" paths
	// (StoreItems/BooBucks, StoreItems/Talismans, StoreItems/Bundle; the last two carry a
	// TalismanIcon child that the store sets to the item's talisman), the three brushes of the tile
	// strip (its middle tile holds the "PurchaseButton" the store binds to each item), and the
	// prices the billing service lists for the catalogue's real-money products.
	public static partial class Assets
	{
		public static Brush StoreLeft;
		public static Brush StoreMiddle;
		public static Brush StoreRight;

		static partial void RegisterStore()
		{
			StoreItem("StoreItems/BooBucks", "StoreBooBucks", false);
			StoreItem("StoreItems/Talismans", "StoreTalismans", true);
			StoreItem("StoreItems/Bundle", "StoreBundle", true);

			StoreLeft = Make.SpriteBrush("StoreTileLeft");
			StoreMiddle = Make.SpriteBrush("StoreTileMiddle");
			StorePurchaseButtonOn(StoreMiddle.prefab);
			StoreRight = Make.SpriteBrush("StoreTileRight");

			StoreProducts();
		}

		// An item picture; with a talisman, a TalismanIcon child that also shows how many of it
		// the player owns.
		static void StoreItem(string path, string spriteName, bool talisman)
		{
			GameObject prefab = Prefab(path);
			Make.Sprite(prefab, spriteName);
			if(!talisman)
			{
				return;
			}
			Make.TalismanIcon(prefab, 0, 90, -90);
		}

		// The buy button of a strip tile: price (a currency symbol or the Boo Bucks coin), what the
		// item gives, and its savings badge with the burst behind it.
		static void StorePurchaseButtonOn(GameObject tile)
		{
			GameObject go = Make.Obj("PurchaseButton", tile, 0, -300, -2);
			StorePurchaseButton button = go.AddComponent<StorePurchaseButton>();
			Make.Button(go, "StoreBuyButton", 360, 140, go, "PurchaseItem");
			button.cost = Make.Text("txtCost", go, "", 0, 0, -1);
			button.currencySprite = Make.Sprite("CurrencySprite", go, "BooBucksCoin", -80, 0, -1);
			button.boobucksSprite = Make.Sprite("BooBucksSprite", go, "BooBucksCoin", -40, -75, -1);
			button.amountText = Make.Text("txtAmount", go, "", 0, -75, -1);
			button.savingsGO = Make.Obj("Savings", go, 150, 500, -3);
			button.savings = Make.Text("txtSavings", button.savingsGO, "", 0, 0, -1);
			GameObject burst = Make.Obj("Burst", button.savingsGO, 0, 0, 1);
			button.burst1 = new System.Collections.Generic.List<AnimatableSprite>();
			button.burst2 = new System.Collections.Generic.List<tk2dSprite>();
			button.burst1.Add(Make.Sprite("Sliver", burst, "StoreBurstSliver").gameObject.AddComponent<AnimatableSprite>());
			button.burst2.Add(Make.Sprite("Back", burst, "StoreBurstBack", 0, 0, 1));
			button.percentCurve = StoreScreen.BurstCurve();
		}

		// What the Play console lists for the game's products: each real-money item of the
		// catalogue (JSONAssets/StoreItems) at its price, under the lower-case id the game asks for.
		static void StoreProducts()
		{
			JObject catalogue = JObject.Parse(File.ReadAllText(Path.Combine(EngineHost.ResourcesPath, "JSONAssets", "StoreItems.json")));
			foreach(JToken item in catalogue["storeInfo"])
			{
				string currency = (string)item["currency"];
				if(item["price"] != null && currency != "Token")
				{
					GoogleIAB.Prices[((string)item["id"]).ToLower()] = currency + (string)item["price"];
				}
			}
		}
	}
}
