/*
 * Registers its game object with a window queue each time it is enabled, and on disable pops the
 * session's openedWindowsToClose stack unless CloseMe caused the close. CloseMe hands the close to
 * TargetObject by sending it MessageName.
 */
using UnityEngine;

public class BackBtnCloseBehaviour : MonoBehaviour
{
	public GameObject TargetObject;
	public string MessageName;
	
	private string MyName;
	
	private GameObject myObject;
	/// <summary>
	/// Set by CloseMe and cleared at the end of OnDisable, so it only affects the next disable.
	/// </summary>
	private bool closedWithBackBtn = false;
	
	private bool _isTweening = false;

    /// <summary>
    /// Called before the first frame update
    /// </summary>
    void Start()
    {
		
	}

    void Awake()
    {
		myObject = gameObject;
    }

    void OnEnable()
    {        
		Messenger<GameObject>.Broadcast(PopUpEvent.ADD_NEW_WINDOW_TO_QUEUE,myObject,MessengerMode.DONT_REQUIRE_LISTENER);
	}
	
	void OnDisable()
	{
		if(SessionModel.Instance.openedWindowsToClose.Count > 0 && !closedWithBackBtn)
			SessionModel.Instance.openedWindowsToClose.Pop();
		
		closedWithBackBtn = false;
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void CloseMe(){
		closedWithBackBtn =true;
		TargetObject.SendMessage(MessageName);
	}
	
	public bool isTweening {
		get{return _isTweening;}
		set { _isTweening = value; }
	}
}
