// Stand-in for the engine's social platform (sign-in and leaderboards), which can't be had here: the local player
// always signs in, and a reported score is logged with its board.
using System;

namespace UnityEngine
{
	public static class Social
	{
		public static LocalUser localUser = new LocalUser();

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Debug.Log("score " + score + " reported to " + board);
			callback(true);
		}
	}

	public class LocalUser
	{
		public void Authenticate(Action<bool> callback) => callback(true);
	}
}
