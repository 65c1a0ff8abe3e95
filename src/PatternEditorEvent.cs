/*
 * Message names shared by the pattern editor's palette buttons, section buttons and pattern
 * container.
 */
using UnityEngine;

public class PatternEditorEvent {

	public static string PALLETTE_BUTTON_CLICK = "PALLETTE_BUTTON_CLICK";
	public static string PATTERN_SECTION_CLICK = "PATTERN_SECTION_CLICK";
	public static string UPDATE_PATTERN = "UPDATE_PATTERN";
}
