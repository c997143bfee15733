using UnityEngine;

/// <summary>
/// Carries an enemy to and fro before play starts; TerrorBehaviour1 removes it and its tween then.
/// </summary>
public class MovePopulation : MonoBehaviour
{
	void Start()
	{
		iTween.MoveTo(gameObject, iTween.Hash("position", transform.position + new Vector3(4, 0, 0), "time", 2, "looptype", iTween.LoopType.pingPong));
	}
}
