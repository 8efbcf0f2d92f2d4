/*
 * Drives the computer's hand in a sowing board game. Hole picks up a pit's stones, and a chain of
 * coroutines carries the hand pit by pit, dropping one stone in each, then resolves where the last
 * stone lands. Pit counts live in ButtonCount components on holeButtons, pit 6 is the store that
 * captures go to, and positions gives where the hand moves. Hole sets the shared flags rule1,
 * rule2 and rule4 before sowing; MoveNextHole reads them to choose a plain drop, a capture across
 * the board through Rule2, Rule21 and Rule22, or banking the landing pit through Rule4. Each path
 * that completes ends in Rule3, which hands the turn to aiSystem.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

[Serializable]
public class AI : MonoBehaviour { 

	[Header("")]
	[Header("________Lumen Craft Works________")]
	public float moveSpeed;
	public float waitTime;

	[Header("_______________Rules________________")]
	public bool rule1;
	public bool rule2;
	public bool rule4;
	/// <summary>
	/// Set each frame from the hand's z position; while it is true, Hole ignores input.
	/// </summary>
	public bool moving;
	GameObject lastHole;
	int lastHoleNumber;
	Vector3 startPosition;
	/// <summary>
	/// Set when the previous move ended in the store at 6; while it is true, Hole keeps the
	/// previous forwardHole instead of recomputing it.
	/// </summary>
	bool rule2istisna;

	[Header("______________Variables______________")]
	public CheckWin chckWin;
	public Image image;
	bool clicked;
	/// <summary>
	/// Alpha of the fade-out image, counted down by 1.5 per frame from 255, so the fade lasts about
	/// 170 frames and its length depends on frame rate.
	/// </summary>
	float opacity = 255;
	public Transform[] positions;
	public GameObject[] holeButtons;
	public AIControlMove acm;
	public AISystem aiSystem;
	ButtonCount counts;
	ButtonCount lastCount;
	/// <summary>
	/// Count of the landing pit read before sowing starts; zero means the last stone lands in an
	/// empty pit.
	/// </summary>
	int lastCountCount;
	public GameObject blocker;
	public int forwardHole;
	public int forwardHoleCount;
	/// <summary>
	/// Last non-zero count seen in forwardHole. Rule22 banks this value because Rule21 has already
	/// emptied that pit by then.
	/// </summary>
	public int fHC;
	int a;
	public ButtonCount enemyHole;
	public GameObject winDialog;
	int enemyBullet;
	public bool _2xSpeed;

	// Use this for initialization
	public virtual void Start () {
        startPosition = transform.position;
        blocker.SetActive(false);
        clicked = true;
        // Double speed comes from the saved preference; speed() flips it only for this session
        // because it writes nothing back.
        if (PlayerPrefs.GetInt("speed") == 1)
        {
            _2xSpeed = true;
        }
        else {
            _2xSpeed = false;
        }
    }
    public virtual void speed() {
        _2xSpeed = !_2xSpeed;
    }
	// Update is called once per frame
	public virtual void Update () {
		ButtonCount c = holeButtons [forwardHole].GetComponent<ButtonCount> ();
		forwardHoleCount = c.count;
		if (forwardHoleCount > 0) {
			fHC = forwardHoleCount;
		}

		if (transform.position.z <= -1.7f) {
			moving = true;
		} else {
			moving = false;
		}

		if (Input.GetKeyDown (KeyCode.A)) {
			// Random.Range with ints excludes the upper bound, so this debug key picks pits 0 to
			// 4.
			int i = UnityEngine.Random.Range (0, 5);
			Hole (i);
		}

        if (_2xSpeed) {
            moveSpeed = 0.3f;
            waitTime = 0.6f;
        }
        else {
            moveSpeed = 0.4f;
            waitTime = 0.8f;
        }

		// With Time.timeScale 2, Take plays at speed 0.5 and the waits below last length × 2
		// scaled seconds, so the clip takes its own length in real time; Drop plays twice as fast.
		GetComponent<Animation> () ["Take"].speed = 1/Time.timeScale;
		GetComponent<Animation> () ["Drop"].speed = 1/Time.timeScale*2;


		enemyBullet = enemyHole.count;



		if (opacity <= 0) {
			opacity = 0;
			clicked = false;
			image.gameObject.SetActive (false);
		}

		if (clicked) {
			opacity-=1.5f;
			if (image.gameObject.activeSelf == true) {
				image.color = new Color32 (0, 0, 0, (byte)opacity);
			}
		}
	}

	/// <summary>
	/// Moves the hand onto the chosen pit, plays Take, then starts sowing. A single stone (rule1)
	/// is carried on whole; otherwise one stone stays behind, so count − 1 are passed on.
	/// </summary>
	public virtual IEnumerator MoveToPosition(Vector3 newPosition, float time, int currentHoleNumber1) {		
		counts = holeButtons [currentHoleNumber1].GetComponent<ButtonCount> ();

		float elapsedTime = 0;
		Vector3 startingPos = transform.position; 
		while (elapsedTime < time)
		{		
			// Scaling t by 1.1 makes the hand reach the pit after about 91% of time; Lerp clamps t
			// at 1 for the rest.
			transform.position = Vector3.Lerp(startingPos, newPosition, elapsedTime / time*1.1f);
			elapsedTime += Time.deltaTime;
			yield return null;
		}

		GetComponent<Animation> ().Play ("Take");
		yield return new WaitForSeconds (GetComponent<Animation> () ["Take"].length*Time.timeScale); 

		if (!rule1) {
			StartCoroutine(MoveNextHole(currentHoleNumber1, counts.count-1));
		}
		else {
			StartCoroutine(MoveNextHole(currentHoleNumber1, counts.count));
		}
	}


	/// <summary>
	/// Empties the start pit, then steps the hand forward one pit per stone. With rule1 off, each
	/// pass drops a stone in the current pit before moving on, so the start pit gets one back.
	/// Example: 3 stones in pit 2 give totalButtonNumber 2; pits 2 and 3 get one each in the loop
	/// and pit 4 gets the last one below, matching lastHoleNumber 2 + 3 − 1 = 4.
	/// </summary>
	public virtual IEnumerator MoveNextHole(int holeNumber, int totalButtonNumber)
	{
		counts = holeButtons [holeNumber].GetComponent<ButtonCount> ();
		counts.count = 0;
		while (totalButtonNumber > 0) {

			counts = holeButtons [holeNumber].GetComponent<ButtonCount> ();

			if (!rule1) {
				counts.count = counts.count + 1;
			}
			yield return new WaitForSeconds (0.1f); 
			totalButtonNumber--;
			yield return null;
			holeNumber++;
			StartCoroutine(MoveToNextHole(positions [holeNumber].position, moveSpeed));
			yield return new WaitForSeconds (waitTime);

			// The last stone is handled here rather than in the loop: a plain drop, a capture
			// across (rule2), or banking the landing pit (rule4).
			if (totalButtonNumber == 0) {
				rule1 = false;
				rule2istisna = false;

				counts = holeButtons [holeNumber].GetComponent<ButtonCount> ();

				if (!rule4) {
					if (!rule2) {
						counts.count = counts.count + 1;
						GetComponent<Animation> ().Play ("Drop");
						yield return new WaitForSeconds (GetComponent<Animation> () ["Drop"].length*Time.timeScale); 
						StartCoroutine(MoveToNextHole(startPosition, moveSpeed));
						yield return new WaitForSeconds (waitTime); 
						rule1 = false;
						blocker.SetActive (false);
						GetComponent<Animation> ().Play ("Drop");
						yield return new WaitForSeconds (GetComponent<Animation> () ["Drop"].length*Time.timeScale); 
						Rule3();
					}
					else {
						lastCountCount = 0;
						StartCoroutine (Rule2 (positions [6]));
					}	
				}
				else {

					yield return new WaitForSeconds (GetComponent<Animation> () ["Drop"].length*Time.timeScale); 
					// Rule4 banks the landing pit's count plus the sown stone.
					StartCoroutine (Rule4 (positions [6], counts.count));
					lastCountCount = 0;
					// This runs once Rule4 has reached its first yield, while counts still points
					// at the landing pit. Rule4 repoints counts to the store only after that
					// yield, and num was passed by value.
					counts.count = 0;
				}
				rule2 = false;
			}
		}
	}

	public virtual IEnumerator Rule4(Transform pos, int num)
	{
		float elapsedTime = 0;
		Vector3 startingPos = transform.position; 

		while (elapsedTime < moveSpeed)
		{		
			transform.position = Vector3.Lerp(startingPos, pos.position, elapsedTime / moveSpeed);
			elapsedTime += Time.deltaTime;
			yield return null;
			// Reassigning the shared counts field here is what makes the final addition land on
			// the store and not on whichever pit counts held before.
			counts = holeButtons [6].GetComponent<ButtonCount> ();
		}

		GetComponent<Animation> ().Play ("Drop");
		yield return new WaitForSeconds (GetComponent<Animation> () ["Drop"].length*Time.timeScale); 
		StartCoroutine (Rule23 ());
		counts.count = counts.count + (num + 1);
	}

	/// <summary>
	/// First step of a capture: carries the landing stone to the store and adds 1 there, then
	/// starts Rule21 for the opposite pit.
	/// </summary>
	public virtual IEnumerator Rule2(Transform pos)
	{
		float elapsedTime = 0;
		Vector3 startingPos = transform.position; 

		while (elapsedTime < moveSpeed)
		{		
			transform.position = Vector3.Lerp(startingPos, pos.position, elapsedTime / moveSpeed);
			elapsedTime += Time.deltaTime;
			yield return null;
			counts = holeButtons [6].GetComponent<ButtonCount> ();
		}

		GetComponent<Animation> ().Play ("Drop");
		yield return new WaitForSeconds (GetComponent<Animation> () ["Drop"].length*Time.timeScale); 
		StartCoroutine (Rule21 (positions [forwardHole]));
		counts.count = counts.count + 1;
	}

	/// <summary>
	/// Moves to forwardHole, plays Take and empties it. The count is not added anywhere here;
	/// Rule22 banks fHC instead.
	/// </summary>
	public virtual IEnumerator Rule21(Transform pos)
	{
		yield return new WaitForSeconds (waitTime);

		float elapsedTime = 0;
		Vector3 startingPos = transform.position; 

		while (elapsedTime < moveSpeed)
		{		
			transform.position = Vector3.Lerp(startingPos, pos.position, elapsedTime / moveSpeed);
			elapsedTime += Time.deltaTime;
			yield return null;
		}

		GetComponent<Animation> ().Play ("Take");

		counts = holeButtons [forwardHole].GetComponent<ButtonCount> ();
		counts.count = 0;
		StartCoroutine (Rule22 (positions [6]));
	}

	public virtual IEnumerator Rule22(Transform pos)
	{
		yield return new WaitForSeconds (waitTime); 

		float elapsedTime = 0;
		Vector3 startingPos = transform.position; 

		while (elapsedTime < moveSpeed)
		{		
			transform.position = Vector3.Lerp(startingPos, pos.position, elapsedTime / moveSpeed);
			elapsedTime += Time.deltaTime;
			yield return null;
		}

		GetComponent<Animation> ().Play ("Drop");
		yield return new WaitForSeconds (GetComponent<Animation> () ["Drop"].length*Time.timeScale); 
	
		counts = holeButtons [6].GetComponent<ButtonCount> ();
		// fHC is used because forwardHoleCount is re-read every frame and is already 0 after
		// Rule21.
		counts.count = counts.count + fHC;
		StartCoroutine (Rule23 ());
	}

	/// <summary>
	/// Shared return leg for both capture paths: brings the hand home, passes the turn through
	/// Rule3, lifts the blocker and clears every rule flag for the next move.
	/// </summary>
	public virtual IEnumerator Rule23()
	{
		yield return new WaitForSeconds (waitTime); 

		float elapsedTime = 0;
		Vector3 startingPos = transform.position; 

		while (elapsedTime < moveSpeed)
		{		
			transform.position = Vector3.Lerp(startingPos, startPosition, elapsedTime / moveSpeed);
			elapsedTime += Time.deltaTime;
			yield return null;
		}

		GetComponent<Animation> ().Play ("Drop");
		yield return new WaitForSeconds (GetComponent<Animation> () ["Drop"].length*Time.timeScale); 

		Rule3 ();
		blocker.SetActive (false);
		rule2istisna = false;
		rule2 = false;

		rule1 = false;
		rule4 = false;
	}

	/// <summary>
	/// A plain lerp to a point. Callers do not wait on it; they sleep for waitTime, which is longer
	/// than moveSpeed at both speeds.
	/// </summary>
	public virtual IEnumerator MoveToNextHole(Vector3 newPosition, float time)
	{
		float elapsedTime = 0;
		Vector3 startingPos = transform.position; 
		while (elapsedTime < time)
		{		
			transform.position = Vector3.Lerp(startingPos, newPosition, elapsedTime / time);
			elapsedTime += Time.deltaTime;
			yield return null;
		}
	
	}

	// Hole
	public virtual void Hole(int currentHoleNumber) {
		Debug.Log (currentHoleNumber);

		// Hole is ignored while the hand is below z -1.7, during the player's turn or for an empty
		// pit. The blocker stays on until a chain ends.
		if (!moving && !aiSystem.playersTurn && holeButtons [currentHoleNumber].GetComponent<ButtonCount> ().count > 0) {
			blocker.SetActive (true);
			counts = holeButtons [currentHoleNumber].GetComponent<ButtonCount> ();

			// The last pit is start + count − 1 because the start pit keeps one stone; for a
			// single stone it is start + 1. lastCountCount is read now, before any stone moves.
			if (counts.count > 1) {
				StartCoroutine (MoveToPosition (positions [currentHoleNumber].position, moveSpeed, currentHoleNumber));
				lastHoleNumber = currentHoleNumber + counts.count - 1;
				lastHole = holeButtons [lastHoleNumber];
				lastCount = lastHole.GetComponent<ButtonCount> ();
				lastCountCount = lastCount.count;
			}
			if (counts.count == 1) {
				StartCoroutine (MoveToPosition (positions [currentHoleNumber].position, moveSpeed, currentHoleNumber));
				rule1 = true;
				lastHoleNumber = currentHoleNumber + 1;
				lastHole = holeButtons [lastHoleNumber];
				lastCount = lastHole.GetComponent<ButtonCount> ();
				lastCountCount = lastCount.count;
			}
				

			// 2. Kural

			if (!rule2istisna) {
				// Maps the landing index to the pit across the board. 0–5 and 7–12 mirror around
				// the store at 6, and 13–25 repeat 0–12 one lap on, so 13 maps like 0 and 20 like
				// 7. An index outside 0–25 leaves forwardHole as it was.
				if (lastHoleNumber == 0) {
					forwardHole = 12;
				}
				if (lastHoleNumber == 1) {
					forwardHole = 11; 
				}
				if (lastHoleNumber == 2) {
					forwardHole = 10;
				}
				if (lastHoleNumber == 3) {
					forwardHole = 9;
				}
				if (lastHoleNumber == 4) {
					forwardHole = 8;
				}
				if (lastHoleNumber == 5) {
					forwardHole = 7;
				}
				if (lastHoleNumber == 7) {
					forwardHole = 5;
				}
				if (lastHoleNumber == 8) {
					forwardHole = 4;
				}
				if (lastHoleNumber == 9) {
					forwardHole = 3;
				}
				if (lastHoleNumber == 10) {
					forwardHole = 2;
				}
				if (lastHoleNumber == 11) {
					forwardHole = 1;
				}
				if (lastHoleNumber == 12) {
					forwardHole = 0;
				}
				if (lastHoleNumber == 13) {
					forwardHole = 12;
				}
				if (lastHoleNumber == 14) {
					forwardHole = 11; 
				}
				if (lastHoleNumber == 15) {
					forwardHole = 10;
				}
				if (lastHoleNumber == 16) {
					forwardHole = 9;
				}
				if (lastHoleNumber == 17) {
					forwardHole = 8;
				}
				if (lastHoleNumber == 18) {
					forwardHole = 7;
				}
				if (lastHoleNumber == 19) {
					forwardHole = 6;
				}
				if (lastHoleNumber == 20) {
					forwardHole = 5;
				}
				if (lastHoleNumber == 21) {
					forwardHole = 4;
				}
				if (lastHoleNumber == 22) {
					forwardHole = 3;
				}
				if (lastHoleNumber == 23) {
					forwardHole = 2;
				}
				if (lastHoleNumber == 24) {
					forwardHole = 1;
				}
				if (lastHoleNumber == 25) {
					forwardHole = 0;
				}
			}

			if (lastHoleNumber == 6) {
				rule2istisna = true;
			} else {
				ButtonCount c = holeButtons [forwardHole].GetComponent<ButtonCount> ();
				forwardHoleCount = c.count;
				rule2istisna = false;
			}

			int threshold;
			// counts is the starting pit here. When its lastHoleObject is 13–18 the threshold
			// drops to −1, so an empty opposite pit still allows a capture.
			if (counts.lastHoleObject > 12 && counts.lastHoleObject < 19) {
				threshold = -1;
			} else { 
				threshold = 0;
			}

			// A capture across needs the last stone to land in an empty pit whose opposite lies in
			// 7–12, which holds for landings on 0–5 and 13–18.
			if (lastCountCount == 0) {
				if (!rule2istisna && forwardHoleCount > threshold) {
					if (forwardHole == 7 || forwardHole == 8 || forwardHole == 9 || forwardHole == 10 || forwardHole == 11 || forwardHole == 12) {
						rule2 = true;
					}
				}	
			} else {
				rule2 = false;
			}


			// Landing on 7–12 with an odd count makes it even once the stone is added, so rule4 is
			// set to bank that pit. An even count returns with rule4 unchanged, while the sowing
			// coroutine already runs.
			if (lastHoleNumber == 7 || lastHoleNumber == 8 || lastHoleNumber == 9 || lastHoleNumber == 10 || lastHoleNumber == 11 || lastHoleNumber == 12) {
				if (lastCountCount % 2 == 0) {
					return;
				} else {
					rule4 = true;
				}
			}
			if (lastHoleNumber > 19) {
				// On the second lap the pit has already taken a stone, so an even count before the
				// move ends even.
				if (lastCountCount % 2 == 1) {
					return;
				} else {
					rule4 = true;
				}
			}
		}
	}

	// Rule 3
	public virtual void Rule3() {
	
		// Ending in the store at 6, or at 19 after a lap, keeps the turn with the computer.
		// Otherwise the turn goes to the player.
		if (lastHoleNumber == 6 || lastHoleNumber == 19) {
			aiSystem.playersTurn = false;
		} else {
			aiSystem.playersTurn = true;
			aiSystem.playerCanPlay = true;
		}
		// canPlay is set on both branches before chckWin.Updats runs.
		aiSystem.canPlay = true;

		chckWin.Updats ();
	}
}
