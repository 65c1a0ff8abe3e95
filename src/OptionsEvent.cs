/*
 * Event names for the options screen's OK action and radio clicks; each value equals its constant
 * name.
 */
using UnityEngine;

public class OptionsEvent
{
	public const string OPTIONS_OK = "OPTIONS_OK";
	public const string OPTIONS_RADIO_CLICK = "OPTIONS_RADIO_CLICK";
}
