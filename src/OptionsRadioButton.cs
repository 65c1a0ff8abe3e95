using UnityEngine;

/// <summary>
/// Toggle that shows its state through the showClicked object and reports id and new state.
/// </summary>
public class OptionsRadioButton : MonoBehaviour
{
	public GameObject showClicked;
	bool _clicked;
	public int id;
	string ON_SPRITE = "hhSlotLightOn";
	string OFF_SPRITE = "hhSlotLightOff";
	 

    /// <summary>
    /// Start is called on the frame when a script is enabled just before
    /// any of the Update methods is call the first time.
    /// </summary>
    void Start()
    {

    }

    /// <summary>
    /// Update is called every frame, if the MonoBehaviour is enabled.
    /// </summary>
    void Update()
    {

    }

    /// <summary>
    /// When one button(usually action button) gets clicked
    /// </summary>
    public void ButtonClick()
    {
		// switch state
		_clicked = !_clicked;
		
		// set sprite
		SetSprite(_clicked);
		
		Messenger<int,bool>.Broadcast(OptionsEvent.OPTIONS_RADIO_CLICK,id,_clicked,MessengerMode.DONT_REQUIRE_LISTENER);
    }
	
	public void SetSprite(bool state){
		tk2dSprite sprite = GetComponent<tk2dSprite>();
		if(state){
			showClicked.SetActive(true);
		}else{
			showClicked.SetActive(false);
		}
	}

    public bool clicked
    {
        // Setting this does not change the display; call SetSprite as well.
        set { _clicked = value; }
        get { return _clicked; }
    }
}
