/*
 * On start, opens the name dialog with a random default when no non-empty playerName is stored in
 * PlayerPrefs. Ok saves non-empty input and closes the dialog. showDialog reopens it filled with
 * the stored name.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Name : MonoBehaviour{
	public GameObject nameDialog;
	public InputField inputField;
	
	public  void Start () {
		if(!PlayerPrefs.HasKey("playerName")){
			inputField.text="Oyuncu"+UnityEngine.Random.Range(0,9999);
			nameDialog.SetActive(true);
		}else{
			nameDialog.SetActive(false);
		}
		
		// A key that exists but holds an empty name also reopens the dialog.
		if(PlayerPrefs.GetString("playerName")==string.Empty){
			inputField.text="Oyuncu"+UnityEngine.Random.Range(0,9999);
			nameDialog.SetActive(true);
		}
	}
	
	public  void Ok () {
		if(inputField.text!=string.Empty){
			PlayerPrefs.SetString("playerName",inputField.text);
			nameDialog.SetActive(false);
		}
		
		
	}
	public  void showDialog () {
		nameDialog.SetActive(true);
		inputField.text=PlayerPrefs.GetString("playerName");
	}
}
