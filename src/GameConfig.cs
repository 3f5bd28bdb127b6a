/*
 * Game-wide constants for stage, vehicle, weapon, energy and store limits, plus a lookup of gems
 * granted per in-app purchase pack.
 */
using UnityEngine;


public class GameConfig{

	/// <summary>
	/// The two arrays are parallel: the pack name at an index gets the gem count at the same index.
	/// </summary>
	public static readonly string[] IAP_PACK_NAMES = new string[] { "PACK01", "PACK02", "PACK03", "PACK04", "PACK05", "PACK06", "STARTER_PACK" };
	public static readonly int[] IAP_PACK_GEM_RECEIVES = new int[] { 75, 200, 450, 1000, 3000, 7500, 150 };     

	public const int NUM_STAGE = 6;

    public const int MAX_PLAYER_LEVEL = 100;

    public const int NUM_VEHICLE = 6;
    public const int NUM_VEHICLE_COLOR = 8;

    public const int MAX_PICKUP_LEVEL = 10;

    public const float QUAD_SIZE = 8;

    public const int WEAPON_MAX_LEVEL = 10;

    public const int LEADERBOARDS_NUM = 20;

    public const int NUM_TO_SHOW_RATE_US = 12;

    public const int MAX_ENERGY = 5;
    public const int TIME_PER_ENERGY = 15;
    public const int TIME_SPEEDUP_ENERGY = 4;

    public const float MIN_SENSIVITY = 2.5f;
    public const float MAX_SENSIVITY = 3f;

    public const string IAP_STARTER_PACK = "STARTER_PACK";


    /// <summary>
    /// Scans every pack name and returns the matching gem count; "PACK03" gives 450. An unknown
    /// name falls back to the first pack's 75 gems.
    /// </summary>
    public static int GetIAPGemReceive(string pack)
	{
		int gem = IAP_PACK_GEM_RECEIVES [0];
		for (int i = 0; i < IAP_PACK_NAMES.Length; i++) {
			if (pack == IAP_PACK_NAMES [i]) {
				gem = IAP_PACK_GEM_RECEIVES [i];
			}
		} 
		return gem;
	}
}
