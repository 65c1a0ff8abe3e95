/// <summary>
/// Holds slot-machine odds as fractions summing to 1.0, the token cost per spin, and the prize
/// kinds.
/// </summary>
public class SlotMachineManager {

	public float winNothingHomie = 0.55f;
	public float winBooBucks25 = 0.2f;
	public float winBooBucks50 = 0.1f;
	public float winBooBucks100 = 0.05f;
	public float winTalisman = 0.1f;
	public int numTokensPerSpin = 1;
	
	public enum POSSIBLE_WINNINGS {
		BOO_BUCKS = 0,
		TALISMAN_TYPE1 = 1,
		TALISMAN_TYPE2 = 2,
		SPECIAL = 3,
		TOKENS = 4
	}
}
