/*
 * Config file name pieces and visitor type codes for the visitor editor; the enum values are fixed
 * explicitly from 0 to 3, so int casts keep their meaning.
 */
using UnityEngine;

public class VisitorEditorConstants {
	
	public static string CONFIG_PREFIX = "visitorConfig_";
	public static string CONFIG_EXTENSION = ".txt";
	public static string CONFIG_GUESTS = "guests";
	public static string CONFIG_GHOSTS = "ghosts";
	public static string CONFIG_INVESTIGATORS = "investigators";
	public static string CONFIG_MONSTERS = "monsters";

	public enum VISITOR_TYPES {
		GUEST=0,
		GHOST=1,
		INVESTIGATOR=2,
		SPECIAL=3
	};
}
