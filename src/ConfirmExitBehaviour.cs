/*
 * An exit confirmation dialog that finds its two buttons when enabled and reports the choice as a
 * CONFIRM_EXIT broadcast: yes half a second after Okay, no at once on Cancel.
 */
using UnityEngine;
using System.Collections;

public class ConfirmExitBehaviour : MonoBehaviour
{
	private tk2dButton btnOkay, btnCancel;
	
	void OnAwake ()
	{
		gameObject.SetActive(false);
	}
	
	void Start () 
	{
	}
	
	void Update () 
	{
	}

	void OnEnable () 
	{
		btnCancel = transform.Find("btnCancel").GetComponent<tk2dButton>();
		btnOkay = transform.Find("btnOkay").GetComponent<tk2dButton>();
	}
	
	void OnDisable(){}
	
	void OnOkay()
	{
		// Both colliders are turned off so that no second press can arrive during the half-second
		// delay.
		btnOkay.collider.enabled = false;
		btnCancel.collider.enabled = false;
		StartCoroutine(ConfirmExit());
	}
	
	void OnCancel()
	{
		Messenger<int>.Broadcast("CONFIRM_EXIT", _MainMenuBehaviour.CONFIRM_NO, MessengerMode.DONT_REQUIRE_LISTENER);
	}
	
    IEnumerator ConfirmExit()
	{
		yield return new WaitForSeconds(0.5f);
		Messenger<int>.Broadcast("CONFIRM_EXIT", _MainMenuBehaviour.CONFIRM_YES, MessengerMode.DONT_REQUIRE_LISTENER);
	}
}
