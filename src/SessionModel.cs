using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// State of one run of the app, kept across scene loads and never saved: the chosen talisman and
/// hotel, the scene being left, the prompts switched off for this run and the stack of open
/// windows the back button closes.
/// </summary>
public class SessionModel {

	private Stack<GameObject> _openedWindowsToClose = new Stack<GameObject>();

	private Talisman.TYPE _talismanType;
	private int _hotelID;
	private string _currentScene;
	private bool _hasLost;

	private bool _developmentMode = false;
	private ChunkVO _developmentChunk;

	private bool _gpgsLoginDisabled = false;
	private bool _facebookPromptDisabled = false;

	private static SessionModel instance;

	private SessionModel() {
		// Every window with a BackBtnCloseBehaviour announces itself when it opens; it is popped
		// again when it closes.
		Messenger<GameObject>.AddListener(PopUpEvent.ADD_NEW_WINDOW_TO_QUEUE, OnAddNewWindowToQueue);
	}

	public static SessionModel Instance {
		get {
			if(instance == null) {
				instance = new SessionModel();
			}
			return instance;
		}
	}

	private void OnAddNewWindowToQueue(GameObject window) {
		_openedWindowsToClose.Push(window);
	}

	/// <summary>
	/// The scare meter's top value for a talisman id, e.g. a level3Threshold of 300 caps the scare
	/// at 300.
	/// </summary>
	public int GetTalismanTier3Threshold(int talismanId) {
		return talismanVO.GetTalismanInfoById(talismanId).level3Threshold;
	}

	public Stack<GameObject> openedWindowsToClose { get { return _openedWindowsToClose; } }

	/// <summary>
	/// The talisman data read into the profile by the level data reader.
	/// </summary>
	public TalismanVO talismanVO { get { return PlayerProfileModel.Instance.talismans; } }

	public Talisman.TYPE talismanType { get { return _talismanType; } set { _talismanType = value; } }

	public int hotelID { get { return _hotelID; } set { _hotelID = value; } }

	/// <summary>
	/// The scene being left for the "Empty" scene, which then loads the other of MainMenu and Game.
	/// </summary>
	public string CurrentScene { get { return _currentScene; } set { _currentScene = value; } }

	/// <summary>
	/// Set when a rewarded video is shown; the next Fuse ad request is then skipped once and clears
	/// it.
	/// </summary>
	public bool hasLost { get { return _hasLost; } set { _hasLost = value; } }

	/// <summary>
	/// With developmentMode on, the chunk manager hands out developmentChunk every time and the
	/// chunk editor button stays visible.
	/// </summary>
	public bool developmentMode { get { return _developmentMode; } }

	public ChunkVO developmentChunk { get { return _developmentChunk; } }

	public bool gpgsLoginDisabled { get { return _gpgsLoginDisabled; } set { _gpgsLoginDisabled = value; } }

	public bool facebookPromptDisabled { get { return _facebookPromptDisabled; } set { _facebookPromptDisabled = value; } }
}
