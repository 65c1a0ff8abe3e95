/*
 * Shows one store item's quantity on a label and, for talisman entries, turns a buy press into a
 * STORE_PURCHASE message carrying the item.
 */
using UnityEngine;

public class StoreItemsBehaviour : MonoBehaviour 
{
    public bool isTalisman = false;
    public tk2dSprite sprite;
    public TalismanIcon talisman;
    public tk2dTextMesh amount;
    private StoreInfo item;

    public void SetItem(StoreInfo storeInfo)
    {
        item = storeInfo;
        if (isTalisman)
        {
            // -1 marks no amount and hides the label. Otherwise "0,0" formats the number with a
            // group separator and at least two digits, so 1500 shows as "× 1,500" under a comma
            // culture and 5 shows as "× 05".
            if (storeInfo.talismanAmount == -1)
            {
                amount.gameObject.SetActive(false); 
            }
            else
            {
                amount.gameObject.SetActive(true); 
                amount.text = "× " + storeInfo.talismanAmount.ToString("0,0");
            }
        }
        else
        {
            if (storeInfo.boobucksAmount == -1)
            {
                amount.gameObject.SetActive(false); 
            }
            else
            {
                amount.gameObject.SetActive(true); 
                amount.text = "× " + storeInfo.boobucksAmount.ToString("0,0");
            }
        }
        
        amount.Commit();
    }

    public void Purchase()
    {
        if (isTalisman)
        {
            // Entries not marked isTalisman broadcast nothing.
            Messenger<StoreInfo>.Broadcast(StoreEvent.STORE_PURCHASE, item, MessengerMode.DONT_REQUIRE_LISTENER);
        }
    }
}
