using System;

namespace MobileGameFramework.Achievements
{
	public interface IAchievementHandler
	{
		/// <summary>
		/// Init hands the achievements to its callback and returns nothing.
		/// </summary>
		void Init(Action<Achievement[]> callback);
		void ShowAchievements();
		void UpdateAchievement(string id, double value);
	}
}
