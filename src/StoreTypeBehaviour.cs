/*
 * Fills the one-item detail panel used for bundle lists. ChangeItem hides the previous item's
 * prefab, records the new item and price mode, and sets the arrows. SetText then writes the title,
 * description and cost, moves the item's prefab under top and shows it, and passes the item to
 * every StoreItemsBehaviour. The item's savings percentage drives both the visibility and the
 * scale of the burst sprites. PurchaseItem only fans a buy press out to the child item views.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StoreTypeBehaviour : MonoBehaviour 
{
    public List<StoreItemsBehaviour> storeItems;

    public tk2dTextMesh title;
    public tk2dTextMesh description;
    public tk2dTextMesh cost;
    public tk2dTextMesh savingsLabel;
    public tk2dTextMesh savingsHeaderLabel;
    public tk2dSprite boobucksSprite;

    public tk2dSprite savingsBurstBG;

    public Transform top;

    public GameObject arrowButtons;

    public List<AnimatableSprite> burst1;
    public List<tk2dSprite> burst2;

    public AnimationCurve percentCurve;

    private StoreInfo selectedItem;
    private bool realMoney = false;
    private float savings = 0;

    public Vector2 test;
	// ---------------------------------------------
	// Purchase Item: (Buy Button was pressed)
	// ---------------------------------------------
    public void PurchaseItem()
    {
        // Each child decides for itself whether the press becomes a purchase message.
        storeItems.ForEach(item => {
            item.Purchase();
        });
    }


    public void ChangeItem(StoreInfo storeInfo, bool _realMoney, bool _arrows)
    {
        // The old prefab is only deactivated, not destroyed; StoreBehaviour destroys it when the
        // store closes.
        if (selectedItem != null && selectedItem.prefabGO != null)
        {
            selectedItem.prefabGO.SetActive(false);
        }
        selectedItem = storeInfo;
        realMoney = _realMoney;

        arrowButtons.SetActive(_arrows);

        // SET TEXT
        SetText();
        
        ChangeBrustSize();
    }

    private void ChangeBrustSize()
    {
        // Savings is divided by 100 before the curve lookup. Burst2 is indexed by burst1's count,
        // so it needs at least as many entries as burst1.
        Vector3 newScale = new Vector3(percentCurve.Evaluate(selectedItem.savings / 100), percentCurve.Evaluate(selectedItem.savings / 100), 1.0f);
        for (int ii = 0; ii < burst1.Count; ii++)
        {
            burst1[ii].spriteScale = newScale;
            burst2[ii].scale = newScale;
        }
    }

    private void SetText()
    {
        if (realMoney)
        {
            // Price and currency come from the Google product data copied in StoreLoaded; the coin
            // sprite is hidden for real money.
            cost.text = selectedItem.currency + selectedItem.price;
            cost.transform.localPosition = new Vector3(0, 0, -1);
            boobucksSprite.renderer.enabled = false;
        }
        else
        {
            cost.text = selectedItem.boobucks.ToString("0,0");
            cost.transform.localPosition = new Vector3(11, 0, -1);
            // Puts the coin sprite left of the number, 36 units per character at the text's x
            // scale; "2,500" at scale 1 gives x = -180.
            boobucksSprite.transform.localPosition = new Vector3(-cost.text.Length * cost.scale.x * 36, boobucksSprite.transform.localPosition.y, boobucksSprite.transform.localPosition.z);
            boobucksSprite.renderer.enabled = true;
        }

        title.text = Strings.Instance.GetString(selectedItem.name).ToUpper();
        // [REPLACE] becomes the localized talisman name looked up as "TAL_" + subtype + "_NAME".
        description.text = Strings.Instance.GetString(selectedItem.description).Replace("[REPLACE]", Strings.Instance.GetString("TAL_" + selectedItem.subtype + "_NAME")).ToUpper();
        savingsLabel.text = selectedItem.savings.ToString() + "%";


        title.Commit();
        description.Commit();
        cost.Commit();
        savingsLabel.Commit();

        selectedItem.prefabGO.transform.parent = top;
        selectedItem.prefabGO.transform.localPosition = Vector3.zero;
        selectedItem.prefabGO.SetActive(true);

        // Zero or negative savings hides the label, its header, the background and every burst
        // sprite.
        if (selectedItem.savings <= 0)
        {
            savingsLabel.renderer.enabled = false;
            savingsHeaderLabel.renderer.enabled = false;
            savingsBurstBG.renderer.enabled = false;

            for (int ii = 0; ii < burst1.Count; ii++)
            {
                burst1[ii].renderer.enabled = false;
                burst2[ii].renderer.enabled = false;
            }
        }
        else
        {
            savingsLabel.renderer.enabled = true;
            savingsHeaderLabel.renderer.enabled = true;
            savingsBurstBG.renderer.enabled = true;

            for (int ii = 0; ii < burst1.Count; ii++)
            {
                burst1[ii].renderer.enabled = true;
                burst2[ii].renderer.enabled = true;
            }

        }

        storeItems.ForEach(item => {
            item.SetItem(selectedItem);
        });
    }
}
