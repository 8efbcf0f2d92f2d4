/*
 * Holds look sensitivity and a Y-axis invert flag, both set by UI callbacks; resetting restores
 * sensitivity to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsManager : MonoBehaviour {
	public float sensitivity;
	public bool invert;				//Use to invert Y Axis

	public void Sensitivity(float sliderSens){
		sensitivity = sliderSens;
	}

	public void ResetSensitivity(){
		sensitivity = 1f;
	}
	
	public void InvertYAxis(){
		invert =  !invert;
	}
}
