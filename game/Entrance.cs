/*
 * Runs the entrance scene. Button sets clicked and starts Move. Move shows the fade image, plays
 * the table's Open animation, hides the UI, waits a second, then lerps this object to
 * targetPosition before loading "Loading". Meanwhile Update raises opacity by 2 per frame and
 * applies it as the image's black alpha until the limit below.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

[System.Serializable]
public class Entrance : MonoBehaviour
{
	public Transform targetPosition;
	public float moveSpeed;
	public GameObject canvas;
	public GameObject text;
	public GameObject mangalaTable;
	public Image image;
	public float opacity;
	public bool clicked;
	
	public virtual void  quit (){Application.Quit();}

	public virtual void  Start (){}
		
	public virtual void  Update ()
	{
		// Once opacity reaches 250 it is set to 255 and clicked is cleared, which stops further
		// fading and keeps the byte cast in range.
		if (opacity>=250) {
			opacity=255;
			clicked=false;
		}
		
		if (clicked) {
			opacity+=2;

			if(image.gameObject.activeSelf)
		image.color = new Color32(0, 0, 0, (byte) (opacity));
		}

		
	}

	public virtual void  Settings (){Application.LoadLevel("settings");}

	public virtual void  Button (){
		clicked=true;
		StartCoroutine(Move(targetPosition, moveSpeed));
	}
	
	public virtual IEnumerator Move ( Transform newPosition , float time  ){
		
		image.gameObject.SetActive(true);
		
		mangalaTable.GetComponent<Animation>().CrossFade("Open");
		
		canvas.SetActive(false);
		text.SetActive(false);
		
		yield return new WaitForSeconds(1);
		
		float elapsedTime  = 0;
		var startingPos  = transform.position;
		var startingRot  = transform.rotation;
		
		while ((elapsedTime < time)){
			
			// moveSpeed acts as a duration here. elapsedTime/time climbs from 0 toward 1, and the
			// loop ends before reaching exactly 1, so the last pose is the one set on the final
			// frame.
			transform.position = Vector3.Lerp(startingPos, newPosition.position, (elapsedTime / time));
			
			transform.rotation = Quaternion.Lerp(startingRot, newPosition.rotation, (elapsedTime / time));
			
			elapsedTime = (elapsedTime + Time.deltaTime);
			
			yield return null;
		}
		
		// The extra wait lets the fade finish before the scene changes.
		yield return new WaitForSeconds(1.5f);
		
		Application.LoadLevel("Loading");
		
	}

	public virtual void  Main (){}
}
