/*
 * Pressing Escape disconnects from the network session and loads the playScene level.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Escape : MonoBehaviour{
	 
		
	public void Start () {
	}
	public void Update () {
		
		if (Input.GetKeyDown(KeyCode.Escape)){
			Network.Disconnect();
			Application.LoadLevel("playScene");
		}
	}
}
