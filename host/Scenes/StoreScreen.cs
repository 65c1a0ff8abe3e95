/*
 * Builds the store overlay's object tree in code and hands every part to the StoreBehaviour that
 * runs it. Build puts all parts under one Container, so the single tween on that container moves
 * the whole store. Once every child exists, it fills the behaviour's fields in one block and
 * returns it. BuildBundleView and ItemAmount make the paged bundle view. Each button names a
 * method and a target object: the store object, the bundle view, or the button's own object.
 * BurstCurve is public and maps savings to burst scale.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	// The store overlay (StoreBehaviour), built the same way into MainMenu and Game: a container
	// that slides in when STORE_OPEN arrives and out on STORE_CLOSE (TweenInOutBehaviour, which
	// then calls CloseStore), holding the Boo Bucks count, the close button, the tile strip
	// (singleStore, painted from Assets' store brushes), the one-at-a-time bundle view
	// (StoreTypeBehaviour with next/previous arrows, buy button, savings burst), and the popups:
	// connection failed, out of Boo Bucks, purchase progress; and the no-ads button.
	public static class StoreScreen
	{
		public static StoreBehaviour Build(GameObject store)
		{
			// The behaviour is added before any child exists; its fields are filled only at the
			// end of Build, after the whole tree is made.
			StoreBehaviour behaviour = store.AddComponent<StoreBehaviour>();

			GameObject container = Make.Obj("Container", store);
			Make.Sprite(container, "StoreLoading");
			// Every store part below is a child of this container, so this one tween carries them
			// all; the offset it is given is 1600 on y only.
			TweenInOutBehaviour tween = Make.Tween(container, new Vector3(0, 1600, 0), 0.5f, iTween.EaseType.easeOutCubic);
			tween.isStore = true;

			GameObject border = Make.Sprite("StoreBorder", container, "StoreBorder", 0, 0, 10).gameObject;

			GameObject booBucks = Make.Obj("BooBucks", container, -700, 620, -1);
			Make.Sprite(booBucks, "BooBucksCoin");
			// The coin and its count share the BooBucks object, with the text 120 to the right of
			// the coin; BooBucksBehavour holds the only reference kept to that text.
			booBucks.AddComponent<BooBucksBehavour>()._txtBooBucks = Make.Text("txtBooBucks", booBucks, "0", 120, 0, -1);

			GameObject close = Make.Obj("btnClose", container, 900, 620, -1);
			close.AddComponent<StoreCloseButton>();
			// This button targets its own object, where StoreCloseButton sits, not the store
			// object that the popup buttons target.
			Make.Button(close, "btnClose", 120, 120, close, "CloseStore");

			// SingleStore is made with no children here; nothing else in this file adds any to it.
			GameObject single = Make.Obj("SingleStore", container, 0, 0, -1);

			StoreTypeBehaviour bundle = BuildBundleView(container, store);

			// The popups get -20 and -30 as their last argument, against -1 and -2 for the other
			// parts. Only this popup's text is kept, so its message can be set later.
			GameObject timeOut = Make.Off("TimeOut", container, 0, 0, -20);
			Make.Sprite(timeOut, "PopupBackdrop");
			tk2dTextMesh connectionFailed = Make.Text("txtConnectionFailed", timeOut, "", 0, 0, -1);

			GameObject warning = Make.Off("OutOfBooBucks", container, 0, 0, -20);
			Make.Sprite(warning, "PopupBackdrop");
			Make.Text("txtWarning", warning, "NOT ENOUGH BOO BUCKS", 0, 120, -1);
			// Both warning buttons target the store object: ShowBoobucks from the get button and
			// CloseWarning from the close button at the popup's corner.
			Make.Button("btnGetBooBucks", warning, "btnGetBooBucks", 400, 140, store, "ShowBoobucks", 0, -100, -1);
			Make.Button("btnClose", warning, "btnClose", 100, 100, store, "CloseWarning", 380, 220, -1);

			GameObject disableAds = Make.Off("DisableAds", container, 700, -600, -2);
			StoreDisableAdsButtonBehaviour ads = disableAds.AddComponent<StoreDisableAdsButtonBehaviour>();
			// The no-ads button targets its own object, where StoreDisableAdsButtonBehaviour sits;
			// of its two texts only the cost is kept, and it starts empty.
			Make.Button(disableAds, "btnNoAds", 360, 140, disableAds, "PurchaseItem");
			Make.Text("txtNoAds", disableAds, "NO ADS", 0, 30, -1);
			ads.cost = Make.Text("txtCost", disableAds, "", 0, -30, -1);

			GameObject progress = Make.Off("PurchaseProgress", container, 0, 0, -30);
			Make.Sprite(progress, "PopupBackdrop");
			tk2dTextMesh progressText = Make.Text("txtProgress", progress, "", 0, 60, -1);
			// The close and OK buttons both target PurchaseProgressClose on the store, so both run
			// the same handler; each object is still kept in its own field.
			GameObject progressClose = Make.Button("btnClose", progress, "btnClose", 100, 100, store, "PurchaseProgressClose", 380, 220, -1).gameObject;
			GameObject progressButton = Make.Button("btnOk", progress, "btnOk", 300, 120, store, "PurchaseProgressClose", 0, -140, -1).gameObject;

			behaviour.container = container;
			behaviour.storeBoarder = border;
			behaviour.singleStore = single;
			behaviour.bundleStore = bundle;
			behaviour.timeOut = timeOut;
			behaviour.connectionFailed = connectionFailed;
			behaviour.outOfBoobucks = warning;
			behaviour.disableAds = disableAds;
			behaviour.progess = progress;
			behaviour.progressText = progressText;
			behaviour.progressClose = progressClose;
			behaviour.progressButton = progressButton;
			behaviour.left = Assets.StoreLeft;
			behaviour.middle = Assets.StoreMiddle;
			behaviour.right = Assets.StoreRight;
			return behaviour;
		}

		// The bundle view: the item's title, description and price, its picture under "Top", what
		// it gives (talismans and Boo Bucks, StoreItemsBehaviour), the savings badge and its two
		// spinning bursts, the arrows (to the store's NextItem / PreviousItem) and the buy button.
		static StoreTypeBehaviour BuildBundleView(GameObject container, GameObject store)
		{
			// The view is a child of the container, so it moves with the store's tween; the
			// StoreTypeBehaviour on it reaches every part built below through its fields.
			GameObject view = Make.Obj("BundleStore", container, 0, 0, -1);
			StoreTypeBehaviour bundle = view.AddComponent<StoreTypeBehaviour>();
			bundle.title = Make.Text("txtTitle", view, "", 0, 480, -1);
			bundle.description = Make.Text("txtDescription", view, "", 0, 380, -1);
			bundle.top = Make.Obj("Top", view, 0, 60, -1).transform;

			// The price text sits at the Price object's origin, with the coin 60 to its left.
			GameObject price = Make.Obj("Price", view, 0, -330, -1);
			bundle.cost = Make.Text("txtCost", price, "");
			bundle.boobucksSprite = Make.Sprite("BooBucksSprite", price, "BooBucksCoin", -60, 0, -1);

			// The item order is fixed: index 0 is the talisman amount on the left at x -250, and
			// index 1 is the Boo Bucks amount on the right at x 250.
			bundle.storeItems = new List<StoreItemsBehaviour>();
			bundle.storeItems.Add(ItemAmount(view, "TalismanAmount", "StoreTalismanAmount", true, -250));
			bundle.storeItems.Add(ItemAmount(view, "BooBucksAmount", "BooBucksCoin", false, 250));

			GameObject savings = Make.Obj("Savings", view, 600, 300, -2);
			bundle.savingsBurstBG = Make.Sprite("SavingsBackdrop", savings, "StoreSavingsBackdrop", 0, 0, 1);
			bundle.savingsHeaderLabel = Make.Text("txtSavingsHeader", savings, "SAVE", 0, 40, -1);
			bundle.savingsLabel = Make.Text("txtSavings", savings, "", 0, -20, -1);
			bundle.burst1 = new List<AnimatableSprite>();
			bundle.burst2 = new List<tk2dSprite>();
			// The two bursts are given opposite directions, RIGHT for the front and LEFT for the
			// back.
			StoreBurstBehaviour front = Make.Obj("BurstFront", savings, 0, 0, 2).AddComponent<StoreBurstBehaviour>();
			front.currentDirection = StoreBurstBehaviour.DIRECTION.RIGHT;
			StoreBurstBehaviour back = Make.Obj("BurstBack", savings, 0, 0, 3).AddComponent<StoreBurstBehaviour>();
			back.currentDirection = StoreBurstBehaviour.DIRECTION.LEFT;
			// Only the front burst gets sliver behaviours; the back burst's array is empty, and
			// its two sprites are reachable only through bundle.burst2.
			front.burstSlivers = new StoreBurstSliverBehaviour[2];
			back.burstSlivers = new StoreBurstSliverBehaviour[0];
			// Each pass adds one front sliver, known both as bundle.burst1[i] and as
			// front.burstSlivers[i], and one back sprite as bundle.burst2[i], so the three lists
			// line up by index.
			for(int i = 0; i < 2; i++)
			{
				GameObject sliver = Make.Sprite("Sliver" + (i + 1), front.gameObject, "StoreBurstSliver").gameObject;
				bundle.burst1.Add(sliver.AddComponent<AnimatableSprite>());
				front.burstSlivers[i] = sliver.AddComponent<StoreBurstSliverBehaviour>();
				bundle.burst2.Add(Make.Sprite("Back" + (i + 1), back.gameObject, "StoreBurstBack"));
			}
			bundle.percentCurve = BurstCurve();

			// Both arrows sit under one object at the same height as Top, so bundle.arrowButtons
			// holds the pair; they stand at x -850 and 850 and target the store object.
			bundle.arrowButtons = Make.Obj("Arrows", view, 0, 60, -2);
			Make.Button("btnPrevious", bundle.arrowButtons, "btnArrowLeft", 140, 200, store, "PreviousItem", -850, 0, 0);
			Make.Button("btnNext", bundle.arrowButtons, "btnArrowRight", 140, 200, store, "NextItem", 850, 0, 0);

			// The buy button targets the view itself, where StoreTypeBehaviour sits, not the store
			// object.
			Make.Button("btnBuy", view, "StoreBuyButton", 400, 140, view, "PurchaseItem", 0, -500, -1);
			return bundle;
		}

		/// <summary>
		/// Both amounts go at y -200 with their count text 80 to the right of the sprite; apart
		/// from the sprite name, isTalisman is the only setting that differs between the two.
		/// </summary>
		static StoreItemsBehaviour ItemAmount(GameObject view, string name, string spriteName, bool talisman, float x)
		{
			GameObject go = Make.Obj(name, view, x, -200, -1);
			StoreItemsBehaviour item = go.AddComponent<StoreItemsBehaviour>();
			item.isTalisman = talisman;
			item.sprite = Make.Sprite(go, spriteName);
			item.amount = Make.Text("txtAmount", go, "", 80, 0, -1);
			return item;
		}

		// Savings (0 to 1 of the price) to the burst's scale: bigger savings, bigger burst.
		public static AnimationCurve BurstCurve()
		{
			// Key 0 gives 0.6 and key 1 gives 1.2, so full savings doubles the scale given for
			// none; a new curve is built on every call, so callers never share one.
			return new AnimationCurve(new Keyframe(0, 0.6f), new Keyframe(1, 1.2f));
		}
	}
}
