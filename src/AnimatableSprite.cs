using UnityEngine;

/// <summary>
/// Holds a colour and a scale that animations and tweens can drive, and shows them on the tk2d
/// sprite on the same object: each frame a changed value is applied, and ColorSprite applies the
/// colour at once.
/// </summary>
public class AnimatableSprite : MonoBehaviour {

	public Color spriteColor = Color.white;
	public Vector3 spriteScale = Vector3.one;

	private tk2dBaseSprite _sprite;
	private bool _shown = false;
	private Color _shownColor;
	private Vector3 _shownScale;

	void Update() {
		if(!_shown || spriteColor != _shownColor) {
			ColorSprite();
		}
		if(!_shown || spriteScale != _shownScale) {
			ScaleSprite();
		}
		_shown = true;
	}

	public void ColorSprite() {
		sprite.color = spriteColor;
		_shownColor = spriteColor;
	}

	private void ScaleSprite() {
		sprite.scale = spriteScale;
		_shownScale = spriteScale;
	}

	private tk2dBaseSprite sprite {
		get {
			if(_sprite == null) {
				_sprite = GetComponent<tk2dBaseSprite>();
			}
			return _sprite;
		}
	}
}
