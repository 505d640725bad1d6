// Engine stand-in (not Unity): the UI slider, the event system, the social platform with a local user,
// Game Center's extra calls, Unity Ads and Unity Analytics. None of them reach a service: what they are
// given is recorded for the host to read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
	public class Slider : MonoBehaviour
	{
		private float current;
		/// <summary>
		/// Changing minValue or maxValue here leaves the stored value as it is, while Unity's
		/// Slider clamps its value again into the new range; a value is clamped only when set.
		/// </summary>
		public float minValue;
		public float maxValue = 1;

		public float value
		{
			get { return current; }
			set { current = Mathf.Clamp(value, minValue, maxValue); }
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current;

		public GameObject currentSelectedGameObject;

		/// <summary>Stand-in-only: whether the pointer is over a UI object.</summary>
		public bool pointerOverGameObject;

		public bool IsPointerOverGameObject()
		{
			return pointerOverGameObject;
		}

		/// <summary>
		/// Nothing clears current when this object is disabled or destroyed, so it keeps pointing
		/// at the last enabled one; Unity's EventSystem drops a disabled system and passes current
		/// to another.
		/// </summary>
		private void OnEnable()
		{
			current = this;
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface IAchievement
	{
		string id { get; }
		double percentCompleted { get; }
		bool completed { get; }
	}

	public interface ILocalUser
	{
		bool authenticated { get; }
		string userName { get; }
		Texture2D image { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void LoadAchievements(Action<IAchievement[]> callback);
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
	}

	/// <summary>
	/// The local platform: sign-in completes on the next frame, and succeeds unless the host set
	/// signInSucceeds to false. Reports count only for a signed-in user; every call is recorded.
	/// </summary>
	public class Local : ISocialPlatform
	{
		private class User : ILocalUser
		{
			public bool authenticated { get; set; }
			public string userName { get; set; }
			public Texture2D image { get { return null; } }

			public void Authenticate(Action<bool> callback)
			{
				calls.Add("Authenticate");
				Host.Later(() =>
				{
					authenticated = signInSucceeds;
					userName = signInSucceeds ? "Local player" : string.Empty;
					callback(signInSucceeds);
				});
			}
		}

		private class Achievement : IAchievement
		{
			public string id { get; set; }
			public double percentCompleted { get; set; }
			public bool completed { get { return percentCompleted >= 100; } }
		}

		/// <summary>Stand-in-only: every call on any platform, and whether the next sign-in succeeds.</summary>
		public static readonly List<string> calls = new List<string>();
		public static bool signInSucceeds = true;

		private readonly User user = new User();
		internal readonly Dictionary<string, double> progress = new Dictionary<string, double>();

		public ILocalUser localUser
		{
			get { return user; }
		}

		protected bool Record(string call)
		{
			calls.Add(call);
			return user.authenticated;
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			bool signedIn = Record("ReportProgress " + achievementID + " " + progress);
			if (signedIn)
			{
				this.progress[achievementID] = progress;
			}
			callback(signedIn);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			callback(Record("ReportScore " + board + " " + score));
		}

		public void LoadAchievements(Action<IAchievement[]> callback)
		{
			Record("LoadAchievements");
			callback(progress.Select(p => (IAchievement)new Achievement { id = p.Key, percentCompleted = p.Value }).ToArray());
		}

		public void ShowAchievementsUI()
		{
			Record("ShowAchievementsUI");
		}

		public void ShowLeaderboardUI()
		{
			Record("ShowLeaderboardUI");
		}

		public void SignOut()
		{
			Record("SignOut");
			user.authenticated = false;
		}
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	public static class Social
	{
		public static ISocialPlatform Active = new Local();

		public static ILocalUser localUser
		{
			get { return Active.localUser; }
		}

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

		public static void ShowAchievementsUI()
		{
			Active.ShowAchievementsUI();
		}

		public static void ShowLeaderboardUI()
		{
			Active.ShowLeaderboardUI();
		}

		internal static void Reset()
		{
			Active = new Local();
			Local.calls.Clear();
			Local.signInSucceeds = true;
		}
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public static class GameCenterPlatform
	{
		/// <summary>Clears the local platform's achievements and answers true for a signed-in user; else false.</summary>
		public static void ResetAllAchievements(Action<bool> callback)
		{
			Local.calls.Add("ResetAllAchievements");
			bool signedIn = Social.localUser.authenticated;
			if (signedIn)
			{
				((Local)Social.Active).progress.Clear();
			}
			callback(signedIn);
		}

		public static void ShowDefaultAchievementCompletionBanner(bool value)
		{
			Local.calls.Add("ShowDefaultAchievementCompletionBanner " + value);
		}
	}
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public enum DebugLevel
		{
			NONE,
			ERROR
		}

		public static bool allowPrecache;
		public static DebugLevel debugLevel;

		/// <summary>Stand-in-only: what Initialize was given.</summary>
		public static string gameId;
		public static bool testMode;

		public static bool isSupported
		{
			get { return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer; }
		}

		public static void Initialize(string appId, bool testModeEnabled)
		{
			gameId = appId;
			testMode = testModeEnabled;
		}

		internal static void Reset()
		{
			allowPrecache = false;
			debugLevel = DebugLevel.NONE;
			gameId = null;
			testMode = false;
		}
	}
}

namespace UnityEngine.Cloud.Analytics
{
	public static class UnityAnalytics
	{
		/// <summary>Stand-in-only: every custom event, by name with its data.</summary>
		public static readonly List<KeyValuePair<string, IDictionary<string, object>>> events = new List<KeyValuePair<string, IDictionary<string, object>>>();

		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			events.Add(new KeyValuePair<string, IDictionary<string, object>>(customEventName, eventData));
		}
	}
}
