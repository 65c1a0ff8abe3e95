/*
 * Shows the player's money with thousands separators, refreshed at once on enable and again on
 * each UPDATE_MONEY message until disabled.
 */
using UnityEngine;

public class BooBucksBehavour : MonoBehaviour 
{
	public tk2dTextMesh _txtBooBucks;
	
	void OnEnable () {
		Messenger.AddListener("UPDATE_MONEY", UpdateMoney);
		UpdateMoney();
	}
	
	void OnDisable()
	{
		
		Messenger.RemoveListener("UPDATE_MONEY", UpdateMoney);
	}
	
	void UpdateMoney()
	{
		_txtBooBucks.text = PlayerProfileModel.Instance.money.ToString("###,###,##0");
		_txtBooBucks.Commit();
	}
}
