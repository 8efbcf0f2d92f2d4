/*
 * Pulses a glow image and, while a network connection exists, shows a hint arrow once until the
 * saved Hint flag is set.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[Serializable]
public class HintArrow : MonoBehaviour {

	public float glowAlpha;
	public GameObject arrow;
	public Image glow;	
	public bool @bool;
	private bool hintShowed;
	
	public void  Start (){
		if(!PlayerPrefs.HasKey("Hint")){
			PlayerPrefs.SetInt ("Hint",0);
			hintShowed = false;
		}
	}

	public void  Hinted(){
		PlayerPrefs.SetInt ("Hint",1);
	}
	
	// Update is called once per frame
	public void  Update (){
		// Alpha moves one unit per second and turns round once it passes 1 or drops below 0, so it
		// overshoots by one frame's step.
		if (glowAlpha > 1)
			@bool = true;
		if (glowAlpha < 0)
			@bool = false;
		if (@bool)
			glowAlpha -= 1 * Time.deltaTime;
		else			
			glowAlpha += 1 * Time.deltaTime;
		Color c = glow.color;
		c.a = glowAlpha;
		glow.color = c;

		// With a connection and Hint still 0, the arrow appears 3 s later, once per instance.
		// After Hinted stores 1, the next frame hides it.
		if (Network.connections.Length>0) {


			if(PlayerPrefs.GetInt("Hint")==0){
				if(!hintShowed){
					Invoke("Hint", 3);
					hintShowed = true;
				}
			}else									
				arrow.SetActive (false);			
			
		} else			
			arrow.SetActive (false);
		
	}

	public void  Hint(){
		arrow.SetActive (true);
	}
	
}
