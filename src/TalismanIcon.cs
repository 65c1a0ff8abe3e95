/*
 * Colors a talisman icon from the player's profile and, when hasQty is set, keeps a quantity label
 * in sync. SetTalisman parses the given name as a Talisman.TYPE and copies that type's backdrop,
 * shade and highlight colors from a fixed slot in the profile's talisman list. While enabled with
 * hasQty, the label refreshes at once and on each UPDATE_TALISMAN broadcast.
 */
using UnityEngine;

public class TalismanIcon : MonoBehaviour
{
	public tk2dSprite icon;
	public tk2dSprite background;
	public tk2dSprite highlight;
	public tk2dSprite shade;
	
	public tk2dTextMesh txtQty;
	
	public bool hasQty = false;
	
	private Talisman.TYPE talismanType;
	
	/**
	 * check for inventory
	 */
	private void OnEnable()
	{
		if(hasQty)
		{
			SetQty();
			Messenger.AddListener("UPDATE_TALISMAN", SetQty);	
		}
	}
	
	private void OnDisable()
	{
		if(hasQty)
		{
			Messenger.RemoveListener("UPDATE_TALISMAN", SetQty);
		}
	}
	
	public void SetTalisman(string name)
	{
		icon.SetSprite(name);
		// Enum.Parse throws unless name exactly matches a Talisman.TYPE member, so sprite names
		// must equal type names.
		talismanType = (Talisman.TYPE)System.Enum.Parse(typeof(Talisman.TYPE), name);
		
		//set emergence backdrop colors
		switch(talismanType)
		{
		// Slots are fixed at 0 for possession, 1 for lightning and 2 for giant monster; other
		// types leave the colors unchanged.
		case Talisman.TYPE.LIGHTNING:
			background.color = HexConverter.HexToColor(PlayerProfileModel.Instance.talismans.talismans[1].backdropColor);
			shade.color = HexConverter.HexToColor(PlayerProfileModel.Instance.talismans.talismans[1].shadeColor);
			highlight.color = HexConverter.HexToColor(PlayerProfileModel.Instance.talismans.talismans[1].highlightColor);
			break;
		case Talisman.TYPE.POSESSION:
			background.color = HexConverter.HexToColor(PlayerProfileModel.Instance.talismans.talismans[0].backdropColor);
			shade.color = HexConverter.HexToColor(PlayerProfileModel.Instance.talismans.talismans[0].shadeColor);
			highlight.color = HexConverter.HexToColor(PlayerProfileModel.Instance.talismans.talismans[0].highlightColor);
			break;
		case Talisman.TYPE.GIANT_MONSTER:
			if(PlayerProfileModel.Instance.talismans != null)
			{
				background.color = HexConverter.HexToColor(PlayerProfileModel.Instance.talismans.talismans[2].backdropColor);
				shade.color = HexConverter.HexToColor(PlayerProfileModel.Instance.talismans.talismans[2].shadeColor);
				highlight.color = HexConverter.HexToColor(PlayerProfileModel.Instance.talismans.talismans[2].highlightColor);
			}
			break;
		}
	}
	
	public void SetQty()
	{
		// Shows the count for the currently selected talisman, not for the type this icon
		// displays.
		txtQty.text = PlayerProfileModel.Instance.CountTalismanInventory(PlayerProfileModel.Instance.talismans.talismans[PlayerProfileModel.Instance.selectedTalisman].id.ToString());
		txtQty.Commit();
	}
}
