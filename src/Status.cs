using UnityEngine;

/// <summary>
/// An enemy's health.
/// </summary>
public class Status : MonoBehaviour
{
	public int hp = 100;
}
