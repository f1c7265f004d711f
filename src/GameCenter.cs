/*
 * Shares itself as instance once its Start has run, and opens the leaderboard.
 */
using UnityEngine;
public class GameCenter: MonoBehaviour{
	private static GameCenter own;
	public static GameCenter instance{get{ return own;}}

	void Start () {
		own = this;
	}

	public void ShowLeaderboard(){
		Social.ShowLeaderboardUI();
	}
}
