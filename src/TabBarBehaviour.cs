/*
 * Keeps one screen visible for the tab bar, with tabs[i] paired to screens[i]. A SELECT_TAB
 * message from a tab button switches to the matching screen and moves the highlight. The
 * subscription lives only while the bar is enabled, and a count mismatch between tabs and screens
 * is only logged.
 */
using UnityEngine;

public class TabBarBehaviour : MonoBehaviour
{
	//****PUBLIC VARIABLES****
	public TabButtonBehaviour[] tabs;
	public GameObject[] screens;
	
	//****PRIVATE VARIABLES****
	private TabButtonBehaviour _selectedTab;
	private int currentScreen = 0;
	
	//****METHODS****
	void Awake()
	{
		
	}
	
	void OnEnable()
	{
		foreach(GameObject go in screens)
		{
			go.SetActive(false);
		}

		// Re-enabling restores the last chosen screen, since currentScreen keeps its value across
		// a disable.
		screens[currentScreen].SetActive(true);

		Messenger<TabButtonBehaviour>.AddListener("SELECT_TAB", TabButtonSelected);
	}
	
	void OnDisable()
	{
		Messenger<TabButtonBehaviour>.RemoveListener("SELECT_TAB",TabButtonSelected);
	}
	
	// Start is called once before the first execution of Update after the MonoBehaviour is created
	void Start()
	{
		if( tabs.Length != screens.Length )
		{
			Debug.LogWarning( "TAB BAR WARNING: Missmatch in number of tabs "+tabs.Length+"  and screens "+screens.Length );
		}

		// The first tab starts highlighted, whatever currentScreen holds.
		_selectedTab = gameObject.GetComponent<TabBarBehaviour>().tabs[0];
		_selectedTab.SetSelected(true);
	}
	
	// Update is called once per frame
	void Update()
	{

	}

	void TabButtonSelected(TabButtonBehaviour tbb)
	{
		// A button not in tabs yields -1, which changeScreen ignores, but the highlight still
		// moves to that button.
		changeScreen(getIndexForButton(tbb));
		_selectedTab.SetSelected(false);
		tbb.SetSelected(true);
		_selectedTab = tbb;
	}

	void changeScreen(int screenIndex, bool hide = false)
	{
		if( currentScreen == screenIndex)
		{
		}
		else if( screenIndex > -1 && screenIndex < screens.Length)
		{
			// The new screen is activated before the old one is hidden. Asking for the current
			// index, or an index out of range, changes nothing.
			screens[screenIndex].SetActive(true);
			screens[currentScreen].SetActive(false);
			currentScreen = screenIndex;
		}
	}

	int getIndexForButton( TabButtonBehaviour but )
	{
		int index = -1;

		for(int i = 0; i< tabs.Length; i++)
		{
			if(but == tabs[i])
			{
				index = i;
				break;
			}
		}
		return index;
	}

}
