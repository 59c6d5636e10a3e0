/*
 * Editor handler that builds one locked Achievement per configured entry, using the Apple ID and
 * numbered debug texts, and returns them at once.
 */
using System;
using MobileGameFramework;

namespace MobileGameFramework.Achievements
{
    // Handler for interference with Unity's Editor and our Editor Settings Panel for achievements
    public class AchievementHandlerUnityEditor : IAchievementHandler
    {
        public AchievementConfigurationData[] achievementConfigurations { private get; set; }
        
        /// <summary>
        /// achievementConfigurations must be set before this call because it is read here;
        /// AchievementManager sets it. The callback runs synchronously, before Init returns.
        /// </summary>
        public void Init(Action<Achievement[]> callback)
        {
            Achievement[] loadedAchievements = new Achievement[achievementConfigurations.Length];
            for (int i = 0; i < achievementConfigurations.Length; i++)
            {
                AchievementConfigurationData data = achievementConfigurations[i];
                Achievement achiev = new Achievement();
                achiev.platformSpecificID = data.idApple;
                achiev.isIncremental = true; 
                achiev.progressPercent = 0.0;
                achiev.title = "Debug Tile " + i;
                achiev.descriptionUnlocked = "[Unlocked] Debug Description " + i;
                achiev.descriptionLocked = "[Locked] Debug Description " + i;

                loadedAchievements[i] = achiev;
            }
            
            callback(loadedAchievements);
        }

        public void ShowAchievements()
        {
            UnityEngine.Debug.Log("No Achievement UI available in Editor");
        }

        /// <summary>
        /// Reports nothing, so progress in the editor changes only through AchievementManager's
        /// local copy.
        /// </summary>
        public void UpdateAchievement(string id, double value)
        {
    
        }
    }
}
