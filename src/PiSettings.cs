/*
 * Shared static state for sound, music, coins, scores, swaps and premium expiry; the tests expect
 * LocalStorage.Init to fill these fields from the save.
 */
using System;

public class PiSettings {
	public static bool sound;
	public static bool music;
	public static bool full_active;
	public static int type;
	public static int coins;
	public static int classic_score;
	public static int classic_high_score;
	public static int classic_swap;
	public static int marathon_score;
	public static int marathon_high_score;
	public static int marathon_swap;
	public static DateTime expire_at;
	public static string[] excluded_ids;
}
