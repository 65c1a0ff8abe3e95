/*
 * Shows a score number with its icon: both start fully transparent, then PlayScoreAnimation
 * reveals them and moves them up, and they fade out together. Timing chains through iTween
 * callbacks: a 0.75 s value tween whose updates do nothing serves as a delay before FadeOutNumber
 * starts the 0.25 s fade. SetAmount relies on Awake having cached the text mesh.
 */
using System.Collections;
using UnityEngine;

public class StarScoreBehaviour : MonoBehaviour
{
	public tk2dSprite icon;
	private tk2dTextMesh textMesh;
	
	private Color fullAlpha = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	private Color noAlpha = new Color(1.0f, 1.0f, 1.0f, 0.0f);
	
	private void Awake()
	{
		// Requires a tk2dTextMesh on this object; each change to it is followed by Commit so the
		// mesh picks up the new text or color.
		textMesh = GetComponent<tk2dTextMesh>();
		textMesh.color = noAlpha;
		textMesh.Commit();
		icon.color = noAlpha;
		}
	
	private void Update()
	{
	}
	
	public void SetAmount(int amount)
	{
		// Groups digits and always prints at least one, e.g. 0 gives "0" and 1234567 gives
		// "1,234,567" under a culture that groups with commas.
		textMesh.text = amount.ToString("###,###,##0");
		textMesh.Commit();
		
	}
	
	public void PlayScoreAnimation() {
		Vector3 end = transform.localPosition;
		// Move us all the way up to the top of the screen
		end.y += 157;
		gameObject.MoveTo(end, 1.0f, iTween.EaseType.linear, true, true);
		
		// Unhide the star rating
		textMesh.color = fullAlpha;
		textMesh.Commit();
		icon.color = fullAlpha;
		
		Hashtable args = new Hashtable();
		args.Add("from", 0.0f);
		args.Add("to", 1.0f);
		args.Add("time", 0.75f);
		args.Add("ignoretimescale", true);
		args.Add("onupdate", "OnTimerUpdate");
		args.Add("oncomplete", "FadeOutNumber");
		iTween.ValueTo(gameObject, args);
	}
	
	private void OnTimerUpdate(float update) {
	}
	
	/// <summary>
	/// Fades text and icon together, since OnUpdate applies the tweened color to both.
	/// </summary>
	private void FadeOutNumber() {
		Hashtable args = new Hashtable();
		args.Add("from", fullAlpha);
		args.Add("to", noAlpha);
		args.Add("time", 0.25f);
		args.Add("onupdate", "OnUpdate");
		args.Add("onupdatetarget", gameObject);
		args.Add("ignoretimescale", true);
		iTween.ValueTo(gameObject, args);
	}
	
	private void OnUpdate(Color updatedColor) {
		textMesh.color = updatedColor;
		textMesh.Commit();
		icon.color = updatedColor;
	}
}
