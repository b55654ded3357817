/*
 * Reports scores to the GamersNetwork leaderboard whose ID is the member name assigned through
 * IMemberName.
 */
using UnityEngine;
using TordeRel;
using TordeRel.GamersNetwork;
[System.Serializable]
public class BridgeLeaderboard : IMemberName {
	public void Report(long score) {
		GamersNetwork.ReportLeaderboardScore(leaderboardID, score);
	}

	public string MemberName { get; set; }
	public string leaderboardID { get { return MemberName; } }
}
