/*
 * Fixed boo-buck amounts tied to one, two and three stars.
 */
using UnityEngine;

public class BooBucksConstants {

	public const int STAR_1_BOO_BUCKS = 1000;
	public const int STAR_2_BOO_BUCKS = 1500;
	public const int STAR_3_BOO_BUCKS = 2500;
}
