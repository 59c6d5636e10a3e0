/*
 * Achievement handler for Google Play Games: it activates that platform as Unity's Social backend
 * and authenticates, and on load it turns each entry into an Achievement before the base class
 * fills in titles and descriptions.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using MobileGameFramework;

using GooglePlayGames;

namespace MobileGameFramework.Achievements
{
	public class AchievementHandlerGooglePlay : AchievementHandlerUnitySocial
    {
		public override void Init(System.Action<Achievement[]> callback)
		{
			OnAchievementsLoadedCallback = callback;
            Social.Active = GooglePlayGames.PlayGamesPlatform.Instance;
            GooglePlayGames.PlayGamesPlatform.Activate();
            Social.localUser.Authenticate(OnAuthenticationFinished);
		}

		protected override void OnAchievementsLoaded(IAchievement[] unityAchievements)
		{
			// With no achievements the load callback gets an empty array.
			if(unityAchievements.Length == 0)
			{
				Debug.Log("No achievements found");
				OnAchievementsLoadedCallback(new Achievement[0]);
				return;
			}
			else
			{
				Debug.Log("Got " + unityAchievements.Length + " achievements");
                loadedAchievements = new Achievement[unityAchievements.Length];
				for (int i = 0; i < unityAchievements.Length; i++)
				{
                    Debug.Log("ACHIEVEMENT: " + unityAchievements[i].id);
					Achievement achievement = new Achievement();

					achievement.platformSpecificID = unityAchievements[i].id;

					// A NaN percentCompleted marks a non-incremental achievement here, so its
					// progress comes from the completed flag alone: 100 when done, 0 otherwise.
					if(double.IsNaN(unityAchievements[i].percentCompleted))
					{
						achievement.isIncremental = false;
						if(unityAchievements[i].completed){
							achievement.progressPercent = 100f;
						}else{
							achievement.progressPercent = 0f;
						}
					}
					else
					{
						achievement.isIncremental = true;
						achievement.progressPercent = unityAchievements[i].percentCompleted;
					}

					loadedAchievements[i] = achievement;
				}

				// Titles and texts come in a second request, and the base handler matches them by
				// ID and only then calls the load callback.
				Social.LoadAchievementDescriptions(OnAchievementDescriptionsLoaded);
			}
		}
	}
}
