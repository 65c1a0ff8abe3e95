/*
 * Event names for the slot machine: handle movement, starting and stopping reels, choosing a
 * result and cashing out. Each value equals its constant name.
 */
using UnityEngine;

public class SlotMachineEvent {
	public const string CHOOSE_RESULT = "CHOOSE_RESULT";
	public const string SLOT_MACHINE_READY = "SLOT_MACHINE_READY";
	public const string HANDLE_MOVE = "HANDLE_MOVE";
	public const string START_REELS = "START_REELS";
	public const string STOP_REEL = "STOP_REEL";
	public const string CASHOUT = "CASHOUT";
}
