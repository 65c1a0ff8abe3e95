/*
 * Opens the terms UI, or opens the offers UI from the top-left corner unless the player has ads
 * disabled.
 */
using UnityEngine;

public class TermsButtonBehvaviour : MonoBehaviour 
{
	void Start() 
	{

	}
		
	// Update is called once per frame
	void Update() 
	{
	}

	private void ShowTerms()
	{
		Terms.showTermsUI();
	}

	private void ShowOffers()
	{
		if(!PlayerProfileModel.Instance.adsDisabled){
			Offers.activateOffersUI (Offers.OffersCornerToDisplayFrom.TOP_LEFT);
		}
	}

}
