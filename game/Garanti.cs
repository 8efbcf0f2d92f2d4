using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class Garanti : MonoBehaviour
{
	public AI ai;
	
	public bool playersTurn;
	
	public GameObject blocker;
	
	public Text txt;
	
	public bool easy;
	
	public GameObject[] holes;
	
	public GameObject currentHole;
	
	public ButtonCount buttonCount;
	public int zeroHole;
	public int asd;
	
	public bool canMove;

	public virtual void  Update (){
		
		// Fixed sample array; its maximum is only logged.
		var arr = new int[] {3,6,8,33,1,10};
		
		// Input is ignored while the blocker is shown.
		if(!blocker.activeSelf){
			if (Input.GetKeyDown(KeyCode.S))
				if(easy){
				// Random.Range with ints excludes the upper bound, so this picks 0 to 4.
				var rnd = Random.Range(0,5);
				this.Move (rnd);
			}
				else{
				playersTurn = false;
				Debug.Log(MaxValue(arr));
				StartCoroutine(searchLastHole());
			}
		
			if(!playersTurn)
				txt.text = "Sıra Rakipte";
		
			else{
				txt.text = "Sıra Sende";
		
			
		}		
	}	
}

	public virtual void  Move ( int number  ){ai.Hole (number);}

	/// <summary>
	/// Scans the first six holes, playing hole 5 when hole 0 holds one stone, or hole 5-i when hole
	/// i holds i+2 stones; reaching hole 5 without a match starts the empty-hole search.
	/// </summary>
	public virtual IEnumerator searchLastHole (){
		
		var i = 0;
		while (i < 6) {
		
			buttonCount = holes[i].GetComponent<ButtonCount>();
		
			if(buttonCount.count == 1 && i == 0){
				Move(5);
				break;
			}
		
			if(buttonCount.count > 1 && buttonCount.count - i == 2){
				Move(5-i);
				break;
			}
		
		
			if(i == 5)
				findEmptySlot(5);
		
			yield return new WaitForSeconds(.1f);
		
			i++;
		}
	}
	
	/// <summary>
	/// Searches downward from num for the first empty hole and starts a calculation from it.
	/// </summary>
	public virtual void  findEmptySlot ( int num  ){
		
		for (var i = num; i > -1; i--) {
			
			buttonCount = holes[i].GetComponent<ButtonCount>();
			
			if(buttonCount.count == 0){
				
				Debug.Log(i+". Delik");
					
				canMove = true;
				
				StartCoroutine(calculate(i,holes[i]));
				
				
				break;
			}
		}
		
	}
	
	/// <summary>
	/// Walks up from the empty hole a, playing 5-i on the second step when that hole holds 1 or 2,
	/// otherwise when a hole holds exactly as many stones as the steps taken; with no move made it
	/// retries below a.
	/// </summary>
	public virtual IEnumerator calculate ( int a ,  GameObject go  ){
		
		var z = 0;
		
		if(canMove == true){
		
			for (var i = a; i < 6 ; i++) {
			
				buttonCount = holes[i].GetComponent<ButtonCount>();
		
				z++;
		
				if(z == 2){
				
					if(buttonCount.count == 1 || buttonCount.count == 2){
						Move(5-i);
				
						Debug.Log((5-i)+"!!!");
				
						yield break;
					}
				}else if(buttonCount.count == z){	
					Move(5-i);
					yield break;
				}
		
				Debug.Log(z+" "+i);
		
				yield return new WaitForSeconds(.1f);
			}
			yield return null;
		canMove = false;
		findEmptySlot(a-1);
		}
	}
	
	public virtual void  Start (){}
		
	/// <summary>
	/// Expects a non-empty array; index 0 seeds the maximum.
	/// </summary>
	public virtual int MaxValue ( int[] intArray  )
	{
		var maxVal = intArray[0];
		for (var i = 1; i < intArray.Length; i++)
			if (intArray[i] > maxVal)
				maxVal = intArray[i];
		return maxVal;
		
	}

	public virtual void  Main (){}
}
