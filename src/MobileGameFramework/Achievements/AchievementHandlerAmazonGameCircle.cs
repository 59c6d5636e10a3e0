/*
 * Achievement handler that makes GameCircle the active social platform, then authenticates and
 * reuses its base class's Unity Social loading path.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using MobileGameFramework;

namespace MobileGameFramework.Achievements
{
	public class AchievementHandlerAmazonGameCircle : AchievementHandlerUnitySocial
	{
		public override void Init(System.Action<Achievement[]> callback)
		{
			Social.Active = GameCircleSocial.Instance;
			Social.localUser.Authenticate(OnAuthenticationFinished);
			OnAchievementsLoadedCallback = callback;
		}
	}
}
