/*
 * Shows the root object's name on a TextMesh and turns it each frame to face the local player,
 * looking that player up again while none is set.
 */
using UnityEngine;

public class DisplayNames: MonoBehaviour {
	public Transform player;

	private void Start(){
		GetComponent<TextMesh>().text = transform.root.name;
		GetPlayer();
	}

	private void GetPlayer(){
		GameObject[] findObjects = GameObject.FindGameObjectsWithTag("Player");
		foreach (GameObject obj in findObjects) {
			if (obj.GetComponent<NetworkView>().isMine) {
				player = obj.transform;
			}
		}
	}
	private void Update(){
		if (player) {
			// Reflecting the player's position through this position aims forward away from the
			// player, e.g. self x=5 and player x=3 give x=7.
			Vector3 targetPos = 2f * transform.position - player.position;
			targetPos.y = player.position.y;
			transform.LookAt(targetPos);
		} else {
			GetPlayer();
		}
	}
}
