/*
 * Boo-buck amounts tied to three terrometer tiers.
 */
using UnityEngine;

public class TerrometerConstants {

	public const int TIER_1_BOO_BUCKS = 10000;
	public const int TIER_2_BOO_BUCKS = 15000;
	public const int TIER_3_BOO_BUCKS = 17500;
}
