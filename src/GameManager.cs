using UnityEngine;

/// <summary>
/// Holds the game's state on one object kept across levels: the level reached, the mode, and the
/// current level's kills, health, camera, boxes and flags.
/// </summary>
public class GameManager : MonoBehaviour
{
	static GameManager instance;
	public int NumOfEnemiesHit;
	public int PlayerHealth;
	// The kills a level needs to be won.
	public int LevelThreshold = 3;
	public int currentLevel = 1;
	public int selectedMode;
	public int currentCamera;
	public int numBoxes;
	public bool pauseStatus;
	public bool gameoverStatus;
	public bool countingStatus;
	public bool startTimer;
	public bool isGameStart;
	public bool isAttackPos;

	public static GameManager Instance
	{
		get
		{
			if (!instance)
			{
				GameObject manager = new GameObject("GameManager");
				DontDestroyOnLoad(manager);
				instance = manager.AddComponent<GameManager>();
			}
			return instance;
		}
	}

	// Pulses obj's scale to (x, y, z) and back, each way over time seconds, for good.
	public void ZoomInOutModifier(GameObject obj, float time, float x, float y, float z)
	{
		iTween.ScaleTo(obj, iTween.Hash("scale", new Vector3(x, y, z), "time", time, "looptype", iTween.LoopType.pingPong));
	}
}
