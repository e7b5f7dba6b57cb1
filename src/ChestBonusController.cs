/*
 * Tracks a half-hour cooldown: the hours elapsed since a saved tick count decide whether the bonus
 * is available.
 */
using UnityEngine;
using System;

public static class ChestBonusController {

	private static double TIME_BONUS = 0.5f;
	
	public static bool HasChestBonus() {
		long ticks = SaveManager.BonusTicks;

		long ticks2 = DateTime.Now.Ticks;
		
		double h2 = new TimeSpan(ticks2 - ticks).TotalHours;
		
		// Example: saved 20 minutes ago gives about 0.33 h and false, while 30 minutes or more
		// gives true.
		return h2 >= TIME_BONUS;
	}


	public static void SavePlayReceiveHour() {
		SaveManager.BonusTicks = DateTime.Now.Ticks;
		SaveManager.Save();
	}
}
