using UnityEngine;

public class MoneyLabelBehaviour : MonoBehaviour 
{
	void OnEnable()
	{
		Messenger.AddListener("UPDATE_MONEY", OnUpdateMoney);
		Messenger.AddListener("UPDATE_TOKENS", OnUpdateScore);
		// Refreshes at once on enable, so the label is right before any update message.
		OnUpdateMoney();
	}
	
	void OnDisable()
	{
		Messenger.RemoveListener("UPDATE_MONEY", OnUpdateMoney);
		Messenger.RemoveListener("UPDATE_TOKENS", OnUpdateScore);
	}
	
	void OnUpdateMoney()
	{
		GetComponent<tk2dTextMesh>().text = PlayerProfileModel.Instance.money.ToString("###,###,##0");
		GetComponent<tk2dTextMesh>().Commit();
	}
	void OnUpdateScore()
	{
        int money;
        // Each UPDATE_TOKENS message adds 100 to the stored money as well as refreshing the label,
        // so every broadcast counts.
        money = PlayerProfileModel.Instance.money += 100;
		GetComponent<tk2dTextMesh>().text = money.ToString("###,###,##0");
		GetComponent<tk2dTextMesh>().Commit();
	}
}
