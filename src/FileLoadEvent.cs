/*
 * Event name for the visitor data having loaded; the value equals its constant name.
 */
using UnityEngine;

public class FileLoadEvent {

	public const string LOADED_VISITORS = "LOADED_VISITORS";
}
