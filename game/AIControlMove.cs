/*
 * Chooses and times the computer's moves on top of the shared AI object and the board holes.
 * FixedUpdate rereads the saved difficulty on every physics step. On the computer's turn, when
 * enemyCanPlay is set, it schedules PlayByDifficulty. That method either plays a random non-empty
 * hole or runs the search chain searchLastHole, findEmptySlot, calculate and frontHoleRule, which
 * can end in RandomPlay. These coroutines share the buttonCount, bol, canMove and canRandom
 * fields, and index c in holes is played as 5 - c. Separately, a one-second counter forces a
 * random move once the board has sat idle on the computer's turn.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[Serializable]
public class AIControlMove : MonoBehaviour
{
    public AI ai;
    public MangalaControllerV2 aiPlayer;
    public bool hard = false;
    public bool playersTurn = false;
    public GameObject blocker;
    public Text txt;
    public bool easy;
    public GameObject[] holes;
    public ButtonCount buttonCount;
    public EnemyTurnController checkBest;
    public int randm;
    public bool enemyCanPlay;
    public int rndm;
    public bool manuel;

    public bool canMove;
    public bool canRandom;
    public GameObject[] frontHoles;
    public ButtonCount btn;

    public int bol;
    public int timeLimitToPlay;
    public Text rxt;

    // Use this for initialization
    IEnumerator Start()
    {
        // Counts whole seconds for the component's lifetime. Update resets it whenever someone is
        // moving or it is the player's turn, so it measures idle time on the computer's turn.
        while (true)
        {
            timeLimitToPlay += 1;
            yield return new WaitForSeconds(1);
        }        
    }

    
    void FixedUpdate()
    {
        // The turn is the game's, set by the rules of both hands.
        playersTurn = ai.aiSystem.playersTurn;
        // Stored value 2 means random moves, 1 means the hole search and 0 sets hard. Any other
        // stored value leaves the flags as they were.
        if (PlayerPrefs.GetInt("Difficulty") == 2)
        {
            easy = true;
            hard = false;
            checkBest.enabled = false;
        }

        if (PlayerPrefs.GetInt("Difficulty") == 1)
        {
            easy = false;
            hard = false;                        
            checkBest.enabled = false;
        }
        if (PlayerPrefs.GetInt("Difficulty") == 0)
        {                                           
            // With hard set, manuel becomes true below, so nothing is scheduled here and forcePlay
            // does nothing.
            hard = true;
            easy = false;
        }

        if (hard == true)
            manuel = true;
        else if (hard == false)
            manuel = false;

        // enemyCanPlay is cleared right after scheduling, so one turn schedules PlayByDifficulty
        // only once until something sets it true again.
        if (playersTurn == false && blocker.activeSelf == false && enemyCanPlay == true &&
             manuel == false)
        {
            Invoke("PlayByDifficulty", 0.1f);
            enemyCanPlay = false;
        }
    }

    IEnumerator frontHoleRule()
    {
        // i is declared outside the loop so that after a break it still names the front hole whose
        // target held an odd count, and Move(i) plays that hole.
        int i;
        for (i = 0; i < 6; i++)
        {
            buttonCount = frontHoles[i].GetComponent<ButtonCount>();
            // lastHoleObject values 7 to 12 index the same frontHoles array, so that array needs
            // at least 13 entries.
            if (buttonCount.lastHoleObject < 13 && buttonCount.lastHoleObject > 6)
            {
                btn = frontHoles[buttonCount.lastHoleObject].GetComponent<ButtonCount>();

                if (btn.count % 2 == 1)
                {
                    this.canRandom = false;
                    break;
                }

            }

            // Checks one front hole per frame.
            yield return null;
        }

        // This relies on canRandom being true on entry; it is set back to true at the end so the
        // next call starts the same way.
        if (canRandom == false)
            Move(i);
        else if (canRandom == true)
            RandomPlay();

        this.canRandom = true;
    }

    void StartFrontHoleRule()
    {
        StartCoroutine(frontHoleRule());
    }

    /// <summary>
    /// Runs through Invoke from FixedUpdate, 0.1 seconds after scheduling.
    /// </summary>
    void PlayByDifficulty()
    {
        if (easy == true)
            RandomPlay();
        else if (easy == false)
            StartCoroutine(searchLastHole());
    }

    void Update()
    {
        // Both sides must be still on the computer's turn; once the counter passes 2, that is
        // three idle seconds, a move is forced.
        if (ai.moving == false && playersTurn == false && aiPlayer.moving == false )
        {                                  
            if (timeLimitToPlay > 2)            
                forcePlay();            
        }
        else
        {
            timeLimitToPlay = 0;
        }

        if (Input.GetKeyDown(KeyCode.Escape))
            Application.LoadLevel(0);

        if (playersTurn == false)
            txt.text = "Sıra Rakipte";
        else
            txt.text = "Sıra Sende";
    }
    
    public void Move(int number)
    {        
        // Resetting bol starts a fresh six-hole count for findEmptySlot after each move.
        bol = 0;
        ai.Hole(number);        
    }

    IEnumerator searchLastHole()
    {
        // Checks holes 0 to 5, one every 0.1 seconds, and the first match plays and stops. Hole c
        // > 0 matches when it holds c + 2 stones, so holes[3] with 5 stones plays Move(2); hole 0
        // matches on exactly 1 stone.
        for (int c = 0; c < 6; c++)
        {
            buttonCount = holes[c].GetComponent<ButtonCount>();

            if (c == 0)
            {
                if (buttonCount.count == 1)
                {
                    Move(5);
                    break;
                }
                
            }

            else if (c > 0 )
            {
                if (buttonCount.count - c == 2 )
                {
                    Move(5 - c);
                    break;
                }                
                
                else if (c == 5)
                {                    
                    findEmptySlot(5);
                    break;
                }
                
            }

            yield return new WaitForSeconds(0.1f);            
        }
    }

    public void findEmptySlot(int num)
    {                
        // Scans from num down to 0. bol is not reset here, so counts carry over through
        // calculate's findEmptySlot(a - 1). When six holes have been examined since the last Move,
        // the front-hole rule starts. With num = -1 the loop does not run.
        for (int b = num; b > -1; b--)
        {
            
            bol++;

            buttonCount = holes[b].GetComponent<ButtonCount>();

            if (buttonCount.count == 0)
            {
                  canMove = true;
                // An empty hole only starts calculate when its forwardCount is above zero;
                // otherwise the scan keeps going down.
                if (buttonCount.forwardCount > 0)
                {
                    // The break hands control to calculate, which resumes this scan at b - 1 if it
                    // finds no move.
                    StartCoroutine(calculate(b));
                    break;
                }
                                
            }

            if (bol == 6)
                StartFrontHoleRule();
                     
        }
    }

    /// <summary>
    /// From empty hole a, scans forward: the second hole is played if it holds 1 or 2 stones, any
    /// other hole if its count equals its distance z. The search continues below a only when no
    /// move was made.
    /// </summary>
    public IEnumerator calculate(int a)
    {
        // z is the distance from a, that is z = c - a + 1. For example, a = 1 with holes[2]
        // holding 2 stones gives z = 2 and plays Move(3).
        int z = 0;

        if (canMove == true)
        {
            for (int c = a; c < 6; c++)
            {
                buttonCount = holes[c].GetComponent<ButtonCount>();
                z++;
                
                // When z == 2 the equality test below is skipped, but a count of 2 still matches
                // through this first test.
                if (z == 2)
                {
                    if (buttonCount.count == 1 || buttonCount.count == 2)
                    {
                        Move(5 - c);
                        Debug.Log(holes[5 - c].GetComponent<ButtonCount>().count);
                        yield break;
                    }
                    
                }

                else if (buttonCount.count == z)
                {                    
                    Move(5 - c);
                    yield break;
                }

                yield return new WaitForSeconds(0.1f);               
                
            }
            this.canMove = false;
        }
                // Reached only when no move was made, because both moves end with yield break.
                findEmptySlot(a - 1);
    }

    public void RandomPlay()
    {
        // Stops after 1500 draws, so if every hole is empty no move is made.
        for (int f = 0; f < 1500; f++)
        {
            randm = UnityEngine.Random.Range(0, 6);
            Debug.Log(randm);

            buttonCount = holes[randm].GetComponent<ButtonCount>();
            if (buttonCount.count > 0)
            {
                // holes runs in reverse, so the played index is mirrored (5 - randm).
                ai.Hole(5 - randm);
                break;
            }
        }
    }

    public void forcePlay()
    {
        // In hard mode nothing happens here.
        if (hard == false)
        {
            // Resetting the counter first stops Update from calling this again on the next frame.
            timeLimitToPlay = 0;
            for (int g = 0; g < 1500; g++)
            {
                int randm2 = UnityEngine.Random.Range(0, 6);

                buttonCount = holes[randm2].GetComponent<ButtonCount>();

                if (buttonCount.count > 0)
                {
                    ai.Hole(5 - randm2);
                    rxt.text = "FORCEPLAY!!";
                    Debug.Log("FORCEPLAY!!");
                    break;
                }
            }
        }
    }
    
    /// <summary>
    /// Returns the largest element, so {3, 7, 2} gives 7. The array must be non-empty because
    /// intArray[0] is read first.
    /// </summary>
    public int MaxValue(int[] intArray)
    {                
        int e = intArray[0];
        for (int b = 1; b < intArray.Length; b++)
            if (intArray[b] > e)
                e = intArray[b];
        return e;
    }
}
