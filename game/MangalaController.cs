/*
 * Sows stones around holes. Hole(i) empties the chosen hole into buttonCountOnHand, then
 * InvokeRepeating drops one stone per waitTime into successive holes through Move or LastMove. The
 * modulo on holes.Length wraps the drops back to hole 0. Update watches buttonCountOnHand; at zero
 * it stops sowing, returns the hand, decides the turn and may call Rule1. Rule1 chains LastBullet,
 * LastBullet1 and LastBullet2 through Invoke to move stones into holes[6].
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

[System.Serializable]
public class MangalaController : MonoBehaviour
{

	public Transform startPos;
	
	public ButtonCount buttonCount;
	public ButtonCount buttonCount1;
	public ButtonCount lastCount ;
	
	public Transform[] holes;
	
	public Transform[] positions;
	
	public Transform targetPosition;

	public int buttonCountOnHand;

	public int currentHole;

	public float waitTime;

	public Text nextPlayerText;

	public Transform lastHole;

	public bool myTurn;
	
	public int a;
	
	public int onhand;

	public float smooth ;
	
	public bool moving ;
	


	public virtual void  Start (){
		
		// Starts at 1 so Update does not treat the hand as empty before any move.
		buttonCountOnHand = 1;

		lastCount = holes[6].gameObject.GetComponent<ButtonCount>();
	}
		
	public virtual void  Update (){
		
		if (myTurn) {nextPlayerText.text = "Sıra Sende";}
		
		else{nextPlayerText.text = "Sıra Rakipte";}
			
		buttonCount = holes[currentHole].gameObject.GetComponent<ButtonCount>();
		// Reads the hole the last stone landed in, since currentHole has already moved past it; at
		// 0 that is the last hole.
		buttonCount1 = holes[(currentHole+holes.Length-1)%holes.Length].gameObject.GetComponent<ButtonCount>();

		// Resetting to a nonzero value makes this block run only once per finished move; Hole
		// later overwrites it.
		if(buttonCountOnHand == 0 ){

            buttonCountOnHand = 56;

			CancelInvoke("Move");
			CancelInvoke("LastMove");
			moving = false;
			Invoke("moveBack", 1);
			
			// currentHole has already advanced past the last drop, so 7 means the last stone fell
			// into holes[6] and the player keeps the turn.
			if (currentHole == 7) {myTurn = true;}

			else{
				myTurn = false;
				// A count of 1 means the last stone landed in a hole that was empty.
				if(buttonCount1.count == 1){
					Rule1();
					Debug.Log("a");
				}
			}
		}
			

		
		targetPosition = positions[currentHole];
		     
	}

	public virtual void  Rule1 (){
		// op is the landing hole, and a = 12 - op is the hole facing it. For example, op 2 gives a
		// = 10. Only landings in holes 0 to 5 capture.
		var op = currentHole -1;
		
		if(op == 0){
			
			a = 12;
			
			Invoke("LastBullet", waitTime);
			
			// Clearing the landing hole here pairs with LastBullet adding 1 to holes[6], which
			// moves that stone across.
			buttonCount1.count = 0;
		}
		
		if(op == 1){
			
			a = 11;
			
			Invoke("LastBullet", waitTime);
			
			buttonCount1.count = 0;
		}
		
		
		if(op == 2){
			
			a = 10;
			
			Invoke("LastBullet", waitTime);
			
			buttonCount1.count = 0;
		}
		
		if(op == 3){
			
			a = 9;
			
			Invoke("LastBullet", waitTime);
			
			buttonCount1.count = 0;
		}
		
		if(op == 4){
			
			a = 8;
			
			Invoke("LastBullet", waitTime);
			
			buttonCount1.count = 0;
		}
		
		if(op == 5){
			
			a = 7;
			
			Invoke("LastBullet", waitTime);		
			
			buttonCount1.count = 0;
		}
		
	}

	public virtual void  moveBack (){
		StartCoroutine(MoveObject (transform, transform.position , startPos.position , 0.5f));
	}
	
	public virtual void  Move (){
			
		StartCoroutine(MoveObject (transform, transform.position , positions[currentHole].position , 0.5f));
			
		buttonCount.count = buttonCount.count + 1;
			
		currentHole = (currentHole+1)%holes.Length;
			
		buttonCountOnHand--;
		
	}
	
	/// <summary>
	/// rate = 1/time makes i reach 1 after time seconds; for example, 0.5 seconds gives rate 2.
	/// Vector3.Lerp clamps i above 1, so the last frame lands exactly on endPos.
	/// </summary>
	public virtual IEnumerator MoveObject ( Transform thisTransform  ,  Vector3 startPos  ,  Vector3 endPos  ,  float time  ){
		
		float i = 0;
		
		float rate = 1f/time;
		
		while (i < 1.0f) {
			
			i += Time.deltaTime * rate;
			
			thisTransform.position = Vector3.Lerp(startPos, endPos, i);
			
			yield return null;
		}
		
	}

	public virtual void  LastBullet (){
				
		StartCoroutine(MoveObject (transform, transform.position , positions[6].position , 0.5f));
		lastCount.count = lastCount.count + 1;

			// Each step is invoked one second after the previous one: LastBullet, then
			// LastBullet1, then LastBullet2, then moveBack.
			Invoke("LastBullet1", 1);

	}

	public virtual void  LastBullet1 (){
		
		var facingHole = holes[a].gameObject.GetComponent<ButtonCount>();
		
		// onhand carries the captured count to LastBullet2, which adds it to holes[6].
		onhand = facingHole.count;

		facingHole.count = 0;
		
		StartCoroutine(MoveObject (transform, transform.position , positions[a].position , 0.5f));
		
		Invoke("LastBullet2",1);
		
	}
	
	public virtual void  LastBullet2 (){
		
		StartCoroutine(MoveObject (transform, transform.position , positions[6].position , 0.5f));
		
		lastCount.count = lastCount.count + onhand;

        Invoke("moveBack",1);
	}

	public virtual void  LastMove (){
			
		StartCoroutine(MoveObject (transform, transform.position , positions[currentHole].position , 0.5f));
			
		currentHole = (currentHole+1)%holes.Length;
			
		buttonCount.count = buttonCount.count + 1;
			
		buttonCountOnHand--;
		
	}
	
	public virtual IEnumerator Hole ( int i  ){
		
		currentHole = i;
		
		var pickedHole  = holes[i].gameObject.GetComponent<ButtonCount>();
		
		if(pickedHole.count > 0){
		
			buttonCountOnHand = pickedHole.count;
		
			if(buttonCountOnHand > 1 ){

				// The first stone goes back into the picked hole, because Move starts at
				// currentHole = i. For example, i = 2 with 4 stones ends in holes[5].
				lastHole = holes[(i+pickedHole.count-1)%holes.Length];

				pickedHole.count = 0;
				
				GetComponent<Animation>().CrossFade("Take");

				//tas elde 

				yield return new WaitForSeconds(GetComponent<Animation>()["Take"].length);

				// Sowing waits for the Take animation; the first Move runs at once and then every
				// waitTime seconds.
				InvokeRepeating("Move", 0, waitTime);
				//hareket ediyor
			}
			
			// With one stone, setting the hand to 2 and the count to -1 means the two LastMove
			// drops bring the picked hole back to 0 and put the stone in holes[i+1].
			if(buttonCountOnHand == 1){

				lastHole = holes[i+1];

				buttonCountOnHand = 2;
				
				pickedHole .count = -1;
				
				InvokeRepeating("LastMove", 0, waitTime);		
			}
		}

		// For multi-stone moves this runs after the animation wait. The turn is granted when the
		// predicted landing hole is holes[6].
		if (lastHole == holes[6] ) {myTurn = true ;} else {myTurn = false;}

	}
	
	/// <summary>
	/// Button handlers for the six playable holes, 0 to 5.
	/// </summary>
	public virtual void  firstHole (){StartCoroutine(Hole ( 0 ));}

	public virtual void  secondHole (){StartCoroutine(Hole ( 1 ));}

	public virtual void  thirdHole (){StartCoroutine(Hole ( 2 ));}

	public virtual void  fourthtHole (){StartCoroutine(Hole ( 3 ));}

	public virtual void  fifthHole (){StartCoroutine(Hole ( 4 ));}

	public virtual void  sixthHole (){StartCoroutine(Hole ( 5 ));}

	public virtual void  LastHole (){}

	public virtual void  Main (){}
}
