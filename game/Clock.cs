/*
 * Counts elapsed time once per second in a coroutine and shows it as two-digit dak and clock
 * values separated by a colon. In multiplayer the count pauses while waitingDialog is active; when
 * singlePlayer is set it always counts.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class Clock : MonoBehaviour{
	private int clock = 0;
	private int dak = 0;
	public string daki;
	public string sani;
	public Text txt;
	public GameObject waitingDialog;
	public bool singlePlayer=false;

	public  IEnumerator Start () {
		while (true) {
			if(!singlePlayer){
				if(!waitingDialog.activeSelf){
					clock ++;	
				}
			}
			else{
				clock ++;
			}
			// One tick past 59 resets clock to 0 and adds one to dak, so 00:59 becomes 01:00.
			if( clock > 59){
				clock = 0;
				dak ++;
			}
			UpdateClockText ();
			yield return new WaitForSeconds (1);
		}
	}
	 
	public  void UpdateClockText () {
		if (dak < 10)
			daki = "0" + dak;
		else
			daki = dak.ToString();
		
		if (clock < 10)
			sani = "0" + clock;
		else
			sani = clock.ToString();
				
		txt.text = daki + ":" + sani;
	}

}
