/*
 * A MonoBehaviour with no members, so attaching it adds no behaviour.
 */
using UnityEngine;
using JsonFx.Json;

public class VisitorEditorBehaviour : MonoBehaviour {
}
