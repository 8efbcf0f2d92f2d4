/*
 * Finds the AI move whose landing pit, at index 7 to 12, holds an odd count, keeping the largest
 * such count. Each frame it publishes the pit, a found flag and that count plus one to AISystem.
 * Check runs on the E key and scans from pit 5 down, so ties keep the higher pit; a pit's landing
 * comes from its lastHoleObject.
 */
using UnityEngine;
using System;

[Serializable]
public class FindDouble : MonoBehaviour {

    AISystem aiSystem;
    ButtonCount buttonCount;
    bool _true;
    public int holeNumber;
    public int biggest;
    public int lastHole;
    // Use this for initialization
    public void Start(){
        aiSystem = gameObject.GetComponent<AISystem>();
    }
	
	// Update is called once per frame
	public void Update () {
        aiSystem.oddHoleRule = _true;
        aiSystem.thisHoleWillEndedAtOddHole = holeNumber;
        aiSystem.biggestOddHole = biggest+1;

        if (Input.GetKeyDown(KeyCode.E))
            Check();
	}

    public void Check()
    {
        _true = false;
        biggest = 0;
        for(int i=5;i>-1;i--)
        {
            buttonCount = aiSystem.enemyHoles[i].GetComponent<ButtonCount>();
            if(buttonCount.count>2)
            {
                lastHole = buttonCount.lastHoleObject;
                buttonCount = aiSystem.enemyHoles[lastHole].GetComponent<ButtonCount>();
                if (buttonCount.count % 2 == 1 && lastHole>6 && lastHole<13)
                 {
                    if(buttonCount.count > biggest)
                    {
                        holeNumber = i;
                        biggest = buttonCount.count;
                        _true = true;
                        
                    }
                }
            }

        }

    }
}
