// Stand-in for More Effective Coroutines (MovementEffects), old API: a coroutine yields the engine
// time at which it resumes; a time already past resumes it on the next frame. Run from the
// engine stand-in's frame loop.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MovementEffects
{
	public static class Timing
	{
		private class Routine { public IEnumerator<float> body; public double resumeTime; public int resumeFrame; }

		private static readonly List<Routine> routines = new List<Routine>();

		public static float LocalTime { get { return Time.time; } }

		public static float WaitForSeconds(float waitTime) { return LocalTime + waitTime; }

		/// <summary>Runs the coroutine up to its first yield at once.</summary>
		public static IEnumerator<float> RunCoroutine(IEnumerator<float> coroutine)
		{
			var routine = new Routine { body = coroutine };
			routines.Add(routine);
			Advance(routine);
			return coroutine;
		}

		public static void KillCoroutine(IEnumerator<float> coroutine)
		{
			routines.RemoveAll(r => r.body == coroutine);
		}

		internal static void KillAll() { routines.Clear(); }

		internal static void Step()
		{
			foreach (Routine routine in routines.ToList())
				if (routines.Contains(routine) && Host.IsDue(routine.resumeTime, routine.resumeFrame))
					Advance(routine);
		}

		private static void Advance(Routine routine)
		{
			bool more;
			try { more = routine.body.MoveNext(); }
			catch (System.Exception e) { Debug.LogError(e); more = false; }
			if (!more)
			{
				routines.Remove(routine);
				return;
			}
			bool later = routine.body.Current > LocalTime;
			routine.resumeTime = later ? routine.body.Current : 0;
			routine.resumeFrame = later ? 0 : Time.frameCount + 1;
		}
	}
}
