// Stand-in for the Unity engine: Social, the game service (sign-in, leaderboards and their UI), local and in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		static LocalUser user = new LocalUser();
		static readonly Dictionary<string, Dictionary<string, long>> boards = new Dictionary<string, Dictionary<string, long>>();

		// The board ids whose UI was opened, in order; "" for the UI of every board.
		public static readonly List<string> LeaderboardUIShown = new List<string>();

		public static ILocalUser localUser { get { return user; } }

		// A board keeps each user's best score; reports from a user who is not signed in fail.
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			bool ok = user.authenticated;
			if (ok)
			{
				if (!boards.ContainsKey(board))
					boards[board] = new Dictionary<string, long>();
				long best;
				if (!boards[board].TryGetValue(user.id, out best) || score > best)
					boards[board][user.id] = score;
			}
			if (callback != null)
				callback(ok);
		}

		public static void LoadScores(string leaderboardID, Action<IScore[]> callback)
		{
			Dictionary<string, long> scores;
			if (!user.authenticated || !boards.TryGetValue(leaderboardID, out scores))
				scores = new Dictionary<string, long>();
			callback(scores.OrderByDescending(s => s.Value).Select(s => (IScore)new Score(s.Value, s.Key)).ToArray());
		}

		public static void ShowLeaderboardUI() { ShowLeaderboardUI(""); }

		// The one-board overload of the platform's plugin.
		public static void ShowLeaderboardUI(string leaderboardID)
		{
			LeaderboardUIShown.Add(leaderboardID);
			Console.WriteLine("[social] leaderboard UI " + leaderboardID);
		}

		internal static void ResetForHost()
		{
			user = new LocalUser();
			boards.Clear();
			LeaderboardUIShown.Clear();
		}
	}
}
