/*
 * Names of tile layers. LAYER_NAMES lists only the room, guest and ghost layers, not the
 * investigator or hotel character layers. As a static array, its entries can be changed at run
 * time.
 */
using UnityEngine;

public class TileLayerConstants {
	public const string ROOM_LAYER = "RoomLayer";
	public const string GUEST_LAYER = "GuestLayer";
	public const string GHOST_LAYER = "GhostLayer";
	public const string INVESTIGATOR_LAYER = "InvestigatorLayer";
	public const string HOTEL_CHARACTER_LAYER = "HotelCharacterLayer";

	public static string[] LAYER_NAMES = { ROOM_LAYER, GUEST_LAYER, GHOST_LAYER };
}
