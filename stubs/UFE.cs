// Stand-in for the fighting engine: a battle of two fighters that does no fighting.
using UnityEngine;

public enum GameMode { VersusMode, StoryMode }

public class ControlsScript : MonoBehaviour
{
	public float currentLifePoints = 100;
}

public class DefaultBattleGUI : MonoBehaviour
{
	public void OnHide () {}
}

public class DefaultPauseScreen : MonoBehaviour
{
	public void OnHide () {}
}

public static class UFE
{
	public static GameMode gameMode;
	public static bool player1WonLastBattle, battleOn;
	public static int storyBattlesWon;
	static ControlsScript player1, player2;

	public static void StartGame ()
	{
		player1 = new GameObject ().AddComponent<ControlsScript> ();
		player2 = new GameObject ().AddComponent<ControlsScript> ();
		battleOn = true;
	}

	public static void EndGame () { battleOn = false; }

	public static void WonStoryModeBattle ()
	{
		battleOn = false;
		storyBattlesWon++;
	}

	public static ControlsScript GetPlayer1 () { return player1; }

	public static ControlsScript GetPlayer2 () { return player2; }

	public static ControlsScript GetPlayer1ControlsScript () { return player1; }

	public static ControlsScript GetPlayer2ControlsScript () { return player2; }
}
