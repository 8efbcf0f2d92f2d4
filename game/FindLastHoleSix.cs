/*
 * Finds the highest-numbered AI pit from 0 to 5 whose lastHoleObject is 6 or 19 and publishes it
 * with a found flag to AISystem each frame. Check runs on the E key and stops at the first match
 * from pit 5 down.
 */
using UnityEngine;
using System;

[Serializable]
public class FindLastHoleSix : MonoBehaviour {

    AISystem aiSystem;
    ButtonCount buttonCount;
    public bool _true;
    int holeNumber;
    int number;
    // Use this for initialization
    public void Start(){
        aiSystem = gameObject.GetComponent<AISystem>();
    }
	
	// Update is called once per frame
	public void Update () {
        aiSystem.lastHoleRule = _true;
        aiSystem.thisHoleWillEndedAtLastHole = holeNumber;
        if (Input.GetKeyDown(KeyCode.E))
            Check();
	}

    public void Check()
    {
        _true = false;
        for(int i=5;i>-1;i--)
        {
            buttonCount = aiSystem.enemyHoles[i].GetComponent<ButtonCount>();
            if (buttonCount.lastHoleObject == 6 || buttonCount.lastHoleObject==19)
            {
                holeNumber = i;
                _true = true;
                break;
            }
        }
    }
}
