/*
 * At Start, finds the object named StoreItemTileContainer, copies its tile grid's width into its
 * scroll behaviour, and has the grid position itself. The grid's width is set in that grid's own
 * Start, which must already have run for the width to be non-zero.
 */
using UnityEngine;

public class StorePagesBehaviour : MonoBehaviour 
{
	public TYPE					_myType;

	private GameObject			storeItemTileContainer;
	private GameObject			_selectedItem;

	void Awake () 
	{
	}
	
	void Start () 
	{
		InitiateDisplay();
	}
	
	void Update () 
	{
	}

	void OnEnable()
	{
	}

	void OnDisable()
	{
	}

	private void InitiateDisplay()
	{
		storeItemTileContainer 					= GameObject.Find("StoreItemTileContainer").gameObject;
		MenuTileSystemBehaviour tileSystem 		= storeItemTileContainer.GetComponent<MenuTileSystemBehaviour>();
		storeItemTileContainer.GetComponent<TileSystemScrollBehaviour>().Width = tileSystem.Width;
		tileSystem.SetPosition();
	}

	public enum TYPE
	{
		TALISMANS, BOO_BUCKS, CHARACTER_PACKS, HOTEL
	}
}
