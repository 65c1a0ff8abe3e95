using System.Collections.Generic;

using UnityEngine;

using JsonFx.Json;

//Loads the relevant visitor VOs
public class CharacterPackManager
{
	public const string VISITOR_ASSETS_DIRECTORY = "JSONAssets/visitors/";

	public const string PACK_CONFIG_FILENAME = "visitorPackConfig";

	public const string AREA_OF_EFFECT_FILENAME = "areaOfEffects";

	//Contains the data mapping for the character packs
	private VisitorPackVO visitorPacks;

	//Contains the mulitiple visitor VOs needed for this level
	private List<VisitorsVO> visitorVOs;

	//Keeps track of how many visitors are in this game
	private int numberOfVisitors = 0;

	private bool _developmentMode = false;

	/// <summary>
	/// Everything loads in the constructor. GameModel.HotelID, GameModel.selectedCharacterPack and
	/// PlayerProfileModel.currentLevel must be set before construction.
	/// </summary>
	public CharacterPackManager()
	{
		LoadCharacterPacks();
	}

	private void LoadCharacterPacks()
	{
		int selectedCharacterPackId = GameModel.Instance.selectedCharacterPack;
		//Load the character pack mapping configuration
		JsonReader jsonReader;

		TextAsset textAsset = AssetLoaderUtil.LoadTextAsset(VISITOR_ASSETS_DIRECTORY + PACK_CONFIG_FILENAME);
		jsonReader = new JsonReader(textAsset.text);
		visitorPacks = (VisitorPackVO)jsonReader.Deserialize(typeof(VisitorPackVO));

		visitorVOs = new List<VisitorsVO>();


		//Go through each character pack and load the JSON configuration file based on
		//the id/hotelID settings
		for (int i = 0; i < visitorPacks.packs.Length; i++)
		{

		    // A pack is loaded if it is common, or if it is selectable and matches the chosen pack
		    // id, or if it belongs to the current hotel. A pack meeting several of these is still
		    // loaded only once.
		    if (visitorPacks.packs[i].isCommon 
				|| (visitorPacks.packs[i].selectable  && visitorPacks.packs[i].id == GameModel.Instance.selectedCharacterPack )
			    || visitorPacks.packs[i].hotelID == GameModel.Instance.HotelID)
			{
			    textAsset = AssetLoaderUtil.LoadTextAsset(VISITOR_ASSETS_DIRECTORY + visitorPacks.packs[i].filename);
			    jsonReader = new JsonReader(textAsset.text);

			    //Add the visitor VO
			    visitorVOs.Add((VisitorsVO)jsonReader.Deserialize(typeof(VisitorsVO)));
				// Running total used to size the merged array exactly. Example: packs of 4 and 6
				// visitors give 10 slots.
				numberOfVisitors += visitorVOs[visitorVOs.Count - 1].visitors.Length;

			}
		}

		//Read in the area of effect json
		textAsset = AssetLoaderUtil.LoadTextAsset(VISITOR_ASSETS_DIRECTORY + AREA_OF_EFFECT_FILENAME);
		jsonReader = new JsonReader(textAsset.text);
		// The area-of-effect file goes in last and its visitors are not counted, because the merge
		// takes only its areaofeffects.
		visitorVOs.Add((VisitorsVO)jsonReader.Deserialize(typeof(VisitorsVO)));

		MergeAllVisitorVOs();

	}

	//Merges the multiple visitor VO into a single vo for easier indexing
	private void MergeAllVisitorVOs()
	{
		VisitorsVO mergedVO = new VisitorsVO();
		mergedVO.visitors = new Visitor[numberOfVisitors];

		int visitorArrayIndex = 0; 
		for (int i = 0; i < visitorVOs.Count; i++)
		{
			// A VO carrying areaofeffects contributes only those, and its visitors are skipped. If
			// several VOs carry them, the last one wins.
			if(visitorVOs[i].areaofeffects != null)
			{
				mergedVO.areaofeffects = visitorVOs[i].areaofeffects;
			}
			else
			{
				for (int k = 0; k < visitorVOs[i].visitors.Length; k++)
				{
					mergedVO.visitors[visitorArrayIndex] = (visitorVOs[i].visitors[k]);
					visitorArrayIndex++;
				}
			}
			
		}

		if(_developmentMode == false)
		{
			MappingModel.Instance.visitorsVO = mergedVO;

			// A null frequency leaves the pack's own visitor frequencies unchanged.
			if(PlayerProfileModel.Instance.currentLevel.guestTypeFrequency !=null)
			{			
            	MappingModel.Instance.visitorsVO.setAllVisitorFrequency("GUEST", PlayerProfileModel.Instance.currentLevel.guestTypeFrequency);
			}

			if(PlayerProfileModel.Instance.currentLevel.ghostTypeFrequency !=null)
			{			
        	    MappingModel.Instance.visitorsVO.setAllVisitorFrequency("GHOST", PlayerProfileModel.Instance.currentLevel.ghostTypeFrequency);
        	}
			if(PlayerProfileModel.Instance.currentLevel.investigatorTypeFrequency !=null)
			{			
        	    MappingModel.Instance.visitorsVO.setAllVisitorFrequency("INVESTIGATOR", PlayerProfileModel.Instance.currentLevel.investigatorTypeFrequency);
        	}

            // Effects are updated after the frequency overrides. Brushes load last, once the
            // merged VO is in MappingModel.
            MappingModel.Instance.visitorsVO.updateVisitorEffectsAfterLoad();
			MappingModel.Instance.LoadBrushes();
		}
		else
		{
		}

	}
}
