/*
 * White at full alpha and at zero alpha. These are mutable static fields, so an assignment
 * anywhere changes them for every user.
 */
using UnityEngine;

public class ColorConstants
{
	public static Color FULL_ALPHA = new Color( 1f, 1f, 1f, 1f );
	public static Color NO_ALPHA = new Color(1f, 1f, 1f, 0f);
}
