/*
 * Drives the hand that plays one Mangala move. Hole checks the turn and the blocker, predicts the
 * landing hole and sets the capture flags; MoveToPosition and MoveNextHole then sow the stones one
 * hole at a time. At the last stone, MoveNextHole either drops it and returns home, or hands off
 * to Rule4 for the parity capture, or to Rule2, which chains Rule21, Rule22 and Rule23 to move the
 * opposite hole into the store at index 6. Each of these paths ends in Rule3, which sets the next
 * turn in aiSystem and asks CheckWin to update. The rule flags, the shared counts field and the
 * blocker carry state between these coroutines.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[Serializable]
public class MangalaControllerV2 : MonoBehaviour
{
	[Header("",order=0)]
	[Header("________FenbeVan Game Studios________",order=1)]
	public float moveSpeed;

	public float waitTime;

	[Header("_______________Rules________________")]
	public bool rule1;

	public bool rule2;

	/// <summary>
	/// Set by Hole when the last stone would make its landing hole's count even; MoveNextHole then
	/// sends that hole's stones to the store through Rule4.
	/// </summary>
	public bool rule4;

	/// <summary>
	/// Recomputed each frame from the hand's z position alone.
	/// </summary>
	public bool moving;

	private GameObject lastHole;

	/// <summary>
	/// Index of the hole that gets the last stone, computed by Hole before sowing starts; indices
	/// from 13 up stand for the same holes one lap further on.
	/// </summary>
	private int lastHoleNumber;

	/// <summary>
	/// Resting position of the hand, captured in Start; each move ends by sliding back here.
	/// </summary>
	private Vector3 startPosition;

	/// <summary>
	/// Set when the predicted landing hole is the store at index 6; it blocks the capture test and
	/// skips the opposite-hole lookup.
	/// </summary>
	public bool rule2istisna;

	[Header("______________Variables______________")]
	public CheckWin chckWin;

	public Image image;

	public GameObject gameController;

	private bool clicked;

	/// <summary>
	/// Alpha of the fade overlay on a 0 to 255 scale, lowered by Update while clicked is true.
	/// </summary>
	private float opacity = 255f;

	public Transform[] positions;

	public GameObject[] holeButtons;

	public AIControlMove aiControlMove;

	public AISystem aiSystem;

	/// <summary>
	/// Shared reference that Hole and the coroutines each reassign, so its target depends on which
	/// of them ran last.
	/// </summary>
	private ButtonCount counts;

	private ButtonCount lastCount;

	/// <summary>
	/// Stones in the landing hole before the move; 0 allows the empty-hole capture, and its parity
	/// drives rule4.
	/// </summary>
	private int lastCountCount;

	/// <summary>
	/// Active for the whole move; Hole refuses input while it is active.
	/// </summary>
	public GameObject blocker;

	/// <summary>
	/// Index of the hole opposite the landing hole, looked up in Hole and emptied by Rule21.
	/// </summary>
	public int forwardHole;

	public int forwardHoleCount;

	public GameObject winDialog;

	public ButtonCount enemyHole;

	private int enemyBullet;

	public bool _2xSpeed;

	public bool canPlayNowOnline;

	public NetworkView ntworkView;

	public bool _isOnline;

	public virtual void Start()
	{
		if (_isOnline)
		{
			ntworkView = gameController.GetComponent<NetworkView>();
		}
		startPosition = base.transform.position;
		blocker.SetActive(false);
		clicked = true;
		// A stored speed preference of 1 starts in double speed; speed() toggles it later.
		if (PlayerPrefs.GetInt("speed") == 1)
		{
			_2xSpeed = true;
		}
		else
		{
			_2xSpeed = false;
		}
	}

	public virtual void speed()
	{
		_2xSpeed = !_2xSpeed;
	}

	public virtual void Update()
	{
		// The hand counts as moving whenever it sits above z -3.2.
		if (!(base.transform.position.z <= -3.2f))
		{
			moving = true;
		}
		else
		{
			moving = false;
		}
		if (_2xSpeed)
		{
			moveSpeed = 0.3f;
			waitTime = 0.6f;
		}
		else
		{
			moveSpeed = 0.4f;
			waitTime = 0.8f;
		}
		// Setting clip speed to 1 / timeScale cancels Time.timeScale, so a clip lasts its own
		// length in real seconds; the waits multiply that length by timeScale because
		// WaitForSeconds counts scaled time.
		base.GetComponent<Animation>()["Take"].speed = 1f / Time.timeScale;
		base.GetComponent<Animation>()["Drop"].speed = 1f / Time.timeScale * 2f;
		enemyBullet = enemyHole.count;
		// At 1.5 per frame from 255, the fade reaches 0 after 170 frames, and the overlay is then
		// hidden.
		if (!(opacity > 0f))
		{
			opacity = 0f;
			clicked = false;
			image.gameObject.SetActive(false);
		}
		if (clicked)
		{
			opacity -= 1.5f;
			if (image.gameObject.activeSelf)
			{
				image.color = new Color32(0, 0, 0, (byte)opacity);
			}
		}
	}

	/// <summary>
	/// Slides the hand to the picked hole, plays Take, then starts sowing. The 1.1 factor makes the
	/// hand arrive after about 91% of time, since Lerp clamps above 1. Without rule1, count minus
	/// one steps are passed, because the first step puts a stone back into the picked hole.
	/// </summary>
	public virtual IEnumerator MoveToPosition(Vector3 newPosition, float time, int currentHoleNumber1)
	{
		counts = holeButtons[currentHoleNumber1].GetComponent<ButtonCount>();
		float elapsedTime = 0f;
		Vector3 startingPos = base.transform.position;
		while (elapsedTime < time)
		{
			base.transform.position = Vector3.Lerp(startingPos, newPosition, elapsedTime / time * 1.1f);
			elapsedTime += Time.deltaTime;
			yield return null;
		}
		base.GetComponent<Animation>().Play("Take");
		yield return new WaitForSeconds(base.GetComponent<Animation>()["Take"].length * Time.timeScale);
		if (!rule1)
		{
			StartCoroutine(MoveNextHole(currentHoleNumber1, counts.count - 1));
		}
		else
		{
			StartCoroutine(MoveNextHole(currentHoleNumber1, counts.count));
		}
	}

	/// <summary>
	/// Each step drops a stone into the current hole (skipped under rule1), waits, and moves the
	/// hand one index on; the final stone is handled once the steps run out. Example: 4 stones from
	/// hole 2 give 3 steps that fill 2, 3 and 4, and the final stone lands in 5.
	/// </summary>
	public virtual IEnumerator MoveNextHole(int holeNumber, int totalButtonNumber)
	{
		counts = holeButtons[holeNumber].GetComponent<ButtonCount>();
		// Zeroed first, so the stone put back on the first step leaves the picked hole at 1.
		counts.count = 0;
		while (totalButtonNumber > 0)
		{
			counts = holeButtons[holeNumber].GetComponent<ButtonCount>();
			if (!rule1)
			{
				counts.count++;
			}
			yield return new WaitForSeconds(0.1f);
			totalButtonNumber--;
			yield return null;
			holeNumber++;
			StartCoroutine(MoveToNextHole(positions[holeNumber].position, moveSpeed));
			yield return new WaitForSeconds(waitTime);
			if (totalButtonNumber == 0)
			{
				// rule1 and rule2istisna are reset for the next Hole call; rule4 and rule2 still
				// choose the branch below.
				rule1 = false;
				rule2istisna = false;
				counts = holeButtons[holeNumber].GetComponent<ButtonCount>();
				if (!rule4)
				{
					if (!rule2)
					{
						// No capture: the final stone goes into the landing hole, the hand returns
						// home, input is unblocked and Rule3 passes the turn.
						counts.count++;
						rule1 = false;
						base.GetComponent<Animation>().Play("Drop");
						yield return new WaitForSeconds(base.GetComponent<Animation>()["Drop"].length * Time.timeScale);
						StartCoroutine(MoveToNextHole(startPosition, moveSpeed));
						rule2istisna = false;
						yield return new WaitForSeconds(waitTime);
						blocker.SetActive(false);
						base.GetComponent<Animation>().Play("Drop");
						yield return new WaitForSeconds(base.GetComponent<Animation>()["Drop"].length * Time.timeScale);
						Rule3();
					}
					else
					{
						// Empty-hole capture: Rule2 puts the final stone in the store instead of
						// the landing hole and then takes the opposite hole.
						lastCountCount = 0;
						StartCoroutine(Rule2(positions[6]));
					}
				}
				else
				{
					// Parity capture: the landing hole is zeroed here, before Rule4 first resumes
					// and points counts at the store.
					yield return new WaitForSeconds(base.GetComponent<Animation>()["Drop"].length * Time.timeScale);
					StartCoroutine(Rule4(positions[6], counts.count));
					lastCountCount = 0;
					counts.count = 0;
				}
				rule2 = false;
			}
		}
	}

	/// <summary>
	/// Adds num plus the final stone to the store, so num 3 adds 4, then returns home through
	/// Rule23. The addition reaches the store because the loop repointed counts.
	/// </summary>
	public virtual IEnumerator Rule4(Transform pos, int num)
	{
		float elapsedTime = 0f;
		Vector3 startingPos = base.transform.position;
		while (elapsedTime < moveSpeed)
		{
			base.transform.position = Vector3.Lerp(startingPos, pos.position, elapsedTime / moveSpeed);
			elapsedTime += Time.deltaTime;
			yield return null;
			counts = holeButtons[6].GetComponent<ButtonCount>();
		}
		base.GetComponent<Animation>().Play("Drop");
		yield return new WaitForSeconds(base.GetComponent<Animation>()["Drop"].length * Time.timeScale);
		StartCoroutine(Rule23());
		counts.count += num + 1;
	}

	/// <summary>
	/// Drops the final stone into the store, repointed by the loop, and starts Rule21 toward
	/// forwardHole.
	/// </summary>
	public virtual IEnumerator Rule2(Transform pos)
	{
		float elapsedTime = 0f;
		Vector3 startingPos = base.transform.position;
		while (elapsedTime < moveSpeed)
		{
			base.transform.position = Vector3.Lerp(startingPos, pos.position, elapsedTime / moveSpeed);
			elapsedTime += Time.deltaTime;
			yield return null;
			counts = holeButtons[6].GetComponent<ButtonCount>();
		}
		base.GetComponent<Animation>().Play("Drop");
		yield return new WaitForSeconds(base.GetComponent<Animation>()["Drop"].length * Time.timeScale);
		StartCoroutine(Rule21(positions[forwardHole]));
		counts.count++;
	}

	/// <summary>
	/// Capture chain: Rule21 empties the opposite hole, Rule22 moves its count into the
	/// store, and Rule23 returns home and resets every rule flag.
	/// </summary>
	public virtual IEnumerator Rule21(Transform pos)
	{
		yield return new WaitForSeconds(waitTime);
		float elapsedTime = 0f;
		Vector3 startingPos = base.transform.position;
		while (elapsedTime < moveSpeed)
		{
			base.transform.position = Vector3.Lerp(startingPos, pos.position, elapsedTime / moveSpeed);
			elapsedTime += Time.deltaTime;
			yield return null;
		}
		base.GetComponent<Animation>().Play("Take");
		counts = holeButtons[forwardHole].GetComponent<ButtonCount>();
		// The count is kept in forwardHoleCount because the hole is zeroed before Rule22 adds it
		// to the store.
		forwardHoleCount = counts.count;
		counts.count = 0;
		StartCoroutine(Rule22(positions[6]));
	}

	public virtual IEnumerator Rule22(Transform pos)
	{
		yield return new WaitForSeconds(waitTime);
		float elapsedTime = 0f;
		Vector3 startingPos = base.transform.position;
		while (elapsedTime < moveSpeed)
		{
			base.transform.position = Vector3.Lerp(startingPos, pos.position, elapsedTime / moveSpeed);
			elapsedTime += Time.deltaTime;
			yield return null;
		}
		base.GetComponent<Animation>().Play("Drop");
		yield return new WaitForSeconds(base.GetComponent<Animation>()["Drop"].length * Time.timeScale);
		counts = holeButtons[6].GetComponent<ButtonCount>();
		counts.count += forwardHoleCount;
		StartCoroutine(Rule23());
	}

	/// <summary>
	/// Ends both capture chains: returns home, passes the turn via Rule3, unblocks input and clears
	/// all four rule flags.
	/// </summary>
	public virtual IEnumerator Rule23()
	{
		yield return new WaitForSeconds(waitTime);
		float elapsedTime = 0f;
		Vector3 startingPos = base.transform.position;
		while (elapsedTime < moveSpeed)
		{
			base.transform.position = Vector3.Lerp(startingPos, startPosition, elapsedTime / moveSpeed);
			elapsedTime += Time.deltaTime;
			yield return null;
		}
		base.GetComponent<Animation>().Play("Drop");
		yield return new WaitForSeconds(base.GetComponent<Animation>()["Drop"].length * Time.timeScale);
		Rule3();
		blocker.SetActive(false);
		rule2istisna = false;
		rule2 = false;
		rule1 = false;
		rule4 = false;
	}

	/// <summary>
	/// Callers start this without waiting on it and wait waitTime instead, which exceeds moveSpeed
	/// at both speeds (0.6 against 0.3, 0.8 against 0.4).
	/// </summary>
	public virtual IEnumerator MoveToNextHole(Vector3 newPosition, float time)
	{
		float elapsedTime = 0f;
		Vector3 startingPos = base.transform.position;
		while (elapsedTime < time)
		{
			base.transform.position = Vector3.Lerp(startingPos, newPosition, elapsedTime / time);
			elapsedTime += Time.deltaTime;
			yield return null;
		}
	}

	[RPC]
	public virtual void SetBoolean(int i)
	{
		// AllBuffered makes every peer, including ones that join later, run GetBoolean with i.
		ntworkView.RPC("GetBoolean", RPCMode.AllBuffered, i);
	}

	[RPC]
	public virtual void GetBoolean(int i)
	{
		// 1 lets OnlineHole play, 0 holds it.
		canPlayNowOnline = i == 1;
	}

	/// <summary>
	/// Online input is ignored until GetBoolean has received 1.
	/// </summary>
	public virtual void OnlineHole(int c)
	{
		if (canPlayNowOnline)
		{
			Hole(c);
		}
	}

	public virtual void Hole(int currentHoleNumber)
	{
		counts = holeButtons[currentHoleNumber].GetComponent<ButtonCount>();
		// A move needs a non-empty hole, no move in progress, and the player's turn with play
		// allowed.
		if (!(counts.count <= 0) && !blocker.activeSelf && aiSystem.playersTurn && aiSystem.playerCanPlay)
		{
			if (_isOnline)
			{
				// Holds the other side until Rule3 sends 1 at the end of the move.
				SetBoolean(0);
			}
			blocker.SetActive(true);
			aiSystem.playerCanPlay = false;
			if (counts.count > 1)
			{
				StartCoroutine(MoveToPosition(positions[currentHoleNumber].position, moveSpeed, currentHoleNumber));
				// The first stone returns to the picked hole, so the last lands count minus 1
				// holes on: 5 stones from hole 3 end in hole 7.
				lastHoleNumber = currentHoleNumber + counts.count - 1;
				lastHole = holeButtons[lastHoleNumber];
				lastCount = lastHole.GetComponent<ButtonCount>();
				lastCountCount = lastCount.count;
			}
			if (counts.count == 1)
			{
				StartCoroutine(MoveToPosition(positions[currentHoleNumber].position, moveSpeed, currentHoleNumber));
				rule1 = true;
				lastHoleNumber = currentHoleNumber + 1;
				lastHole = holeButtons[lastHoleNumber];
				lastCount = lastHole.GetComponent<ButtonCount>();
				lastCountCount = lastCount.count;
			}
			if (!rule2istisna)
			{
				// Indices from 13 repeat 0 to 12 one lap later, so 13 and 0 both map to 12, and 19
				// maps to the store's own index 6.
				if (lastHoleNumber == 0)
				{
					forwardHole = 12;
				}
				if (lastHoleNumber == 1)
				{
					forwardHole = 11;
				}
				if (lastHoleNumber == 2)
				{
					forwardHole = 10;
				}
				if (lastHoleNumber == 3)
				{
					forwardHole = 9;
				}
				if (lastHoleNumber == 4)
				{
					forwardHole = 8;
				}
				if (lastHoleNumber == 5)
				{
					forwardHole = 7;
				}
				if (lastHoleNumber == 7)
				{
					forwardHole = 5;
				}
				if (lastHoleNumber == 8)
				{
					forwardHole = 4;
				}
				if (lastHoleNumber == 9)
				{
					forwardHole = 3;
				}
				if (lastHoleNumber == 10)
				{
					forwardHole = 2;
				}
				if (lastHoleNumber == 11)
				{
					forwardHole = 1;
				}
				if (lastHoleNumber == 12)
				{
					forwardHole = 0;
				}
				if (lastHoleNumber == 13)
				{
					forwardHole = 12;
				}
				if (lastHoleNumber == 14)
				{
					forwardHole = 11;
				}
				if (lastHoleNumber == 15)
				{
					forwardHole = 10;
				}
				if (lastHoleNumber == 16)
				{
					forwardHole = 9;
				}
				if (lastHoleNumber == 17)
				{
					forwardHole = 8;
				}
				if (lastHoleNumber == 18)
				{
					forwardHole = 7;
				}
				if (lastHoleNumber == 19)
				{
					forwardHole = 6;
				}
				if (lastHoleNumber == 20)
				{
					forwardHole = 5;
				}
				if (lastHoleNumber == 21)
				{
					forwardHole = 4;
				}
				if (lastHoleNumber == 22)
				{
					forwardHole = 3;
				}
				if (lastHoleNumber == 23)
				{
					forwardHole = 2;
				}
				if (lastHoleNumber == 24)
				{
					forwardHole = 1;
				}
				if (lastHoleNumber == 25)
				{
					forwardHole = 0;
				}
			}
			if (lastHoleNumber == 6)
			{
				rule2istisna = true;
			}
			else
			{
				ButtonCount buttonCount = holeButtons[forwardHole].GetComponent<ButtonCount>();
				forwardHoleCount = buttonCount.count;
				rule2istisna = false;
			}
			int threshold;
			// When counts.lastHoleObject lies from 13 to 18, the threshold is -1, so an empty
			// opposite hole still passes; otherwise it must hold a stone.
			threshold = ((!(counts.lastHoleObject > 12) || !(counts.lastHoleObject < 19)) ? 0 : (-1));
			// If the outer test passes but forwardHole is outside 7 to 12, rule2 keeps its earlier
			// value.
			if (lastCountCount == 0 && !rule2istisna && forwardHoleCount > threshold)
			{
				if (forwardHole == 7 || forwardHole == 8 || forwardHole == 9 || forwardHole == 10 || forwardHole == 11 || forwardHole == 12)
				{
					rule2 = true;
				}
			}
			else
			{
				rule2 = false;
			}
			// An odd count before the move turns even with the last stone, so 3 becomes 4 and sets
			// rule4; an even count returns with no capture.
			if (lastHoleNumber == 7 || lastHoleNumber == 8 || lastHoleNumber == 9 || lastHoleNumber == 10 || lastHoleNumber == 11 || lastHoleNumber == 12)
			{
				if (lastCountCount % 2 == 0)
				{
					return;
				}
				rule4 = true;
			}
			if (lastHoleNumber > 19)
			{
				// On the second lap the hole has already taken a stone, so an even count before the
				// move ends even.
				if (lastCountCount % 2 == 1)
				{
					return;
				}
				rule4 = true;
			}
		}
	}

	/// <summary>
	/// A last stone in the store (6, or 19 after a lap) gives the player another turn; any other hole
	/// passes the turn.
	/// </summary>
	public virtual void Rule3()
	{
		if (lastHoleNumber == 6 || lastHoleNumber == 19)
		{
			aiSystem.playerCanPlay = true;
			aiSystem.playersTurn = true;
		}
		else
		{
			aiSystem.playersTurn = false;
		}
		if (_isOnline)
		{
			SetBoolean(1);
		}
		// Each move end re-enables the AI and has CheckWin reassess the board.
		aiSystem.canPlay = true;
		chckWin.Updats();
	}

	public virtual void closeDialog()
	{
		winDialog.SetActive(false);
		SceneManager.LoadScene(0);
	}

	public virtual void closeDialogOnline()
	{
		winDialog.SetActive(false);
		if (_isOnline)
		{
			// Only online play disconnects from the network before playScene loads.
			Network.Disconnect();
		}
		SceneManager.LoadScene("playScene");
	}

	public virtual void Retry()
	{
		winDialog.SetActive(false);
		// Retry reloads build index 2, while closeDialog goes to index 0.
		SceneManager.LoadScene(2);
	}
}
