using UnityEngine;
using System.Globalization;

/// <summary>
/// Colours written as hex text: "RRGGBB", or "RRGGBBAA" with alpha; a leading '#' is allowed.
/// </summary>
public class HexConverter {

	public static Color HexToColor(string hex) {
		hex = hex.TrimStart('#');

		float r = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber) / 255.0f;
		float g = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber) / 255.0f;
		float b = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber) / 255.0f;
		float a = 1.0f;
		if(hex.Length >= 8) {
			a = byte.Parse(hex.Substring(6, 2), NumberStyles.HexNumber) / 255.0f;
		}

		return new Color(r, g, b, a);
	}
}
