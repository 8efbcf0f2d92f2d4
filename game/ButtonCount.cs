/*
 * Tracks one pit's stone count and, each frame, predicts where a move from that pit would end.
 * Update derives the landing index lastHoleObject from holeNum and count, looks the landing pit up
 * in the AISystem enemyHoles or playersHoles array chosen by playerHole, and copies its count into
 * lastHoleCount. The AI scanner classes read these fields to rank moves. Update then shows the
 * count as text and picks a sprite from one of ten arrays by the saved "img" setting.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;
using UnityEngine.UI;

[Serializable]
public class ButtonCount : MonoBehaviour
{
    public int holeNum;
    public int count;    
    public bool lastHoled;    
    public int forwardCount;
    public GameObject forwardHole;
    public ButtonCount forwardButtonCount;
    public Text txt;
    public Image image;
    public int forwardNum;
    public Sprite[] img;
    public Sprite[] img2;
    public Sprite[] img3;
    public Sprite[] img4;
    public Sprite[] img5;
    public Sprite[] img6;
    public Sprite[] img7;
    public Sprite[] img8;
    public Sprite[] img9;
    public Sprite[] img10;

    
    public bool lastHole;
    public int lastHoleObject;
    
    public string tagg;

    public bool isLastHole;

    public AISystem aiSystem;
    public int lastHoleCount;
    public bool isEmpty;


    public bool playerHole;
    
    // Use this for initialization
    public void Start()
    {

    }

    // Update is called once per frame
    public void Update()
    {

	    // Pits with lastHole set skip prediction and sprite choice and keep whatever
	    // lastHoleObject they last held; only lastHoled and the text still refresh.
	    if(!lastHole)
	    {
		    ButtonCount button = null;
		    // The forward pit is looked up by tag every frame; its count feeds forwardCount when
		    // this pit is empty.
		    forwardHole = GameObject.FindGameObjectWithTag(tagg);
		    forwardButtonCount= forwardHole.GetComponent<ButtonCount>();	 

		    if(count>2)	    
		    {
			    // The landing index counts the origin pit as the first of count pits: holeNum 3
			    // with 5 stones gives 3+5-1 = 7. Both branches compute it the same way, and the
			    // index must lie inside the chosen array.
			    if((holeNum+count-1)>6)
			    {	                        
				    lastHoleObject = holeNum+count-1;	                        
				    isEmpty= false;

				    if(!playerHole)
					    button = aiSystem.enemyHoles[lastHoleObject].GetComponent<ButtonCount>();
				    else
					    button = aiSystem.playersHoles[lastHoleObject].GetComponent<ButtonCount>(); 

				    // lastHoleCount is refreshed only while the landing pit is not flagged
				    // isLastHole; otherwise it keeps its earlier value.
				    if(!button.isLastHole)
					    lastHoleCount = button.count;                               

			    }
			    else
			    {
				    lastHoleObject = holeNum+count-1;	                        
				    isEmpty= false;

				    if(!playerHole)
					    button = aiSystem.enemyHoles[lastHoleObject].GetComponent<ButtonCount>();
				    else
					    button = aiSystem.playersHoles[lastHoleObject].GetComponent<ButtonCount>(); 

				    if(!button.isLastHole)
					    lastHoleCount = button.count;                               
			    }
		    }
		    // With one or two stones the landing is the next pit, so holeNum 3 gives 4.
		    if(count==1 || count==2)
		    {
			    lastHoleObject = holeNum+1;
			    isEmpty= false;
			    if(!playerHole)
				    button = aiSystem.enemyHoles[lastHoleObject].GetComponent<ButtonCount>();
			    else
				    button = aiSystem.playersHoles[lastHoleObject].GetComponent<ButtonCount>(); 

			    if(!button.isLastHole)
				    lastHoleCount = button.count;
		    }
		    // An empty pit lands on itself and takes the forward pit's count as forwardCount; any
		    // non-empty pit resets forwardCount to 0.
		    if(count == 0)
		    {                        
			    lastHoleObject = holeNum;
			    isEmpty = true;
			    forwardCount=forwardButtonCount.count;	                       
		    }
		    else                
			    forwardCount = 0;

	    } 

	    // Landing indices 6, 13 and 20 are the ones that set lastHoled.
	    if(lastHoleObject == 6 || lastHoleObject== 13 || lastHoleObject == 20)
		    lastHoled = true;
	    else
		    lastHoled = false;



	    txt.text = count.ToString ();

	    if(!lastHole)
	    {
		    // Setting values 0 to 9 select img through img10; any other value leaves the sprite
		    // unchanged.
		    if(PlayerPrefs.GetInt ("img")==0){
			    // Counts above 11 reuse sprite 11, so each array needs at least 12 entries; a
			    // negative count would index out of range.
			    if (count > 11) {
				    image.sprite = img [11];
			    } else {
				    image.sprite = img [count];
			    }
		    }

		    if(PlayerPrefs.GetInt ("img")==1){
			    if (count > 11) {
				    image.sprite = img2 [11];
			    } else {
				    image.sprite = img2 [count];
			    }
		    }

		    if(PlayerPrefs.GetInt ("img")==2){
			    if (count > 11) {
				    image.sprite = img3 [11];
			    } else {
				    image.sprite = img3 [count];
			    }
		    }

		    if(PlayerPrefs.GetInt ("img")==3){
			    if (count > 11) {
				    image.sprite = img4 [11];
			    } else {
				    image.sprite = img4 [count];
			    }
		    }

		    if(PlayerPrefs.GetInt ("img")==4){
			    if (count > 11) {
				    image.sprite = img5 [11];
			    } else {
				    image.sprite = img5 [count];
			    }
		    }

		    if(PlayerPrefs.GetInt ("img")==5){
			    if (count > 11) {
				    image.sprite = img6 [11];
			    } else {
				    image.sprite = img6 [count];
			    }
		    }

		    if(PlayerPrefs.GetInt ("img")==6){
			    if (count > 11) {
				    image.sprite = img7 [11];
			    } else {
				    image.sprite = img7 [count];
			    }
		    }

		    if(PlayerPrefs.GetInt ("img")==7){
			    if (count > 11) {
				    image.sprite = img8 [11];
			    } else {
				    image.sprite = img8 [count];
			    }
		    }

		    if(PlayerPrefs.GetInt ("img")==8){
			    if (count > 11) {
				    image.sprite = img9 [11];
			    } else {
				    image.sprite = img9 [count];
			    }
		    }

		    if(PlayerPrefs.GetInt ("img")==9){
			    if (count > 11) {
				    image.sprite = img10 [11];
			    } else {
				    image.sprite = img10 [count];
			    }
		    }
	    }
    }
}
