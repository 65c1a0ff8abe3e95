/*
 * Tints a popup for one talisman: the icon sprite is named after the talisman type cast from the
 * id, and backdrop, shade and highlight take the info's hex colours.
 */
using UnityEngine;

public class NoTalismansPopupBehaviour : MonoBehaviour 
{
	public tk2dSprite backdrop;
	
	public tk2dSprite highlight;
	
	public tk2dSprite shade;
	
	public tk2dSprite shine;
	
	public tk2dSprite icon;

	public void SetTalismanInfo(TalismanInfo talismanInfo)
	{
		icon.SetSprite( ((Talisman.TYPE)talismanInfo.id).ToString() );
		
		backdrop.color = HexConverter.HexToColor(talismanInfo.backdropColor);
		shade.color = HexConverter.HexToColor(talismanInfo.shadeColor);		
		highlight.color = HexConverter.HexToColor(talismanInfo.highlightColor);
	}
}
