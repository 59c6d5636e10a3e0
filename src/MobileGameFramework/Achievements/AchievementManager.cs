/*
 * Singleton that owns the game's achievements, keyed by internal config id. Init picks a handler
 * for the current platform, builds one entry per configured achievement with that platform's ID,
 * and starts the handler's load. The load result copies progress and texts onto matching entries,
 * sets achievementsLoaded and raises OnAchievementsLoadedEvent. Until then, UpdateAchievement does
 * nothing and GetAchievement returns null.
 */
using UnityEngine;
using System.Collections.Generic;
using MobileGameFramework;

namespace MobileGameFramework.Achievements
{
	public class AchievementManager
	{
		private AchievementManager() { }
		private static readonly AchievementManager _instance = new AchievementManager();
		public static AchievementManager instance
		{
			get { return _instance; }
		}

		public delegate void AchievementEventHandler();
		public event AchievementEventHandler OnAchievementsLoadedEvent;
		public bool achievementsLoaded { get; private set; }

		private Dictionary<string, System.Func<IAchievementHandler>> handler;
		private AchievementConfiguration configuration;
		private IAchievementHandler achievementHandler;

		private Dictionary<string, Achievement> achievements;


		public void Init(AchievementConfiguration configuration)
		{
			this.configuration = configuration;

			achievementsLoaded = false;

			handler = new Dictionary<string, System.Func<IAchievementHandler>>();
			handler.Add(CurrentPlatform.IOS, HandlerCreator<AchievementHandlerAppleGameCenter>.Create);
			handler.Add(CurrentPlatform.ANDROID, HandlerCreator<AchievementHandlerGooglePlay>.Create);
			handler.Add(CurrentPlatform.FIREOS, HandlerCreator<AchievementHandlerAmazonGameCircle>.Create);
			handler.Add(CurrentPlatform.EDITOR, HandlerCreator<AchievementHandlerUnityEditor>.Create);

			// CurrentPlatform only yields the four registered keys, so this lookup always finds a
			// handler. The Apple and editor handlers read achievementConfigurations while loading,
			// which is why it is assigned here, before handler Init.
			achievementHandler = handler[CurrentPlatform.instance.platform]();
			if(CurrentPlatform.instance.platform == CurrentPlatform.IOS)
			{
				AchievementHandlerAppleGameCenter apple = (AchievementHandlerAppleGameCenter)achievementHandler;
				apple.achievementConfigurations = configuration.achievementData;
			}
			else if(CurrentPlatform.instance.platform == CurrentPlatform.EDITOR)
			{
				AchievementHandlerUnityEditor editor = (AchievementHandlerUnityEditor)achievementHandler;
				editor.achievementConfigurations = configuration.achievementData;
			}

			// This must run before handler Init, because the editor handler calls back
			// synchronously and that callback walks the achievements dictionary.
			CreateAchievementDict();

			achievementHandler.Init(OnAchievementsLoadedResponse);
		}

		
		public void ShowAchievementUI()
		{
			achievementHandler.ShowAchievements();
		}

		/// <summary>
		/// With addValues, the value is added to the stored progress: a stored 30 plus 20 reports
		/// 50. The new value is always sent to the platform but kept locally only for incremental
		/// achievements. An unknown id throws from GetAchievement.
		/// </summary>
		public void UpdateAchievement(string id, double value, bool addValues = false)
		{
			if(!achievementsLoaded)
			{
				return;
			}
			Achievement achievement = GetAchievement(id);

			if(addValues)
			{
				value = value + achievement.progressPercent;
			}

			achievementHandler.UpdateAchievement(achievements[id].platformSpecificID, value);
			if(achievement.isIncremental)
			{
				achievement.progressPercent = value;
			}
		}

		public Achievement GetAchievement(string id)
		{
			if(!achievementsLoaded)
			{
				return null;
			}

			// An unknown id throws ArgumentException, and an entry whose platform ID is the empty
			// string throws MissingValueInConfigurationException.
			if(!achievements.ContainsKey(id))
			{
				throw new System.ArgumentException("Achievement for " + id + " not found. Check AchievementsConfiguration.", "id");
			}
			if(achievements[id].platformSpecificID == string.Empty)
			{
				throw new MissingValueInConfigurationException("No platformSpecificID found for achievement " + id + ". Check AchievementsConfiguration.");
			}

			return achievements[id];
		}

		private void OnAchievementsLoadedResponse(Achievement[] loadedAchievements)
		{
			foreach(Achievement newAchievement in loadedAchievements)
			{
				// Migrate total steps achievement IF steps are less than achievement progress
				if(newAchievement.platformSpecificID == "CgkIwqbJ4YgXEAIQAQ" ||
				   newAchievement.platformSpecificID == "com.brivavel.ruinsahead.total_steps_2")
				{
				    // Percent is turned into steps with the settings constant: 25 percent with a
				    // constant of 400 gives 100 steps. The cast truncates fractions, and the
				    // stored total is only ever raised.
				    int updatedSteps = (int)((newAchievement.progressPercent / 100) * Settings.ACHIEVEMENT_TOTAL_STEPS_2_COUNT);
				    if (PlayerPrefs.GetInt(PlayerPrefsKeys.StepsTotal) < updatedSteps)
				    {
				        PlayerPrefs.SetInt(PlayerPrefsKeys.StepsTotal, updatedSteps);
				    }
				}

				// Every stored entry with this platform ID gets the loaded values, so entries
				// sharing an ID stay in step. Loaded items with no matching entry are ignored.
				foreach (KeyValuePair<string, Achievement> storedEntry in achievements)
				{
					if(storedEntry.Value.platformSpecificID == newAchievement.platformSpecificID)
					{
						storedEntry.Value.title = newAchievement.title;
						storedEntry.Value.descriptionLocked = newAchievement.descriptionLocked;
						storedEntry.Value.descriptionUnlocked = newAchievement.descriptionUnlocked;
						storedEntry.Value.progressPercent = newAchievement.progressPercent;
						storedEntry.Value.isIncremental = newAchievement.isIncremental;
					}
				}
			}
			
			achievementsLoaded = true;

			if(OnAchievementsLoadedEvent != null)
			{
				OnAchievementsLoadedEvent();
			}
		}

		private void CreateAchievementDict()
		{
			achievements = new Dictionary<string, Achievement>();

			foreach(AchievementConfigurationData data in configuration.achievementData)
			{
				Achievement achievement = new Achievement();

				string platform = CurrentPlatform.instance.platform;
				if(platform == CurrentPlatform.IOS)
				{
					achievement.platformSpecificID = data.idApple;
				}
				else if(platform == CurrentPlatform.ANDROID)
				{
					achievement.platformSpecificID = data.idGoogle;
				}
				else if(platform == CurrentPlatform.FIREOS)
				{
					achievement.platformSpecificID = data.idAmazon;
				}
				else if(platform == CurrentPlatform.EDITOR)
				{
					achievement.platformSpecificID = data.idApple;
				}

				// Dictionary.Add throws ArgumentException when two configuration entries share an
				// internal id.
				achievements.Add(data.id, achievement);
			}
		}
	}
}
