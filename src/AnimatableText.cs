using UnityEngine;

/// <summary>
/// Holds a colour and a scale that animations and tweens can drive, and shows them on the tk2d
/// text mesh on the same object: each frame a changed value is applied, and ColorText and
/// ScaleText apply theirs at once.
/// </summary>
public class AnimatableText : MonoBehaviour {

	public Color textColor = Color.white;
	public Vector3 textScale = Vector3.one;

	private tk2dTextMesh _text;
	private bool _shown = false;
	private Color _shownColor;
	private Vector3 _shownScale;

	void Update() {
		if(!_shown || textColor != _shownColor) {
			ColorText();
		}
		if(!_shown || textScale != _shownScale) {
			ScaleText();
		}
		_shown = true;
	}

	public void ColorText() {
		text.color = textColor;
		text.Commit();
		_shownColor = textColor;
	}

	public void ScaleText() {
		text.scale = textScale;
		text.Commit();
		_shownScale = textScale;
	}

	private tk2dTextMesh text {
		get {
			if(_text == null) {
				_text = GetComponent<tk2dTextMesh>();
			}
			return _text;
		}
	}
}
