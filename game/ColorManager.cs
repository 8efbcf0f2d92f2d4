/*
 * Runs a settings screen. Start restores the 2x-speed toggle and the difficulty toggles from
 * PlayerPrefs. Each Update writes the selected difficulty back, shows the stored score, and
 * applies the stored ColorNumber to the ball Image as either a tint or a sprite, also recording an
 * "img" key. changeColor only stores the number, so the ball changes on the next frame's Update.
 * Speed flips the speed flag and saves it.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

[System.Serializable]
public class ColorManager : MonoBehaviour
{
	/// <summary>
	/// imgs needs at least nine sprites. Indices 0 to 7 are picture choices, and index 8 is the
	/// sprite shared by every tinted color and by choice 18.
	/// </summary>
	public Sprite[] imgs;
	
	public int colorNum;
	public Image ball;
	public Text scoreText;
	public bool _2xSpeed;
	public Toggle tggle;
	public Toggle easy;
	public Toggle normal;
	public Toggle hard;

	public int _int;

	public virtual void  Start ()
	{
		// A missing "speed" key reads as 0, so the toggle starts off.
		if (PlayerPrefs.GetInt("speed")==1) {
			tggle.isOn=true;
			_2xSpeed=true;
		}

		else{
			tggle.isOn=false;
			_2xSpeed=false;}
		
		// Difficulty is stored inverted: 2 is easy, 1 normal and 0 hard. A missing key reads as 0,
		// so hard is selected by default.
		if(PlayerPrefs.GetInt("Difficulty")==2)
			easy.isOn=true;
		if(PlayerPrefs.GetInt("Difficulty")==1)
			normal.isOn=true;
		if(PlayerPrefs.GetInt("Difficulty")==0)
			hard.isOn=true;

	}

	/// <summary>
	/// Flips _2xSpeed and saves it as 1 or 0 under "speed". tggle.isOn is not touched here; only
	/// Start syncs the toggle from the stored value.
	/// </summary>
	public virtual void  Speed ()
	{

		if (_2xSpeed) {

			PlayerPrefs.SetInt("speed",0);
			_2xSpeed=false;
		}

		else{

			PlayerPrefs.SetInt("speed",1);
			_2xSpeed=true;


		}

	}

	public virtual void  Update ()
	{
		// _int keeps the difficulty stored before this frame's toggle check overwrites it.
		_int=PlayerPrefs.GetInt("Difficulty");
		// The checks run in the order easy, normal, hard, so if several toggles are on, hard's
		// value is the one saved.
		if(easy.isOn)
			PlayerPrefs.SetInt("Difficulty",2);
		if(normal.isOn)
			PlayerPrefs.SetInt("Difficulty",1);
		if(hard.isOn)
			PlayerPrefs.SetInt("Difficulty",0);

		scoreText.text = "Puan: "+PlayerPrefs.GetInt("Score");
		
		// ColorNumber 0 to 8 tints imgs[8] and stores img 0. Values 10 to 18 show an untinted
		// sprite. Any other value, such as 9, leaves the ball unchanged.
		colorNum = PlayerPrefs.GetInt("ColorNumber");
		
		if (colorNum==0) {
			
			PlayerPrefs.SetInt("img", 0);
			
			ball.sprite = imgs[8];
			
			ball.color = Color.white;
			
		}
		
		if (colorNum==1) {
			
			ball.color = Color.gray;
			
			ball.sprite = imgs[8];
			
			PlayerPrefs.SetInt("img", 0);
			
		}
		
		if (colorNum==2) {
			ball.color = Color.black;
			
			ball.sprite = imgs[8];
			
			PlayerPrefs.SetInt("img", 0);
		}
		
		if (colorNum==3) {
			
			ball.color = Color.red;
			
			ball.sprite = imgs[8];
			
			PlayerPrefs.SetInt("img", 0);
		}
		
		if (colorNum==4) {
			
			ball.color = Color.blue;
			
			ball.sprite = imgs[8];
			
			PlayerPrefs.SetInt("img", 0);
		}
		
		if (colorNum==5) {
			
			
			ball.color = Color.green;
			
			ball.sprite = imgs[8];
			
			
			PlayerPrefs.SetInt("img", 0);
		}
		
		if (colorNum==6) {
			
			
			ball.color = Color.yellow;
			
			ball.sprite = imgs[8];
			
			
			PlayerPrefs.SetInt("img", 0);
		}
		
		if (colorNum==7) {
			
			
			ball.color = Color.magenta;
			
			ball.sprite = imgs[8];
			
			
			PlayerPrefs.SetInt("img", 0);
		}
		
		if (colorNum==8) {
			
			ball.color = Color.cyan;
			
			ball.sprite = imgs[8];
			
			
			PlayerPrefs.SetInt("img", 0);
		}
		
		
		//////////////--------img--------
		if (colorNum==10) {
			
			// For 10 to 18 the stored img is colorNum minus 9 and the sprite index is colorNum
			// minus 10. For example, 12 stores 3 and shows imgs[2].
			PlayerPrefs.SetInt("img", 1);
			
			ball.color = Color.white;
			
			ball.sprite = imgs[0];
			
		}
		
		if (colorNum==11) {
			
			PlayerPrefs.SetInt("img", 2);
			
			ball.color = Color.white;
			
			ball.sprite = imgs[1];
			
		}
		if (colorNum==12) {
			
			PlayerPrefs.SetInt("img", 3);
			
			ball.color = Color.white;
			
			ball.sprite = imgs[2];
			
		}
		if (colorNum==13) {
			
			PlayerPrefs.SetInt("img", 4);
			
			ball.color = Color.white;
			
			ball.sprite = imgs[3];
			
		}
		if (colorNum==14) {
			
			PlayerPrefs.SetInt("img", 5);
			
			ball.color = Color.white;
			
			ball.sprite = imgs[4];
			
		}
		if (colorNum==15) {
			
			PlayerPrefs.SetInt("img", 6);
			
			ball.color = Color.white;
			
			ball.sprite = imgs[5];
			
		}
		if (colorNum==16) {
			
			PlayerPrefs.SetInt("img", 7);
			
			ball.color = Color.white;
			
			ball.sprite = imgs[6];
			
		}
		if (colorNum==17) {
			
			PlayerPrefs.SetInt("img", 8);
			
			ball.color = Color.white;
			
			ball.sprite = imgs[7];
			
		}
		if (colorNum==18) {
			
			PlayerPrefs.SetInt("img", 9);
			
			ball.color = Color.white;
			
			ball.sprite = imgs[8];
			
		}

	}

	/// <summary>
	/// This only persists the choice; Update rereads ColorNumber and redraws the ball.
	/// </summary>
	public virtual void  changeColor ( int num  ){
		PlayerPrefs.SetInt("ColorNumber", num);
	}

	public virtual void  Back (){Application.LoadLevel("entrance");}

	public virtual void  Main (){}
}
