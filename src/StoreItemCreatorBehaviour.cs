using UnityEngine;

/// <summary>
/// Holds no behaviour yet; kept as a component type.
/// </summary>
public class StoreItemCreatorBehaviour : MonoBehaviour {
}
