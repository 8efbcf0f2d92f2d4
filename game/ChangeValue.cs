/*
 * Shows the given hole number as text in the assigned Text label.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ChangeValue : MonoBehaviour{
	public Text txt;
	
	public  void Start () {
	}
	
	public  void HoleNumber (int num) {
		txt.text ="Hole Number :"+num;
	}
}
