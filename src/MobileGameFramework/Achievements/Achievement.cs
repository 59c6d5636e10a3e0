/*
 * Plain data holder for one achievement: its platform ID, its texts and its progress in percent.
 */
using UnityEngine;

namespace MobileGameFramework.Achievements
{
	public class Achievement
	{
		public string platformSpecificID;
		public string title;
		public string descriptionUnlocked;
		public string descriptionLocked;

		public double progressPercent;
	
		public bool isIncremental;
	}
}
