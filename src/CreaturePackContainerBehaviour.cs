/*
 * Matches creature pack definitions from a JSON config to the pack icons under this object, and
 * tracks which pack the player last selected. On Start, populate deserializes the config and gives
 * each CreaturePackIconBehaviour child the pack whose id equals the id of the StoreItemBehaviour
 * beneath that icon. While enabled, SELECT_CREATURE_PACK messages overwrite the selected pack id,
 * which SelectedPack exposes. convertPacksToJSON builds a map from pack id to visitor arrays read
 * from the per-pack JSON assets.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

public class CreaturePackContainerBehaviour : MonoBehaviour 
{
	public TextAsset 					creaturePacksConfig;
	public TextAsset[]					creaturePacksJSON;


	private int							_selectedPack;
	private Dictionary<int, Visitor[]> 	creaturePacks;
	
	private JsonReader			reader;

	// Use this for initialization
	void Awake () 
	{
	}
	
	void Start () 
	{	
		populate();
	}

	void Update () 
	{
	}

	void OnEnable()
	{
		Messenger<CreaturePackIconBehaviour>.AddListener("SELECT_CREATURE_PACK", setSelectedPack);
	}

	void OnDisable()
	{
		Messenger<CreaturePackIconBehaviour>.RemoveListener("SELECT_CREATURE_PACK", setSelectedPack);
	}

	private void setSelectedPack(CreaturePackIconBehaviour cib)
	{
		_selectedPack 						= cib.VisitorPack.id;
	}
	
	/// <summary>
	/// Gives each pack icon of the container's tiles its pack: the one whose id is its store item's.
	/// </summary>
	private void populate()
	{
		VisitorPackVO config 				= (VisitorPackVO)new JsonReader(creaturePacksConfig.text).Deserialize(typeof(VisitorPackVO));
		// The inner loop has no break, so if several packs share an id the last one in config
		// order wins, and an icon with no match keeps whatever VisitorPack it already had.
		foreach(CreaturePackIconBehaviour icon in GetComponentsInChildren<CreaturePackIconBehaviour>())
		{
			foreach(VisitorPack pack in config.packs)
			{
				// Relies on the icon's StoreItemBehaviour child already having MyStoreItem set.
				if(pack.id == icon.GetComponentInChildren<StoreItemBehaviour>().MyStoreItem.id)
					icon.VisitorPack 		= pack;
			}
		}
	}
	
	private void convertPacksToJSON()
	{
		// Dictionary<packID, Visitor[]>
		creaturePacks 						= new Dictionary<int, Visitor[]>();
		List<Visitor[]>	 creaturePackList	= new List<Visitor[]>();
		
		reader 								= new JsonReader(creaturePacksConfig.text);
		VisitorPackVO config 				= (VisitorPackVO)reader.Deserialize(typeof(VisitorPackVO));
		
		// pack configs
		VisitorPack[] packs 				= config.packs;


		foreach(TextAsset json in creaturePacksJSON)
		{
			// json configs
			reader 							= new JsonReader(json.text);
			VisitorsVO visitorsVO 			= (VisitorsVO)reader.Deserialize(typeof(VisitorsVO));
			// Only the visitors array is kept; which pack it belongs to is decided later from its
			// first entry's packID.
			creaturePackList.Add(visitorsVO.visitors);
		}

		for(int i = 0; i < packs.Length; i++)
		{
			foreach(Visitor[] list in creaturePackList)
			{
				// Each visitors array must hold at least one entry, and each pack id may match
				// only one array, because Dictionary.Add rejects a repeated key.
				if(packs[i].id == list[0].packID)
					creaturePacks.Add(packs[i].id, list);
			}
		}	
	}

	public int SelectedPack
	{
		get
		{
			return _selectedPack;
		}
		set
		{
			_selectedPack = value;
		}
	}
}
