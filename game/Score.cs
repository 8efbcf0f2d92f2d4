/*
 * Each frame, this picks a points multiplier from online mode or the saved Difficulty and compares
 * the two hole counts to show a win, loss or draw message with the point change. It then calls
 * calculateScore, which adds that change to the saved total and opens winDialog once each time
 * endGame is set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Score : MonoBehaviour
{
    public AIControlMove AiMoveController;
    public Text txt;
    public Text OutcomeText;
    public ButtonCount hole1;
    public ButtonCount hole2;
    public Text txtScore;
    public int score;
    public bool endGame;
    /// <summary>
    /// The multiplier is 1 online, and offline it is 1, 0.5 or 0.25 for Difficulty 0, 1 or 2; any
    /// other Difficulty keeps the last value.
    /// </summary>
    public float katsayi;
    public GameObject winDialog;
    public bool _isOnline;

    public void Start()
    {
        if (!PlayerPrefs.HasKey("Score")){ PlayerPrefs.SetInt("Score",0); }
        
    }

    public void Update()
    {
        if(_isOnline){ katsayi = 1;}
        else{ if (PlayerPrefs.GetInt("Difficulty") == 2){ katsayi = 0.25f;}
            if (PlayerPrefs.GetInt("Difficulty") == 1){ katsayi = 0.5f;}
            if (PlayerPrefs.GetInt("Difficulty") == 0){ katsayi = 1;}
        }

        // The total is read after it is displayed, so the text lags the saved value by one frame.
        txtScore.text = "Puan: "+ score;
        score = PlayerPrefs.GetInt("Score");

        if (hole1.count - hole2.count > 0)
        {
            OutcomeText.text = "KAZANDINIZ!";
            txt.color = Color.green;
            // For example, counts of 3 and 1 at Difficulty 2 show "+50 Puan".
            txt.text = "+" + (hole1.count - hole2.count) * 100 * katsayi + " Puan";
            calculateScore();
        }

        if (hole1.count - hole2.count < 0)
        {
            OutcomeText.text= "KAYBETTİNİZ!";
            txt.color = Color.red;
            txt.text = (hole1.count - hole2.count) * 100 * katsayi + " Puan";
            calculateScore();
        }

        if (hole1.count - hole2.count == 0)
        {
            OutcomeText.text = "BERABERE BİTTİ";
            txt.color = Color.gray;
            txt.text = (hole1.count - hole2.count) * 100 * katsayi + " Puan";
            calculateScore();
        }
    }


    public virtual void calculateScore()
    {
        // Update calls this every frame, so clearing endGame stops the points being added again.
        if (endGame)
        {
            // The saved total adds the points shown, e.g. 4 to 1 at Difficulty 1 adds 150.
            PlayerPrefs.SetInt("Score", (int)(score + ((hole1.count - hole2.count) * 100 * katsayi)));
            endGame = false;
            winDialog.SetActive(true);
        }
    }

}
