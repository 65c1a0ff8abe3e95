/*
 * Shows one creature pack as a selectable icon: Awake finds its child text meshes, overlay and
 * button by name, Start fills the texts from VisitorPack and the store model, and a button release
 * plays the overlay animation and broadcasts this icon under "SELECT_CREATURE_PACK". The Selected
 * setter stores the flag and refreshes the PackSelected child only while the parent is active, and
 * OnEnable refreshes it again, so a value set while hidden appears on the next enable. VisitorPack
 * must be assigned before Start, since SetText reads its name, id and description.
 */
using UnityEngine;

public class CreaturePackIconBehaviour : MonoBehaviour
{

	private VisitorPack _visitorPack;
	private bool _selected;
	private bool isLocked;
	
	private GameObject selectedDisplay;
	private tk2dSprite sprSelectedOverlay;
	private tk2dTextMesh txtName;
	private tk2dTextMesh txtPrice;
	private tk2dTextMesh txtDesc;
	private tk2dButton btnSelect;

	// Use this for initialization
	void Awake ()
	{
		txtName = transform.Find ("txtName").gameObject.GetComponent<tk2dTextMesh> ();
		txtPrice = transform.Find ("txtPrice").gameObject.GetComponent<tk2dTextMesh> ();
		txtDesc = transform.Find ("txtDescription").gameObject.GetComponent<tk2dTextMesh> ();
		sprSelectedOverlay = transform.Find ("SelectedOverlay").GetComponent<tk2dSprite> ();
		selectedDisplay = transform.Find ("PackSelected").gameObject;
		btnSelect = gameObject.GetComponent<tk2dButton> ();
	}

	void Start ()
	{
		SetText ();
	}

	void OnEnable ()
	{
		// Paired with the removal in OnDisable, so repeated enable cycles keep just one handler
		// attached.
		btnSelect.ButtonUpEvent += SelectCreaturePack;
		updateSelectedDisplay ();
	}

	void OnDisable ()
	{
		btnSelect.ButtonUpEvent -= SelectCreaturePack;
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	private void SelectCreaturePack (tk2dButton src)
	{
		sprSelectedOverlay.animation.Play();
		Messenger<CreaturePackIconBehaviour>.Broadcast("SELECT_CREATURE_PACK", this, MessengerMode.DONT_REQUIRE_LISTENER);
	}

	/// <summary>
	/// Displays whether the creature pack is selected
	/// </summary>
	private void updateSelectedDisplay ()
	{
		selectedDisplay.SetActive (_selected);
	}

	/// <summary>
	/// Displays the name, price and description of the creature pack
	/// </summary>
	private void SetText ()
	{
		txtName.text = _visitorPack.name.ToUpper ();
		txtPrice.text = StoreModel.Instance.storeItemsVO.getCreaturePackById(_visitorPack.id).price;
		txtDesc.text = _visitorPack.description.ToUpper ();

		txtPrice.Commit ();
		txtName.Commit ();
		txtDesc.Commit ();
	}

	public VisitorPack VisitorPack {
		get {
			return _visitorPack;
		}
		set {
			_visitorPack = value;
		}
	}

	public bool Selected {
		get {
			return _selected;
		}
		set {
			_selected = value;
			if (gameObject.transform.parent.gameObject.active)
				updateSelectedDisplay ();
		}
	}

}
