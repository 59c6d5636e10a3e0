/*
 * Base achievement handler over Unity's Social API. Init stores the caller's callback and
 * authenticates. A successful first authentication loads progress entries, which become
 * Achievement objects in loadedAchievements. A description request then fills in their titles and
 * texts by matching IDs, and only after that is the callback called with the array. Subclasses
 * change the backend or the way progress entries are converted, but they share this chain.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using MobileGameFramework;

namespace MobileGameFramework.Achievements
{
    // Achievement Handler for all Platforms that use Unity's Social Interface as middleware
    public class AchievementHandlerUnitySocial : IAchievementHandler
    {
        protected Action<Achievement[]> OnAchievementsLoadedCallback;
        protected Achievement[] loadedAchievements;

        /// <summary>
        /// This is set on the first successful authentication, and later authentication callbacks
        /// return early so achievements are not loaded twice.
        /// </summary>
        protected bool userAuthenticated;

        public virtual void Init(Action<Achievement[]> callback)
        {
            OnAchievementsLoadedCallback = callback;
            Social.localUser.Authenticate(OnAuthenticationFinished);
        }

        public virtual void ShowAchievements()
        {
            Social.ShowAchievementsUI();
        }

        public virtual void UpdateAchievement(string id, double value)
        {
            // Progress is passed through unchanged. The result is only logged, so callers see
            // neither success nor failure.
            Social.ReportProgress(id, value, (bool result) =>
            {
                if (result)
                {
                    UnityEngine.Debug.Log("Successfully reported achievement progress");
                }
                else
                {
                    UnityEngine.Debug.Log("Failed to report achievement");
                }
            });
        }

        protected virtual void OnAuthenticationFinished(bool success)
        {
            if (userAuthenticated)
            {
                return;
            }

            if (success)
            {
                userAuthenticated = true;
                Social.LoadAchievements(OnAchievementsLoaded);
            }
            else
            {
                // On failure nothing is loaded and the stored callback is never called, so
                // AchievementManager's achievementsLoaded stays false.
                userAuthenticated = false;
            }
        }


        protected virtual void OnAchievementsLoaded(IAchievement[] unityAchievements)
        {
            // No entries: the callback gets an empty array, so the caller still has its answer.
            if (unityAchievements.Length == 0)
            {
                UnityEngine.Debug.Log("Error: no achievements found");
                OnAchievementsLoadedCallback(new Achievement[0]);
                return;
            }
            else
            {
                // The array is rebuilt on each load and replaces the results of any earlier load.
                loadedAchievements = new Achievement[unityAchievements.Length];

                for (int i = 0; i < unityAchievements.Length; i++)
                {
                    Achievement achievement = new Achievement();
                    achievement.platformSpecificID = unityAchievements[i].id;
                    
                    achievement.isIncremental = true;   // even Game Center non incremental achievements return values > 0% or < 100%
                    achievement.progressPercent = unityAchievements[i].percentCompleted;

                    loadedAchievements[i] = achievement;
                }

                Social.LoadAchievementDescriptions(OnAchievementDescriptionsLoaded);
            }
        }

        /// <summary>
        /// Descriptions whose id matches no loaded entry are skipped, and entries without a
        /// description keep null texts. The callback receives the same array that was filled here.
        /// </summary>
        protected virtual void OnAchievementDescriptionsLoaded(IAchievementDescription[] unityAchievements)
        {
            foreach (IAchievementDescription unityAchievement in unityAchievements)
            {
                Achievement achievement = FindAchievementForPlatformSpecificID(unityAchievement.id);
                if (achievement != null)
                {
                    achievement.title = unityAchievement.title;
                    achievement.descriptionUnlocked = unityAchievement.achievedDescription;
                    achievement.descriptionLocked = unityAchievement.unachievedDescription;
                }
            }

            OnAchievementsLoadedCallback(loadedAchievements);
        }

        /// <summary>
        /// Linear search by platform ID that returns the first match or null. When IDs are
        /// duplicated, only the first entry gets the texts.
        /// </summary>
        protected virtual Achievement FindAchievementForPlatformSpecificID(string id)
        {
            foreach (Achievement achievement in loadedAchievements)
            {
                if (achievement.platformSpecificID == id)
                {
                    return achievement;
                }
            }
            return null;
        }
    }
}
