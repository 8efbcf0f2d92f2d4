/*
 * Looks for the player's move that would end on an empty pit on the player's own side, scoring it
 * by that pit's forwardCount. Each frame it copies the best pit, its score and the landing pit's
 * forwardNum into AISystem; Check runs on the E key, so Update publishes the earlier scan.
 */
using UnityEngine;
using System;

[Serializable]
public class DefansiveZero : MonoBehaviour {

	AISystem aiSystem;
	public ButtonCount buttonCount;
	public bool _true;
	public int holeNumber;
	public int biggest;
	public int lastHole;
	public int enemyMustPlayThis;

	public ButtonCount buttonCount1;
	// Use this for initialization
	public void Start(){
		aiSystem= gameObject.GetComponent<AISystem>();
	}
	// Update is called once per frame
	public void Update () {
		
		aiSystem.playerZeroHoleRule = _true;
		aiSystem.thisHoleWillEndedAtZeroHolePlayer = holeNumber;
		aiSystem.biggestZeroHolePlayer = biggest;
		aiSystem.enemyMustPlayThis = enemyMustPlayThis;

		if (Input.GetKeyDown (KeyCode.E)) {
			Check ();
		}
	}

	public void Check(){
		_true = false;
		biggest = 0;
		for (int i = 5; i > -1; i--) {
			buttonCount = aiSystem.playersHoles [i].GetComponent<ButtonCount> ();
			if (buttonCount.lastHoleObject < 6 &&buttonCount.count>0) {				
				buttonCount1 = aiSystem.playersHoles [buttonCount.lastHoleObject].GetComponent<ButtonCount> ();									
				// An empty landing pit's forwardCount is its forward pit's count, as ButtonCount
				// sets it. Ties keep the higher origin index because the scan runs from 5 down.
				if (buttonCount1.count == 0 && !buttonCount.isEmpty &&buttonCount1.forwardCount > biggest) {					
					biggest = buttonCount1.forwardCount;
					holeNumber = i;					
					_true = true;
					enemyMustPlayThis = buttonCount1.forwardNum;
				}			
			}
		}
	}
}
