using UnityEngine;

/// <summary>
/// Names of the store messages.
/// </summary>
public class StoreEvent {
	public const string STORE_OPEN = "STORE_OPEN";
	public const string STORE_CLOSE = "STORE_CLOSE";
	public const string STORE_PURCHASE = "STORE_PURCHASE";
}
