/*
 * Picks the AI pit whose lastHoleCount is 0, scoring it by the landing pit's forwardCount, and
 * copies the best pit and score to AISystem each frame. Check, run on the E key, also writes the
 * landing index and stone count into AISystem directly.
 */
using UnityEngine;
using System;

[Serializable]
public class FindZeroHole : MonoBehaviour {

	AISystem aiSystem;
	ButtonCount buttonCount;
	bool _true;
	int holeNumber;
	public int number;
	public int biggest;
	// Use this for initialization
	public void Start(){
		aiSystem= gameObject.GetComponent<AISystem>();
	}

	// Update is called once per frame
	public void Update () {
		aiSystem.zeroHoleRule = _true;
		aiSystem.thisHoleWillEndedAtZeroHole = holeNumber;
		aiSystem.biggestZeroHole = biggest;

		if (Input.GetKeyDown (KeyCode.E)) {
			Check ();
		}
	}

	public void Check()
	{
		_true = false;
		biggest = 0;

		// enemyHoles needs at least 18 entries. The ascending scan with a strict > keeps the
		// lowest index on ties, and pits flagged playerHole are skipped.
		for(int i=0;i<18;i++)
		{
			buttonCount = aiSystem.enemyHoles[i].GetComponent<ButtonCount>();
			if(buttonCount.count>0)
			{				
				ButtonCount buttonCount1 = aiSystem.enemyHoles[buttonCount.lastHoleObject].GetComponent<ButtonCount>();
				if (buttonCount.lastHoleCount == 0 && buttonCount1.forwardCount>biggest  && !buttonCount1.playerHole && !buttonCount.playerHole)
				{                    
					aiSystem.zeroHolesLastHole =  buttonCount.lastHoleObject;
					holeNumber = i;
					aiSystem.zeroCount = buttonCount.count;					
					biggest = buttonCount1.forwardCount;
					_true = true;
				}
			}
		}
	}

}
