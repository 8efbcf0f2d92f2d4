/*
 * Each frame rereads ColorNumber from PlayerPrefs and tints the ball Image for values 0 to 8. Any
 * other value, such as the 10 to 18 sprite choices, keeps the last tint.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Colors : MonoBehaviour
{
	
	public Image ball;
	
	public int colorNum;

	public virtual void  Start (){}
		
	public virtual void  Update ()
	{
		

		
		// A missing key reads as 0, which gives white.
		colorNum = PlayerPrefs.GetInt("ColorNumber");
		
		if (colorNum==0) {ball.color = Color.white;}
		
		if (colorNum==1) {ball.color = Color.gray;}
		
		if (colorNum==2) {ball.color = Color.black;}
		
		if (colorNum==3) {ball.color = Color.red;}
		
		if (colorNum==4) {ball.color = Color.blue;}
		
		if (colorNum==5) {ball.color = Color.green;}
		
		if (colorNum==6) {ball.color = Color.yellow;}
		
		if (colorNum==7) {ball.color = Color.magenta;}
		
		if (colorNum==8) {ball.color = Color.cyan;}

	}

	public virtual void  Main (){}
}
