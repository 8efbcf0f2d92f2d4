/*
 * Rotates turner every frame. When L is pressed, it creates ballPrefab two units along this
 * object's local right axis, using spawner's rotation.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Spawner : MonoBehaviour{
	public GameObject spawner;
	public GameObject turner;
	public float speed;
	public Vector3 thePosition;
	public Transform ballPrefab;
	
	public  void Start () {
	}
	
	public  void Update () {
		// This is recomputed every frame, so spawns follow this object's current position.
		thePosition = transform.TransformPoint (Vector3.right*2f);
		turner.transform.Rotate(Vector3.up * Time.deltaTime * speed, Space.Self);
		
		if (Input.GetKeyDown(KeyCode.L))
			Spawn();
	}
	
	public  void Spawn () {
		 Instantiate(ballPrefab, thePosition, spawner.transform.rotation);
	}
}
