/*
 * Serializable ID table that maps one internal id per achievement to its Apple, Google and Amazon
 * IDs, held on a scene component.
 */
using UnityEngine;
using MobileGameFramework;

namespace MobileGameFramework.Achievements
{
	[System.Serializable]
	public class AchievementConfigurationData
	{
		public string id;	// your internal id to identify your achievements

		public string idApple;
		public string idGoogle;
		public string idAmazon;
	}

	public class AchievementConfiguration : MonoBehaviour
	{
		public AchievementConfigurationData[] achievementData;
	}
}
