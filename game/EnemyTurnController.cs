/*
 * Drives the AI side's turn and the match clock. Start runs a one-second loop that advances the
 * mm:ss clock and timeLimitToPlay, and each tick may try an automatic turn. In that turn, oddHole
 * ranks moves ending on an odd pile past pit 6, CheckLastHole ranks moves ending on an empty own
 * pit, and lastHoleChecker finds a move ending exactly on pit 6; CheckBest and then Move pick the
 * pit passed to ai.Hole. Update falls back to a random legal pit when nobody is moving and the
 * timer passes two seconds. The scans share results through fields, so their order matters.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

[Serializable]
public class EnemyTurnController : MonoBehaviour
{
    public GameObject[] holes;
    public AIControlMove aim;
    ButtonCount buttonCount;
    ButtonCount lastHole;
    int biggestInt;
    int biggestInt2;
    private int zeroHole;
    private int odd;

    public CheckWin chckWin;

    public AI ai;
    public MangalaControllerV2 aiPlayer;

    public Text txt;
    // clock
    int clock;
    int dak;
    int lastHoleNum;
    int lastHoleNum2;
    int lastHoleCheck;
    int bestHole;
    int storeHole;
    int otherHole;
    int oddOrZero;
    int oddOrZero2;
    bool emptySlot;
    public bool waitPlay;
    public string daki;
    public string sani;
    public bool auto;
    public int allarmaHole;

    public bool Allarma;		

    public int bigNum;
	
    public bool bBool; 

    public int timeLimitToPlay;
   
    /// <summary>
    /// waitPlay holds TryAutoTurn back until 0.3 s after Start.
    /// </summary>
    public System.Collections.IEnumerator WaitBeforeFirstTurn()
    {
	    yield return new WaitForSeconds (0.3f);
	    waitPlay=true;
    }
    /// <summary>
    /// Tries up to 1500 random pits from 0 to 5 and plays the first non-empty one; if all six are
    /// empty, nothing is played.
    /// </summary>
    public void forcePlay(){
		    timeLimitToPlay = 0;
	    for (int i = 0; i < 1500; i++) {   
		    int hole = UnityEngine.Random.Range (0, 6);
		    buttonCount = holes [hole].GetComponent<ButtonCount> ();
		    if (buttonCount.count >0) {
			    ai.Hole (hole);
			    Debug.Log ("FORCEPLAY!!");
			    break;
		    }
	    }
    }
    /// <summary>
    /// Waits 0.1 s, then sets Allarma for the largest qualifying pit and marks as isLastHole each
    /// empty pit where a move from pits 7 to 12 would land. The marking loop runs once per outer
    /// pass, so later passes see the earlier marks, and no mark is cleared here.
    /// </summary>
    public System.Collections.IEnumerator allarmaa()
    {
	    yield return new WaitForSeconds (0.1f);
	    bigNum = 0;
	    for(int i=0;i<6;i++){
		    buttonCount = holes[i].GetComponent<ButtonCount>();
		    // Records the largest pit whose landing pit is empty and flagged isLastHole; bigNum is
		    // reset on each call, so every call looks for its own largest.
		    if (buttonCount.forwardCount == 0 && buttonCount.forwardButtonCount.isLastHole && buttonCount.count>bigNum) {
			    bigNum = buttonCount.count;
			    Allarma = true;
			    allarmaHole = buttonCount.holeNum;
		    }
		    for(int y=7;y<13;y++){
			    ButtonCount playersHole = holes[y].GetComponent<ButtonCount>();
			    ButtonCount landingHole = null;

			    // Example: pit 9 with 3 stones lands on 9+3-1 = 11; landings at 13 or beyond are
			    // skipped.
			    if(playersHole.count>2&&y+playersHole.count-1<13){
				    landingHole = holes[y+playersHole.count-1].GetComponent<ButtonCount>();
				    if(landingHole.count==0)
					    landingHole.isLastHole = true;
			    }
			    if(playersHole.count==1 || playersHole.count==2){
				    if(y+1<13){
					    landingHole = holes[y+1].GetComponent<ButtonCount>();
					    if(landingHole.count==0){
						    landingHole.isLastHole=true;

					    }
				    }
			    }

		    }

	    }
    }
    
    public System.Collections.IEnumerator Start()
    {        
	    StartCoroutine (WaitBeforeFirstTurn ());
	    // Each second adds one to timeLimitToPlay and to the clock, and 60 seconds roll over into
	    // one minute.
	    while (true) {
		    timeLimitToPlay += 1;
		    clock = clock + 1;
		    if (clock > 59) {
			    clock = 0;
			    dak = dak + 1;
		    }
		    UpdateClockText();
		    yield return new WaitForSeconds (1);

	    }
    }

    public void Update(){
	    // timeLimitToPlay resets whenever anyone is moving or it is the player's turn, so
	    // forcePlay fires after about three idle seconds.
	    if(!ai.moving && !aim.playersTurn && !aiPlayer.moving)
	    {
		if(timeLimitToPlay>2)
			forcePlay();
	    }
	    else
		    timeLimitToPlay=0;
    }

    public  void UpdateClockText()
    {                
        
        // Minutes and seconds are padded to two digits, so 3 minutes 7 seconds shows 03:07.
        if (dak < 10)        
            daki="0"+dak;       
        else        
            daki=dak+"";
            
        if (clock < 10)        
            sani = "0"+clock;       
        else        
            sani = clock+"";        
        txt.text = daki + ":" + sani;

	    // Because the clock tick starts the turn, automatic play is tried at most once per second.
	    if(!ai.moving)
	    TryAutoTurn ();        
    }

    public  void TryAutoTurn()
    {
        // Auto play needs waitPlay, auto, hard mode, the AI's turn and a hidden blocker.
        if(waitPlay && auto && aim.hard && !aim.playersTurn && !aim.blocker.activeSelf)
        {
		StartCoroutine (allarmaa ());
		    // oddHole chains into CheckLastHole and then CheckBest, which waits 0.1 s, so
		    // lastHoleChecker sets storeHole and bBool before Move runs.
		    oddHole ();
		    lastHoleChecker ();
		    aim.enemyCanPlay = false;		    
	    }
    }

    /// <summary>
    /// Ranks moves by the odd count of a landing pit beyond index 6. For example, pit 4 with 5
    /// stones lands on 8, and if holes[8] holds 3, that becomes the candidate. The modulo wraps
    /// indices past the end of holes.
    /// </summary>
    public  void oddHole()
    {
	    biggestInt2=0;
	    for(int i=0;i<6;i++)
	    {
		    buttonCount= holes[i].GetComponent<ButtonCount>();
		    if(buttonCount.count>2)
			    lastHole = holes[(i+buttonCount.count-1)%holes.Length].GetComponent<ButtonCount>();
		    if(i+buttonCount.count-1>6 && lastHole.count%2==1 && lastHole.count>biggestInt2)
		    {
			    lastHoleNum2=i;
			    biggestInt2 = lastHole.count;
		    }
	    }
	    odd = biggestInt2;
	    CheckLastHole ();
    }

    public void CheckLastHole()
    {
	    biggestInt=0;
	    for(int i=0;i<6;i++)
	    {
		    
		    buttonCount= holes[i].GetComponent<ButtonCount>();
		    // Only landings inside the AI's own pits 0 to 5 count here, and an empty landing pit
		    // is valued by its forwardCount.
		    if(buttonCount.count>2 && i+buttonCount.count-1 < 6)
		    {
			    lastHole = holes[i+buttonCount.count-1].GetComponent<ButtonCount>();
			    if(lastHole.count==0)
				    if(lastHole.forwardCount>biggestInt)
				    {
					    lastHoleNum=i;
					    biggestInt = lastHole.forwardCount;
				    }
		    }
		    if(buttonCount.count==1 || buttonCount.count==2)
		    {
			    if(i+1<6)
			    {
				    lastHole = holes[i+1].GetComponent<ButtonCount>();
				    if(lastHole.count==0)
					    if(lastHole.forwardCount>biggestInt)
					    {
						    lastHoleNum=i;
						    biggestInt = lastHole.forwardCount;
					    }
			    }
		    }           
		    
	    }
	    zeroHole = biggestInt;
	    StartCoroutine (CheckBest());
    } 

    /// <summary>
    /// The three ifs exclude one another because odd and zeroHole do not change while this runs.
    /// The larger score supplies bestHole and oddOrZero, and the other supplies otherHole and
    /// oddOrZero2. storeHole is cleared here before lastHoleChecker sets it.
    /// </summary>
    public System.Collections.IEnumerator CheckBest()
    {
	    bestHole = 0;
	    storeHole = 0;
	    otherHole= 0;
	    oddOrZero = 0;
	    oddOrZero2 = 0;

	    if(odd > zeroHole)
	    {
		    bestHole = lastHoleNum2;
		    otherHole= lastHoleNum;
		    oddOrZero = odd;
		    oddOrZero2 = zeroHole;
		    yield return new WaitForSeconds (0.1f); 
		    Move (bestHole);
	    }


	    if(odd<zeroHole){	        
		    bestHole = lastHoleNum;
		    otherHole= lastHoleNum2;
		    oddOrZero = zeroHole;
		    oddOrZero2 = odd;
		    yield return new WaitForSeconds (0.1f); 
		    Move (bestHole);
	    }

	    if(odd == zeroHole)
	    {	                      

		    if(odd>=1)
		    {
			    
			    // On a tie the higher origin pit wins, and the empty-landing candidate is taken
			    // when its index is larger.
			    if(lastHoleNum>lastHoleNum2)
			    {
				    bestHole = lastHoleNum;
				    otherHole= lastHoleNum2;
				    oddOrZero = zeroHole;
				    oddOrZero2= odd;
				    yield return new WaitForSeconds (0.1f); 
				     Debug.Log("lastHoleNum>lastHoleNum2");
				    Move (bestHole);
			    }
			    else
			    {             
				    bestHole = lastHoleNum2;
				    otherHole= lastHoleNum;
				    oddOrZero = odd;
				    oddOrZero2= zeroHole;
				    yield return new WaitForSeconds (0.1f); 
				    Debug.Log("lastHoleNum<lastHoleNum2");
				    Move (bestHole);
			    }
		    }

		    // A tie at 1 is played above, so this call never makes a second move.
		    else if(odd==1){			    
			    Debug.Log ("odd==1" );
			    Move (lastHoleNum);
		    }
		    // When neither scan found a pit, bestHole and otherHole stay 0 and the store-landing
		    // pit, storeHole, is played.
		    else if(bestHole==0&&otherHole==0){
			    yield return new WaitForSeconds (0.1f); 
			     Debug.Log("bestHole==0&&otherHole==0");
			    Move (storeHole);
		    }
	    }        
    }

    /// <summary>
    /// Scans from pit 5 down for a move ending exactly on index 6, for example pit 3 with 4 stones
    /// or pit 5 with 1 or 2. The first one found sets storeHole and clears bBool. If none is found,
    /// any non-empty pit leaves bBool true; if all pits are empty, bBool keeps its earlier value.
    /// </summary>
    public void lastHoleChecker()
    {
	    
	    for (int i = 5; i > -1; i--) {
		    buttonCount = holes [i].GetComponent<ButtonCount> ();
		    if(buttonCount.count>2){
			    if(i+buttonCount.count-1==6){
				    storeHole = i;
				    bBool=false;
				    break;
			    }
			    else{
				    bBool =true;  
			    }
		    }

		    if(buttonCount.count==1 || buttonCount.count==2){
			    if(i+1==6){
				    storeHole = i;
				    bBool=false;
			    		    break;
			    }
			    else{
				    bBool =true;
			    }
		    }
	    }
	    
    }
    public void Move (int number)
    {
	    Debug.Log (storeHole + " " + biggestInt +" " + biggestInt2);
	    // With no store landing and no capture found, the move is random, unless Allarma is
	    // pending.
	    if (bBool && biggestInt == 0 && biggestInt2 == 0) {
		    Debug.Log (storeHole + " " + biggestInt +" " + biggestInt2+"asd");
		    for (int i = 0; i < 1500; i++) {   
			    int hole = UnityEngine.Random.Range (0, 6);
			    buttonCount = holes [hole].GetComponent<ButtonCount> ();
			    if (buttonCount.count > 0) {
				    if(Allarma)
				    {
					    Debug.Log("ALLARMA");
					    ai.Hole(allarmaHole);
					    Allarma = false;
				    }else
					    ai.Hole (hole);
				    break;
			    }
		    }
	    } else if (storeHole > bestHole) {
		    // Reached when the store-landing pit index is above bestHole. It is played if it is
		    // also above otherHole; otherwise otherHole is played when oddOrZero2 passes the
		    // threshold. The threshold is >= 1 when no store landing exists (bBool true) and > 1
		    // otherwise.
		    if (storeHole > otherHole) {
			    ai.Hole (storeHole);
		    } else {
			    if (bBool) {
				    if (oddOrZero2 >= 1) {
					    ai.Hole (otherHole);
				    } else {
					    ai.Hole (storeHole);
				    }
			    } else {
				    if (oddOrZero2 > 1) {
					    ai.Hole (otherHole);
				    } else {
					    ai.Hole (storeHole);
				    }
			    }
		    }
	    } else {
		    // Otherwise number is played when oddOrZero passes the same threshold, and storeHole
		    // is played when it does not. For example, bBool false with oddOrZero 1 plays
		    // storeHole.
		    if (bBool) {
			    if (oddOrZero >= 1) {
				    ai.Hole (number);
			    } else {
				    ai.Hole (storeHole);
			    }
		    } else {
			    if (oddOrZero > 1) {
				    ai.Hole (number);
			    } else {
				    ai.Hole (storeHole);
			    }
		    }
	    }
    }
}
