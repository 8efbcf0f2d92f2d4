using UnityEngine;

public class _Loader : MonoBehaviour
{
	void Start ()	{
		//Check if instace already exists
		if(GameManager.Instance != null){
			// Only loads level 1 when GameManager already exists.
			Application.LoadLevel(1);
		}
	}
}
