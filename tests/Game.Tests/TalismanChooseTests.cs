/*
 * Covers the talisman choose screen opened by the main menu's Play: unlocking and buying talismans
 * with Boo Bucks, the purchase popup, scroll limits with edge glow, the creatures tab, and leaving
 * by Back or the back key. Scripts tap and show scene paths in a HostSession, and assertions read
 * the output after each show. Start is the shared opening that waits for the menu and opens the
 * screen. The purchase test reopens on the same prefs file to check that buying and spending were
 * saved.
 */
using System;
using Xunit;

public class TalismanChooseTests
{
	const string Screen = "TalismanChooseScreen/MiddleCenterAnchor";
	/// <summary>
	/// All talisman cards in these scripts sit under the container's chunk_0_0.
	/// </summary>
	const string Cards = Screen + "/TalismanTileContainer/chunk_0_0";
	const string Popup = Screen + "/PurchaseConfirmation";
	const string Start = "wait 8\ntap MiddleCenterAnchor/MainMenuScreen/btnPlay\nwait 1\n";

	[Fact]
	public void PlayOpensTheScreenAndAPickedTalismanIsBoughtThenSpentIntoTheLevel()
	{
		HostSession first = new HostSession();
		// BigSpender supplies Boo Bucks. The first tap on the locked LIGHTNING card unlocks it and
		// the second selects it. Get More then raises the quantity to 2 before Buy, and Play
		// leaves for the level.
		string output = first.Run(Start
			+ "show TalismanChooseScreen/BottomCenterAnchor\n"
			+ "console BigSpender\n"
			+ "tap " + Cards + "/LIGHTNING_Talisman\n"
			+ "show " + Cards + "/LIGHTNING_Talisman\n"
			+ "tap " + Cards + "/LIGHTNING_Talisman\n"
			+ "show TalismanChooseScreen\n"
			+ "tap " + Screen + "/btnGetMore\n"
			+ "tap " + Popup + "/TalismanQtyIcon/btnUp\n"
			+ "show " + Popup + "\n"
			+ "tap " + Popup + "/btnBuy\n"
			+ "show " + Screen + "\n"
			+ "tap " + Screen + "/btnPlay\n"
			+ "show\n");

		Assert.Contains("DescriptionBox/txtDesc text=\"A GHOST TAKES THE PLACE OF THE NEXT VISITOR IN LINE\"", Levels.After(output, "show TalismanChooseScreen/BottomCenterAnchor"));
		string unlocked = Levels.After(output, "show " + Cards + "/LIGHTNING_Talisman");
		Assert.DoesNotContain("LockedText", unlocked);
		Assert.Contains("LIGHTNING_Talisman/btnStore", unlocked);
		string picked = Levels.After(output, "show TalismanChooseScreen");
		Assert.Contains("DescriptionBox/txtDesc text=\"A STORM CHARGES THE GHOSTS WAITING IN LINE\"", picked);
		Assert.Contains("LIGHTNING_Talisman/SelectedDisplay", picked);
		Assert.DoesNotContain("POSSESSION_Talisman/SelectedDisplay", picked);
		// The balance after the unlock is the base for the purchase below.
		Assert.Contains("BooBucks/txtBooBucks text=\"975,000\"", picked);
		string popup = Levels.After(output, "show " + Popup);
		Assert.Contains("PurchaseConfirmation/txtName text=\"LIGHTNING\"", popup);
		Assert.Contains("TalismanQtyIcon/txtQty text=\"2\"", popup);
		// The price shown is for the chosen quantity of 2.
		Assert.Contains("PurchaseConfirmation/txtPrice text=\"5000\"", popup);
		string bought = Levels.After(output, "show " + Screen);
		Assert.DoesNotContain("PurchaseConfirmation", bought);
		Assert.Contains("LIGHTNING_Talisman/txtQty text=\"2\"", bought);
		// 975,000 minus the popup's 5000 leaves 970,000, so the buy charged exactly the shown
		// price.
		Assert.Contains("BooBucks/txtBooBucks text=\"970,000\"", bought);
		Assert.Contains("scene: Game", Levels.After(output, "show"));
		// Starting the level from this screen must reach the Game scene without a missing loading
		// listener or a null dereference.
		Assert.DoesNotContain("no listener for SHOW_LOADING", output);
		Assert.DoesNotContain("NullReferenceException", output);

		string again = new HostSession(first.PrefsFile).Run(Start + "show " + Cards + "\n");
		// Two bought and one taken into the level leave 1, while the untouched POSSESSION keeps
		// its 5.
		Assert.Contains("LIGHTNING_Talisman/txtQty text=\"1\"", again);
		Assert.Contains("POSSESSION_Talisman/txtQty text=\"5\"", again);
		Assert.DoesNotContain("LIGHTNING_Talisman/LockedText", again);
	}

	[Fact]
	public void ListsScrollToTheirEdgeWithAGlowAPackIsPickedAndBackLeavesTheScreen()
	{
		// Nothing grants Boo Bucks here, so the tap on the locked GIANT MONSTER card must fail.
		// The drag pushes the cards past their right bound, and tapat picks a pack on the
		// creatures tab.
		string output = new HostSession().Run(Start
			+ "tap " + Cards + "/GIANT MONSTER_Talisman\n"
			+ "show " + Cards + "/GIANT MONSTER_Talisman\n"
			+ "drag -150 0 1250 450\n"
			+ "show TalismanChooseScreen\n"
			+ "wait 1\n"
			+ "show TalismanChooseScreen/ScrollLimitGlowBarRight\n"
			+ "tap " + Screen + "/TabCreatures\n"
			+ "wait 1\n"
			+ "tapat 1550 800\n"
			+ "show " + Screen + "/CreatureTileContainer\n"
			+ "tap " + Screen + "/btnBack\n"
			+ "show\n"
			+ "tap MiddleCenterAnchor/MainMenuScreen/btnPlay\nwait 1\n"
			+ "show " + Screen + "\n");

		// Short of Boo Bucks, a locked card stays locked and nothing is spent.
		string locked = Levels.After(output, "show " + Cards + "/GIANT MONSTER_Talisman");
		Assert.Contains("GIANT MONSTER_Talisman/LockedText", locked);
		// The cash register sound never plays, so no purchase ran.
		Assert.DoesNotContain("scaremeter_buy-out_cash_register", output);

		// Dragged left past the right bound, the cards stop there and that edge glows, then fades.
		string dragged = Levels.After(output, "drag -150 0 1250 450") + Levels.After(output, "show TalismanChooseScreen");
		// The container stopped at x -350, the right bound, instead of following the whole drag.
		Assert.Contains("TalismanTileContainer rect=(-350,368,1200,800)", dragged);
		// Right after the drag the right bar is printed without an alpha, while the left one is
		// already fading. One second later the right bar has an alpha too.
		Assert.Contains("ScrollLimitGlowBarRight sprite=ScrollLimitGlowBar\n", dragged);
		Assert.Contains("ScrollLimitGlowBarLeft sprite=ScrollLimitGlowBar alpha=", dragged);
		Assert.Contains("ScrollLimitGlowBarRight sprite=ScrollLimitGlowBar alpha=", Levels.After(output, "show TalismanChooseScreen/ScrollLimitGlowBarRight"));

		// The creatures tab shows the packs with their names; the picked one is marked.
		string[] packs = Levels.After(output, "show " + Screen + "/CreatureTileContainer").Split('\n');
		// Ghost pack, then monster pack, then one selection marker, so the tapped monster pack is
		// the one marked.
		int ghosts = Array.FindIndex(packs, l => l.Contains("sprite=GhostPack"));
		int monsters = Array.FindIndex(packs, l => l.Contains("sprite=MonsterPack"));
		int marked = Array.FindIndex(packs, l => l.Contains("/PackSelected"));
		Assert.True(ghosts >= 0 && monsters > ghosts && marked > monsters, string.Join("\n", packs));
		Assert.Equal(marked, Array.FindLastIndex(packs, l => l.Contains("/PackSelected")));
		// The pack's name label is printed three lines below its sprite line.
		Assert.Contains("txtName text=\"MONSTERS\"", packs[monsters + 3]);

		string back = Levels.After(output, "show");
		Assert.DoesNotContain("TalismanChooseScreen", back);
		Assert.Contains("UpperCenterAnchor/GameLogo", back);

		// Opened again, the screen is back on its talismans.
		string again = Levels.After(output, "show " + Screen);
		Assert.Contains(Screen + "/TalismanBg ", again);
		Assert.Contains(Cards + "/POSSESSION_Talisman", again);
		Assert.DoesNotContain("CreatureBg", again);
		Assert.DoesNotContain("CreatureTileContainer", again);
		Assert.DoesNotContain("NullReferenceException", output);
	}

	// Get more before any card is tapped offers the card marked at the start. While the popup is
	// open the screen's Back takes no tap; the back key closes the popup, then the screen, which
	// opens again without the popup, and Get more opens it again.
	[Fact]
	public void GetMoreOnAFreshScreenOffersTheMarkedCardAndTheBackKeyClosesThePopupFirst()
	{
		// Get More is tapped before any card. Back is tapped while the popup is open. The first
		// Escape closes the popup and the second closes the screen, which is then reopened and Get
		// More tapped again.
		string output = new HostSession().Run(Start
			+ "tap " + Screen + "/btnGetMore\n"
			+ "show " + Popup + "\n"
			+ "tap " + Screen + "/btnBack\nkey Escape\nwait 0.5\nshow " + Screen + "\n"
			+ "key Escape\nwait 0.5\n"
			+ "tap MiddleCenterAnchor/MainMenuScreen/btnPlay\nwait 1\n"
			+ "show TalismanChooseScreen\n"
			+ "tap " + Screen + "/btnGetMore\n"
			+ "show " + Popup + "/txtName\n");

		string popup = Levels.After(output, "show " + Popup);
		Assert.Contains(Popup + "/txtName text=\"POSSESSION\"", popup);
		Assert.Contains("TalismanQtyIcon/txtQty text=\"1\"", popup);
		// The card marked at the start is offered: POSSESSION, 1 unit, price 2500.
		Assert.Contains(Popup + "/txtPrice text=\"2500\"", popup);
		string closed = Levels.After(output, "show " + Screen);
		Assert.Contains(Screen + "/btnBack", closed);
		Assert.DoesNotContain("PurchaseConfirmation", closed);
		// The reopened screen starts without the popup.
		Assert.DoesNotContain("PurchaseConfirmation", Levels.After(output, "show TalismanChooseScreen"));
		Assert.Contains(Popup + "/txtName text=\"POSSESSION\"", Levels.After(output, "show " + Popup + "/txtName"));
		Assert.DoesNotContain("Exception", output);
	}
}
