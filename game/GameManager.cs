/*
 * Keeps the most recently awakened GameManager in the static Instance.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
	public static GameManager Instance;

	void Awake ()	{
		Instance = this;
	}
}
