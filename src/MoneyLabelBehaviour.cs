/*
 * Shows the player's money with digit grouping on a tk2d text mesh, refreshing on enable and on
 * UPDATE_MONEY or UPDATE_TOKENS.
 */
using UnityEngine;

public class MoneyLabelBehaviour : MonoBehaviour 
{
	void OnEnable()
	{
		Messenger.AddListener("UPDATE_MONEY", OnUpdateMoney);
		Messenger.AddListener("UPDATE_TOKENS", OnUpdateScore);
		OnUpdateMoney();
	}
	
	void OnDisable()
	{
		Messenger.RemoveListener("UPDATE_MONEY", OnUpdateMoney);
		Messenger.RemoveListener("UPDATE_TOKENS", OnUpdateScore);
	}
	
	void OnUpdateMoney()
	{
		// This format keeps at least one digit and groups thousands, so 1234567 shows as 1,234,567
		// (separator per culture) and 0 shows as 0.
		GetComponent<tk2dTextMesh>().text = PlayerProfileModel.Instance.money.ToString("###,###,##0");
		GetComponent<tk2dTextMesh>().Commit();
	}
	void OnUpdateScore()
	{
		GetComponent<tk2dTextMesh>().text = PlayerProfileModel.Instance.money.ToString("###,###,##0");
		GetComponent<tk2dTextMesh>().Commit();
	}
}
