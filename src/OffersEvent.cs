/*
 * Event names for offers being switched on or off. They are static fields rather than constants,
 * so they can be reassigned.
 */
using UnityEngine;
public class OffersEvent {

	public static string ENABLED = "ENABLED";
	
	public static string DISABLED = "DISABLED";
	
}
