/*
 * Spins its object around its own up axis every frame at speed degrees per second. On start, it
 * either shows one status message or steps through three status texts with random pauses and then
 * loads levelName.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Rotate : MonoBehaviour{
	public float speed;
	public string levelName;
	public Text txt;
	public float rndm=0f;
	public bool ad=false;
	
	public  void Start () {
		if(!ad)
			StartCoroutine(NextLevel());
		else 
			adLevel();
	}
	
	public  void Update () {
		transform.Rotate(Vector3.up * Time.deltaTime * speed, Space.Self);
    }
	
	public  void adLevel(){
        // Only draws rndm and sets the text; this path starts no timed steps and loads no level.
        rndm = UnityEngine.Random.Range(0f,1.5f);
		txt.text="Sahne Başlatılıyor...";
	}

	public  IEnumerator NextLevel () 
	{
		// Each pause is drawn from 0 to 1.5 seconds, so the three steps take at most 4.5 seconds
		// before the level loads.
		rndm = UnityEngine.Random.Range(0f,1.5f);
		txt.text="Grafikler Yükleniyor...";
		yield return new WaitForSeconds (rndm);
		
		rndm = UnityEngine.Random.Range(0f,1.5f);
		txt.text="Yapay Zeka Hazırlanıyor...";
		yield return new WaitForSeconds (rndm);
		
		rndm = UnityEngine.Random.Range(0f,1.5f);
		txt.text="Oyun Sahnesi Düzenleniyor...";
		yield return new WaitForSeconds (rndm);
		 
		Application.LoadLevel (levelName);
	}
}
