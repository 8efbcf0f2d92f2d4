/*
 * Finds the player's move that would end on an odd-count pit on the far side and publishes the
 * result to the AISystem on the same GameObject each frame. Check runs on the E key, and Update
 * copies the previous results before calling it, so a new result reaches AISystem one frame later.
 */
using UnityEngine;
using System;

[Serializable]
public class DefansiveDouble : MonoBehaviour {

	AISystem aiSystem;
	public ButtonCount buttonCount;
	public ButtonCount buttonCount1;

	public bool _true;
	public int holeNumber;
	public int biggest;
	public int lastHole;

	public int biggestOddHole;

	public int enemyMustPlayThis;
	// Use this for initialization
	public void Start(){
		aiSystem= gameObject.GetComponent<AISystem>();
	}
	// Update is called once per frame
	public void Update () {
		aiSystem.playerDoubleHoleRule = _true;
		aiSystem.thisHoleWillEndedAtDoubleHolePlayer = holeNumber;
		aiSystem.biggestDoubleHolePlayer = biggest;
		aiSystem.enemyMustPlayThisDoble = enemyMustPlayThis;

		biggestOddHole = biggest + 1;

		if (Input.GetKeyDown (KeyCode.E)) {
			Check ();
		}
	}
	public void Check(){
		_true = false;
		biggest = 0;
		// The scan runs from pit 5 down with a strict >, so ties keep the higher index. Only
		// landing indices 7 to 12 qualify; for example, pit 4 with 5 stones lands on 8.
		for (int i = 5; i > -1; i--) {
			buttonCount = aiSystem.playersHoles [i].GetComponent<ButtonCount> ();
			if (buttonCount.lastHoleObject > 6 && buttonCount.lastHoleObject < 13) {
				buttonCount1 = aiSystem.playersHoles [buttonCount.lastHoleObject].GetComponent<ButtonCount> ();
				if (buttonCount1.count % 2 == 1 && buttonCount1.count > biggest) {
					biggest = buttonCount1.count;
					holeNumber = i;
					enemyMustPlayThis = buttonCount1.forwardNum;
					_true = true;

				}
			}			
		}
	}
}
