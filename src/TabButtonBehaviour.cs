/*
 * Turns a tk2dButton release into a SELECT_TAB broadcast that carries this tab. It shows or hides
 * the child "TabBG_selected" as the highlight.
 */
using UnityEngine;

public class TabButtonBehaviour : MonoBehaviour
{
	//****PRIVATE VARIABLES****
	private bool _isSelected;
	private GameObject _selectedDisplay;
	private tk2dButton myButton;

	//****METHODS****
	void Start()
	{
		isSelected = false;
	}

	void Awake()
	{
		// Awake runs before OnEnable, so myButton is set before the handler is attached.
		myButton = gameObject.GetComponent<tk2dButton>();
	}

	void OnEnable()
	{
		myButton.ButtonUpEvent += handleSelectedTab;

		_selectedDisplay = transform.Find("TabBG_selected").gameObject;
		SetSelected(false);
	}

	void OnDisable()
	{
		myButton.ButtonUpEvent -= handleSelectedTab;
	}
	
	// Update is called once per frame
	void Update()
	{
	}

	/// <summary>
	/// isSelected only stores a flag; SetSelected drives the highlight without touching it.
	/// </summary>
	public bool isSelected
	{
		get
		{
			return _isSelected;}
		set
		{
			_isSelected = value;
		}
	}

	void handleSelectedTab(tk2dButton src)
	{
		Messenger<TabButtonBehaviour>.Broadcast("SELECT_TAB", this, MessengerMode.DONT_REQUIRE_LISTENER);
	}

	public void SetSelected( bool selected)
	{
		_selectedDisplay.renderer.enabled = selected;
	}


}
