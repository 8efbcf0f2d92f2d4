/*
 * Chooses and plays the computer's move offline, and handles the turn text and leaving the scene.
 * Start picks at random who moves first and fetches five analysis components from the same
 * GameObject. Update then starts StartThis whenever canPlay is set on the computer's turn.
 * StartThis runs each component's Check and waits, then CheckBest turns the rule flags and target
 * holes into one hole index for ai.Hole. Depending on difficulty, it can fall back to defence or
 * to a random non-empty hole. Online, difficulty is forced to 0 and Update never starts this
 * chain.
 */
using UnityEngine;
using System.Collections;
using System;
using Random = UnityEngine.Random;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[Serializable]
public class AISystem : MonoBehaviour
{
    public GameObject[] playersHoles;
    public GameObject[] enemyHoles;
    public AI ai;
    /// <summary>
    /// CheckBest treats each ...Rule flag as meaning a move of that kind exists, and plays the
    /// matching thisHoleWillEndedAt... index.
    /// </summary>
    [HideInInspector]
    public bool lastHoleRule;
    [HideInInspector]
    public int thisHoleWillEndedAtLastHole;
    [HideInInspector]
    public bool zeroHoleRule;

    public bool online;

    public int thisHoleWillEndedAtZeroHole;
    [HideInInspector]
    public int zeroHolesLastHole;
    [HideInInspector]
    public int zeroCount;
    [HideInInspector]
    public int biggestZeroHole;

    [HideInInspector]
    public bool oddHoleRule;
    [HideInInspector]
    public int thisHoleWillEndedAtOddHole;
    [HideInInspector]
    public int biggestOddHole;

    [HideInInspector]
    public int bestChoose;
    [HideInInspector]
    public bool playerZeroHoleRule;
    [HideInInspector]
    public int thisHoleWillEndedAtZeroHolePlayer;
    /// <summary>
    /// defence compares the biggest...Player values to pick which player threat to block;
    /// enemyMustPlayThis and enemyMustPlayThisDoble hold the hole to play for each.
    /// </summary>
    public int biggestZeroHolePlayer;
    [HideInInspector]
    public int enemyMustPlayThis;

    [HideInInspector]
    public bool playerDoubleHoleRule;
    [HideInInspector]
    public int thisHoleWillEndedAtDoubleHolePlayer;
    public int biggestDoubleHolePlayer;
    [HideInInspector]
    public int enemyMustPlayThisDoble;

    public int bestDefence;

    [HideInInspector]
    public bool nowMustRandom;

    ButtonCount buttonCount;

    public bool canPlay;
    public int difficulty;
    FindZeroHole findZeroHole;
    FindDouble findDouble;
    FindLastHoleSix findLastHoleSix;
    DefansiveDouble defansiveDouble;
    DefansiveZero defansiveZero;

    public GameObject warningDialog;
    public Text txt;

    public bool playerCanPlay;
    public bool playersTurn;
    public int scoreAtStart;

    // Use this for initialization
    public virtual void Start()
    {
        // In OnlineScene the score at entry is kept, so quitting can charge 1000 points against
        // it.
        if (Application.loadedLevelName == "OnlineScene")
        {
            warningDialog.SetActive(false);
            scoreAtStart = PlayerPrefs.GetInt("Score");
        }

        if (online == false)
        {
            difficulty = PlayerPrefs.GetInt("Difficulty");

            // Coin flip for the opening turn: 0 gives the player the first move, 1 gives it to the
            // computer.
            int rnd = UnityEngine.Random.Range(0, 2);

            if (rnd == 0)
            {
                playersTurn = true;
                playerCanPlay = true;
            }
            else if (rnd == 1)
            {
                playersTurn = false;
                playerCanPlay = false;
            }

            // StartThis calls Check on each of these, so all five must sit on this GameObject when
            // playing offline.
            findZeroHole = this.gameObject.GetComponent<FindZeroHole>();
            findDouble = this.gameObject.GetComponent<FindDouble>();
            findLastHoleSix = this.gameObject.GetComponent<FindLastHoleSix>();
            defansiveDouble = this.gameObject.GetComponent<DefansiveDouble>();
            defansiveZero = this.gameObject.GetComponent<DefansiveZero>();
        }
        else if (online == true)                    
            difficulty = 0;                                               
    }

    public void WarningDialogYes(){
        // Quitting an online game stores the entry score minus 1000 and returns to playScene.
        PlayerPrefs.SetInt("Score", scoreAtStart - 1000);
        Application.LoadLevel("playScene");
    }

    public void WarningDialogNo(){       
        warningDialog.SetActive(false);        
    }

    public  void loadPlayScene()
    {        
        Network.Disconnect();
        Application.LoadLevel("playScene");
    }


    // Update is called once per frame
    public virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))                    
        {
            if (Application.loadedLevelName == "OnlineScene")
                warningDialog.SetActive(true);

            // In this edit-mode scene, Escape returns to the entrance scene.
            if (Application.loadedLevelName == "__EditModeScene3")
                Application.LoadLevel("entrance");
        }        
        

        if (playersTurn == false)
            txt.text = "Sıra Rakipte";
        else
            txt.text = "Sıra Sizde";

        if (online == false)
        {
            // canPlay acts as a one-shot trigger: StartThis clears it at once, so the chain runs
            // once each time something sets canPlay true.
            if (canPlay == true && playersTurn == false)
                StartCoroutine(StartThis());
        }
    }

    public IEnumerator StartThis()
    {
        // Cleared before any waiting, so the following Update frames do not start a second chain.
        canPlay = false;        
        // The defensive checks run first, then the last-hole, zero-hole and double checks.
        // CheckBest reads the fields as they stand after the wait.
        defansiveZero.Check();
        defansiveDouble.Check();
        findLastHoleSix.Check();
        findZeroHole.Check();
        findDouble.Check();

        // CheckBest adds its own 0.5 second wait, so about 0.7 seconds pass between the trigger
        // and the move.
        yield return new WaitForSeconds(0.2f);        
        StartCoroutine(CheckBest());
    }

    public IEnumerator defence()
    {
        // When both threats exist, the double defence wins unless the zero threat is at least two
        // larger. For example, double 3 and zero 4 gives 4 >= 4, so the double is defended, while
        // zero 5 picks enemyMustPlayThis.
        if (playerDoubleHoleRule == true && playerZeroHoleRule == true)
        {
            if (biggestDoubleHolePlayer + 1 >= biggestZeroHolePlayer)
            {
                bestDefence = enemyMustPlayThisDoble;
                yield return new WaitForSeconds(0.1f);
                MakeYourMove(bestDefence);

            }
            else
            {
                bestDefence = enemyMustPlayThis;
                yield return new WaitForSeconds(0.1f);
                MakeYourMove(bestDefence);
            }
        }

        if (playerDoubleHoleRule == false && playerZeroHoleRule == true)
        {
            bestDefence = enemyMustPlayThis;
            yield return new WaitForSeconds(0.1f);
            MakeYourMove(bestDefence);
        }

        if (playerDoubleHoleRule == true && playerZeroHoleRule == false)
        {
            bestDefence = enemyMustPlayThisDoble;
            yield return new WaitForSeconds(0.1f);
            MakeYourMove(bestDefence);
        }

        // With no player threat to block, a random non-empty hole is played.
        if (playerDoubleHoleRule == false && playerZeroHoleRule == false)
            random();

    }

    public void random()
    {
        Debug.Log("Random");

        // Up to 1500 draws. The drawn index goes to MakeYourMove without mirroring, and if every
        // hole is empty nothing is played.
        for (int rm = 0; rm < 1500; rm++)
        {
            int random = UnityEngine.Random.Range(0, 6);
            buttonCount = enemyHoles[random].GetComponent<ButtonCount>();
            if (buttonCount.count > 0)
            {
                MakeYourMove(random);
                break;
            }
        }
    }

    public void MakeYourMove(int num)
    {
        ai.Hole(num);
    }
        

    public IEnumerator CheckBest()
    {
        yield return new WaitForSeconds(0.5f);


        if (difficulty == 0 || difficulty == 1)
        {

            // With both zero and odd moves found, the larger of biggestZeroHole and biggestOddHole
            // decides, and a last-hole move can override by having the higher hole index.
            if (zeroHoleRule == true && oddHoleRule == true)
            {
                if (biggestZeroHole > biggestOddHole)
                {
                    if (lastHoleRule == true)
                    {
                        // This compares hole indices: last 3 against zero 1 picks 3. If the
                        // last-hole index is not higher and zeroCount is 0 or less, bestChoose
                        // keeps its previous value.
                        if (thisHoleWillEndedAtLastHole > thisHoleWillEndedAtZeroHole)
                            bestChoose = thisHoleWillEndedAtLastHole;
                        else if (zeroCount > 0)
                        {
                            // A single zero hole at index 4 is passed over in favour of the
                            // last-hole move.
                            if (zeroCount == 1 && thisHoleWillEndedAtZeroHole == 4)
                                bestChoose = thisHoleWillEndedAtLastHole;
                            else
                                bestChoose = thisHoleWillEndedAtZeroHole;
                        }
                    }
                    else
                        bestChoose = thisHoleWillEndedAtZeroHole;
                }

                if (biggestZeroHole < biggestOddHole)
                {
                    if (lastHoleRule == true)
                    {
                        if (thisHoleWillEndedAtLastHole > thisHoleWillEndedAtOddHole)
                            bestChoose = thisHoleWillEndedAtLastHole;
                        else
                            bestChoose = thisHoleWillEndedAtOddHole;
                    }
                    else
                        bestChoose = thisHoleWillEndedAtOddHole;
                }

                // On a tie a coin picks between the odd and zero moves, and lastHoleRule is not
                // considered.
                if (biggestZeroHole == biggestOddHole)
                {
                    int rndm = Random.Range(0, 2);

                    if (rndm == 0)
                        bestChoose = thisHoleWillEndedAtOddHole;
                    else if (rndm == 1)
                        bestChoose = thisHoleWillEndedAtZeroHole;
                }
            }

            if (zeroHoleRule == false && oddHoleRule == true)
            {
                if (lastHoleRule == true)
                {
                    if (thisHoleWillEndedAtLastHole > thisHoleWillEndedAtOddHole)
                        bestChoose = thisHoleWillEndedAtLastHole;
                    else
                        bestChoose = thisHoleWillEndedAtOddHole;
                }
                else
                    bestChoose = thisHoleWillEndedAtOddHole;
            }

            if (zeroHoleRule == true && oddHoleRule == false)
            {
                if (lastHoleRule == true)
                {
                    if (thisHoleWillEndedAtLastHole > thisHoleWillEndedAtZeroHole)
                        bestChoose = thisHoleWillEndedAtLastHole;
                    else if (zeroCount > 0)
                    {
                        if (zeroCount == 1 && thisHoleWillEndedAtZeroHole == 4)
                            bestChoose = thisHoleWillEndedAtLastHole;
                        else
                            bestChoose = thisHoleWillEndedAtZeroHole;
                    }
                }
                else
                    bestChoose = thisHoleWillEndedAtZeroHole;
            }

            // When no rule matched, difficulty 0 defends and difficulty 1 plays randomly, unless a
            // last-hole move exists.
            if (zeroHoleRule == false && oddHoleRule == false)
            {
                if (lastHoleRule == true)
                    bestChoose = thisHoleWillEndedAtLastHole;
                else
                {
                    if (difficulty == 0)
                    {
                        Debug.Log("DEFANCE");
                        StartCoroutine(defence());                        
                    }

                    if (difficulty == 1)
                    {
                        random();
                    }
                }
            }

            // Plays bestChoose whenever any flag is set. In the no-rule branch this only happens
            // through lastHoleRule, so it never adds a second move after defence or random.
            if (zeroHoleRule == true || oddHoleRule == true || lastHoleRule == true)
            {
                Debug.Log(bestChoose);
                MakeYourMove(bestChoose);
            }
        }

        // Difficulty 2 skips all rules and plays a random non-empty hole.
        if (difficulty == 2)
            random();
    }
}
