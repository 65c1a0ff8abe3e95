/*
 * Lays out one store offer tile in Start from its StoreInfo. It picks a real-money layout or a
 * token-priced layout, then shows a savings burst scaled by the discount, or hides the burst when
 * there is no discount. PurchaseItem sends the tile's item out as a message.
 */
using UnityEngine;
using System.Collections.Generic;

// Maintains the purchase buttons in the store
public class StorePurchaseButton : MonoBehaviour 
{
	public StoreInfo item;         		    
	public tk2dSprite currencySprite;
	public tk2dSprite boobucksSprite;
	public tk2dTextMesh cost;
	public tk2dTextMesh amountText;
	public GameObject savingsGO;
	public tk2dTextMesh savings;

	public List<AnimatableSprite> burst1;
	public List<tk2dSprite> burst2;
	public AnimationCurve percentCurve;
	
	void Start ()
	{
		// Any currency other than "Token" counts as real money. The price text is the currency
		// string followed by the price, and the boobucks icon replaces the currency sprite.
		if(item.currency != "Token")
		{
			cost.text = item.currency + item.price;
			amountText.text = item.boobucksAmount.ToString("###,###,##0");		
			amountText.transform.localPosition = new Vector3(55,-75,-5);
			boobucksSprite.renderer.enabled = true;
			currencySprite.gameObject.SetActive(false);
			cost.transform.localPosition = new Vector3(0,cost.transform.localPosition.y,cost.transform.localPosition.z);
		}
		else
		{
			cost.text = item.boobucks.ToString("0,0");
			amountText.text = "×"+item.talismanAmount.ToString("###,###,##0");
			amountText.transform.localPosition = new Vector3(0,-75,-5);
			boobucksSprite.renderer.enabled = false;
			currencySprite.gameObject.SetActive(true);
			// Token positions grow with the text length. For example, "1,500" (5 characters) at
			// scale.x 1 puts the cost at x 65, and the next line puts the currency sprite at
			// -(5*33 - 65) = -100.
			cost.transform.localPosition = new Vector3(cost.text.Length*cost.scale.x * 13.0f, cost.transform.localPosition.y, cost.transform.localPosition.z);
			currencySprite.transform.localPosition = new Vector3(-(cost.text.Length*cost.scale.x * 33.0f-(cost.transform.localPosition.x * cost.scale.x)), currencySprite.transform.localPosition.y, currencySprite.transform.localPosition.z);
		}
		
		if(item.savings == 0)
		{
			savingsGO.SetActive(false);
		}
		else
		{
			savingsGO.SetActive(true);
			ChangeBrustSize();
			savings.text = item.savings+"%";
			savings.Commit();
		}

		// Commit applies the text changes made above to the tk2d meshes.
		amountText.Commit();
		cost.Commit();
	}
	
	
	void ChangeBrustSize()
	{
		// The curve maps the savings fraction to a uniform scale; for example, savings 25
		// evaluates the curve at 0.25. burst2 is indexed by burst1's count, so it needs at least
		// as many entries.
		Vector3 tempV = new Vector3(percentCurve.Evaluate(item.savings/100f), percentCurve.Evaluate(item.savings/100f), 1);
		for(int i=0; i<burst1.Count; i++)
		{
			burst1[i].spriteScale = tempV;
			burst2[i].scale = tempV;
		}
	}
	
	void PurchaseItem ()
	{		
		// The message goes out even when nothing is listening.
		Messenger<StoreInfo>.Broadcast("STORE_PURCHASE", item, MessengerMode.DONT_REQUIRE_LISTENER);
	}
}
