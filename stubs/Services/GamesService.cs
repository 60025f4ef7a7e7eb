// Stand-in for the games service (leaderboard and achievements): records the scores submitted,
// the leaderboard openings and the achievements reported, and logs them.
using System.Collections.Generic;
using UnityEngine;

namespace Services
{
    public static class GamesService
    {
        public static readonly List<int>    SubmittedScores      = new List<int>();
        public static readonly List<string> ReportedAchievements = new List<string>();
        public static int LeaderboardShown { get; private set; }

        public static void SubmitScore(int score)
        {
            SubmittedScores.Add(score);
            Debug.Log("GamesService: score " + score + " submitted");
        }

        public static void ShowLeaderboard()
        {
            LeaderboardShown++;
            Debug.Log("GamesService: leaderboard shown");
        }

        public static void ReportAchievement(string id)
        {
            ReportedAchievements.Add(id);
            Debug.Log("GamesService: achievement " + id + " reported");
        }

        internal static void Reset()
        {
            SubmittedScores.Clear();
            ReportedAchievements.Clear();
            LeaderboardShown = 0;
        }
    }
}
