/*
 * Tracks pause intervals so that time and frameCount leave them out; a repeated Pause or Resume is
 * ignored.
 */
using UnityEngine;

namespace QuareDor
{
	/// <summary>
	/// Unscaled time and frame count that stand still between Pause and Resume.
	/// </summary>
	public static class GameTime
	{
		private static bool paused;
		private static float pausedSince;
		private static int pausedSinceFrame;
		private static float pausedTime;
		private static int pausedFrames;

		public static float time
		{
			// Example: paused at 10 s, with 2 s of earlier pauses, this reads 8 until Resume.
			get { return (paused ? pausedSince : Time.realtimeSinceStartup) - pausedTime; }
		}

		public static int frameCount
		{
			get { return (paused ? pausedSinceFrame : Time.frameCount) - pausedFrames; }
		}

		public static void Pause()
		{
			if (paused)
			{
				return;
			}
			paused = true;
			pausedSince = Time.realtimeSinceStartup;
			pausedSinceFrame = Time.frameCount;
		}

		public static void Resume()
		{
			if (!paused)
			{
				return;
			}
			paused = false;
			// Adds the length of this pause; pausing at 10 and resuming at 13 adds 3 to
			// pausedTime.
			pausedTime += Time.realtimeSinceStartup - pausedSince;
			pausedFrames += Time.frameCount - pausedSinceFrame;
		}
	}
}
