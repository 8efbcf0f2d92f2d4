/*
 * Labels scoreLimit in thousands with a K suffix, so 2500 shows 2.5K. It deactivates its object
 * once the stored Score reaches scoreLimit.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class DisableWithScore : MonoBehaviour
{
	public Text txt;
	
	public float scoreLimit;
	
	public virtual void  Start (){
		if(txt)
		txt.text = (scoreLimit/1000)+"K";
	}
	
	public virtual void  Update (){
		if(!(scoreLimit > PlayerPrefs.GetInt("Score"))){
			gameObject.SetActive(false);
		}
		
	}

	public virtual void  Main (){}
}
