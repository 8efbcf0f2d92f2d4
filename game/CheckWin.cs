/*
 * Decides the end of the game. Updats counts the empty pits at indices 0 to 5 on both boards. When
 * one side has all six empty, it sweeps the other side's stones into the empty side's pit 6,
 * zeroes them and sets score.endGame.
 */
using UnityEngine;
using System;

[Serializable]
public class CheckWin : MonoBehaviour {

	public ButtonCount cnt;
	public ButtonCount cnt1;


	public MangalaControllerV2 mangalaController;
	public AI ai;
	public ButtonCount lastCnt;
	public ButtonCount lastCnt2;

	public int emptyPlayerHoles;
	public int emptyEnemyHoles;

	public Score score;


	public bool ended;
	/// <summary>
	/// The ended flag makes a sweep happen at most once. Both sweeps can run in the same call if
	/// both sides are empty.
	/// </summary>
	public void  Updats(){
		if (!ended) {
			lastCnt = mangalaController.holeButtons [6].GetComponent<ButtonCount> ();
			lastCnt2 = ai.holeButtons [6].GetComponent<ButtonCount> ();
			
			for (int i = 0; i < 6; i++) {
				cnt = mangalaController.holeButtons [i].GetComponent<ButtonCount> ();
				if (cnt.count == 0)
					emptyPlayerHoles = emptyPlayerHoles + 1;
			}

			for (int i = 0; i < 6; i++) {
				cnt1 = ai.holeButtons [i].GetComponent<ButtonCount> ();
				if (cnt1.count == 0)

					emptyEnemyHoles = emptyEnemyHoles + 1;
			}

			if (emptyPlayerHoles == 6) {
				ended = true;
				for (int i = 0; i < 6; i++) {
					score.endGame = true;
					cnt1 = ai.holeButtons [i].GetComponent<ButtonCount> ();				
					// Example: AI pits holding 2, 0 and 3 add 5 to the player's pit 6.
					lastCnt.count += cnt1.count;
					cnt1.count = 0;
				}
			}
			if (emptyEnemyHoles == 6) {
				ended = true;
				score.endGame = true;
				for (int i = 0; i < 6; i++) {
					cnt = mangalaController.holeButtons [i].GetComponent<ButtonCount> ();
					lastCnt2.count += cnt.count;
					cnt.count = 0;
				}
			}

			// The counters are fields, so they are cleared here so that the next call counts from
			// zero.
			emptyEnemyHoles = 0;
			emptyPlayerHoles = 0;
		}
	}
}
