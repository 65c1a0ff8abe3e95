/*
 * Event names for talismans: select, apply, complete, purchase, getting more and tab selection.
 * The values are plain words with no class prefix.
 */
using UnityEngine;

public class TalismanEvent {
	public const string APPLY = "APPLY";
	public const string COMPLETE = "COMPLETE";
	public const string SELECT = "SELECT";
	public const string GET_MORE = "GET_MORE";
	public const string PURCHASE = "PURCHASE";
	public const string TAB_SELECT = "TAB_SELECT";
}
