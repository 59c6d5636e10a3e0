// Stand-in for the Unity engine's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms) and for the
// sign-in services behind it: SignInService holds a service's achievements (the server's data, given by the
// host), keeps reported progress and scores in memory and signs the player in on a later frame. Social's own
// platform is Game Center.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void LoadAchievements(Action<IAchievement[]> callback);
		void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback);
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
	}

	/// <summary>
	/// Unlike Unity's ILocalUser, which also carries the user's id, name and authenticated flag,
	/// this one only offers Authenticate.
	/// </summary>
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}

	public interface IAchievement
	{
		string id { get; }
		double percentCompleted { get; }
		bool completed { get; }
	}

	public interface IAchievementDescription
	{
		string id { get; }
		string title { get; }
		string achievedDescription { get; }
		string unachievedDescription { get; }
	}

	class AchievementState : IAchievement
	{
		public string id { get; set; }
		public double percentCompleted { get; set; }
		public bool completed { get; set; }
	}

	class AchievementDescription : IAchievementDescription
	{
		public string id { get; set; }
		public string title { get; set; }
		public string achievedDescription { get; set; }
		public string unachievedDescription { get; set; }
		public bool incremental;
	}

	public class SignInService : ISocialPlatform, ILocalUser
	{
		readonly string name;
		readonly bool listsAllAchievements;
		readonly bool nanUntilCompleted;
		internal bool signedIn;
		readonly Dictionary<string, AchievementDescription> definitions = new Dictionary<string, AchievementDescription>();
		readonly Dictionary<string, double> progress = new Dictionary<string, double>();
		readonly Dictionary<string, long> scores = new Dictionary<string, long>();

		internal SignInService(string name, bool listsAllAchievements, bool nanUntilCompleted)
		{
			this.name = name;
			this.listsAllAchievements = listsAllAchievements;
			this.nanUntilCompleted = nanUntilCompleted;
		}

		// host control: an achievement the game defines with this service
		public void DefineAchievement(string id, string title, string achievedDescription, string unachievedDescription, bool incremental)
		{
			definitions[id] = new AchievementDescription { id = id, title = title, achievedDescription = achievedDescription, unachievedDescription = unachievedDescription, incremental = incremental };
		}

		internal void Reset()
		{
			signedIn = false;
			definitions.Clear();
			progress.Clear();
			scores.Clear();
		}

		public ILocalUser localUser { get { return this; } }

		/// <summary>
		/// Always reports success, one frame later; a real platform's sign-in can report failure.
		/// </summary>
		public void Authenticate(Action<bool> callback)
		{
			EngineHost.NextFrame(() =>
			{
				if (!signedIn)
					Console.WriteLine(name + ": player signed in");
				signedIn = true;
				callback(true);
			});
		}

		public void ReportProgress(string achievementID, double value, Action<bool> callback)
		{
			if (!signedIn || !definitions.ContainsKey(achievementID))
			{
				callback(false);
				return;
			}
			double old;
			progress.TryGetValue(achievementID, out old);
			progress[achievementID] = Math.Max(old, value);
			if (old < 100 && value >= 100)
				Console.WriteLine(name + ": achievement unlocked: " + definitions[achievementID].title);
			callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!signedIn)
			{
				callback(false);
				return;
			}
			long old;
			scores[board] = scores.TryGetValue(board, out old) ? Math.Max(old, score) : score;
			callback(true);
		}

		public void LoadAchievements(Action<IAchievement[]> callback)
		{
			IEnumerable<string> ids = listsAllAchievements ? definitions.Keys : progress.Keys;
			callback(ids.Select(id =>
			{
				double percent;
				progress.TryGetValue(id, out percent);
				bool completed = percent >= 100;
				if (nanUntilCompleted && !definitions[id].incremental)
					percent = completed ? 100 : double.NaN;
				return (IAchievement)new AchievementState { id = id, percentCompleted = percent, completed = completed };
			}).ToArray());
		}

		public void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback)
		{
			callback(definitions.Values.ToArray());
		}

		/// <summary>
		/// Only prints a line, where Game Center or Google Play opens its own screen.
		/// </summary>
		public void ShowAchievementsUI()
		{
			Console.WriteLine(name + ": achievements screen shown");
		}

		public void ShowLeaderboardUI()
		{
			Console.WriteLine(name + ": leaderboards screen shown");
		}
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	public static class Social
	{
		internal static readonly SignInService gameCenter = new SignInService("Game Center", false, false);

		public static ISocialPlatform Active { get; set; } = gameCenter;

		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Active.ReportProgress(achievementID, progress, callback);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Active.ReportScore(score, board, callback);
		}

		public static void LoadAchievements(Action<IAchievement[]> callback)
		{
			Active.LoadAchievements(callback);
		}

		public static void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback)
		{
			Active.LoadAchievementDescriptions(callback);
		}

		public static void ShowAchievementsUI()
		{
			Active.ShowAchievementsUI();
		}

		public static void ShowLeaderboardUI()
		{
			Active.ShowLeaderboardUI();
		}
	}
}
