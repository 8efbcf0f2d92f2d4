/*
 * Counts down minutes and seconds. The Start coroutine subtracts one second per elapsed second,
 * borrows a minute when seconds drop below zero, and refreshes the text. Update loads "_Loader"
 * once both fields are zero, which is immediately if both start at zero.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

[System.Serializable]
public class CountDown : MonoBehaviour
{
	public int second;
	public int minute;
		
	private string daki;
	private string sani;

	public Text txt;
		
	public virtual IEnumerator Start ()
	{
		while ((minute > 0 || second > 0))
		{
			
			yield return new WaitForSeconds(1);

			second--;
				
			if ((second < 0))
			{
				second = 59;
				minute--;
			}
				
			UpdateClockText();
		}
	}
		
	public virtual void  Update (){
		
		if ((second == 0 && minute == 0)){
				
			//GameOver
            Application.LoadLevel("_Loader");
		}
	}

	public virtual void  UpdateClockText (){
			
		// Pads each part to two digits, so 5 minutes 7 seconds shows 05:07.
		if ((minute < 10)){
				
			daki = "0"+minute.ToString();
				
		}
		
		else{
				
			daki = minute.ToString();
				
		}
			
		if ((second < 10)){
				
			sani = "0"+second.ToString();
				
		}
			
		else{
				
			sani = second.ToString();
				
		}
		
		txt.text = daki+":"+sani;
			
	}


	public virtual void  Main (){}
}
