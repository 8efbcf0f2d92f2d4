/*
 * Pressing Q passes a random index from 0 to 5 to ctrl.Hole, because the integer Range excludes 6.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Tester : MonoBehaviour{
	public MangalaControllerV2 ctrl;
	public AIControlMove aim;
	
	public  void Update () {
        if (Input.GetKeyDown(KeyCode.Q))
        {
            int hole = UnityEngine.Random.Range(0, 6);
            ctrl.Hole(hole); 
        }
    }
	
}
