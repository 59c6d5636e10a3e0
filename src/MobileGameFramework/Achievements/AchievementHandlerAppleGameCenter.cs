using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using MobileGameFramework;

namespace MobileGameFramework.Achievements
{
    // Handler for AppleGameCenter with support for incremental achievements
	public class AchievementHandlerAppleGameCenter : AchievementHandlerUnitySocial
    {
		//necessary since GameCenter doesn't return all achievements when called with "Social.LoadAchievements()"
		public AchievementConfigurationData[] achievementConfigurations { private get; set; }

		public override void Init(System.Action<Achievement[]> callback)
		{
			OnAchievementsLoadedCallback = callback;
			Social.localUser.Authenticate(OnAuthenticationFinished);
		}


		/// <summary>
		/// Builds one entry per configured achievement: reported ones first, then configured ones
		/// Game Center did not return.
		/// </summary>
		protected override void OnAchievementsLoaded(IAchievement[] unityAchievements)
		{
			//process all unlocked achievements
			List<string> unityAchievementsIDs = new List<string>();
			// Sized from the configuration, so more reported achievements than configured ones
			// overflow this array.
			loadedAchievements = new Achievement[achievementConfigurations.Length];
			for(int i = 0; i < unityAchievements.Length; i++)
			{
				Achievement achievement = new Achievement();
				unityAchievementsIDs.Add(unityAchievements[i].id);

				achievement.platformSpecificID = unityAchievements[i].id;
            	achievement.isIncremental = true;   // even Game Center non incremental achievements return values > 0% or < 100%
				achievement.progressPercent = unityAchievements[i].percentCompleted;

				loadedAchievements[i] = achievement;
			}

			//process all locked achievements
			if(unityAchievements.Length != achievementConfigurations.Length)
			{
				int achievementLength = unityAchievements.Length;
				foreach(AchievementConfigurationData configData in achievementConfigurations)
				{
					if(unityAchievementsIDs.Contains(configData.idApple) == false)
					{
						Achievement achievement = new Achievement();

						achievement.platformSpecificID = configData.idApple;
						achievement.isIncremental = true;   // even Game Center non incremental achievements return values > 0% or < 100%
						achievement.progressPercent = 0.0;

						// Continues filling right after the reported entries; slots stay null if
						// some reported ids are not configured.
						loadedAchievements[achievementLength] = achievement;
						achievementLength++;
					}
				}
			}

			Social.LoadAchievementDescriptions(OnAchievementDescriptionsLoaded);
		}
	}
}
