/*
 * Runs one gameplay session. On load it places the player at the spawn point for the level index
 * saved in PlayerPrefs "CLevel". Level 0 then plays a staged intro; any other level is activated
 * directly. Either way the level's objective is typed out letter by letter and the saved gun is
 * equipped one second later. A countdown in LateUpdate starts either when okBtn is pressed or, for
 * levels above 9, straight away, and it fails the level when it runs out. LevelFail and
 * LevelComplete share the isGameOver flag, so only the first outcome counts, and completion pays
 * rewards into PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

public class GameManager : MonoBehaviour {


	public GameObject Cam1;
	public GameObject Obj1;

	public GameObject Obj2;
	public GameObject PlayerObj;
	public GameObject T1;
	public GameObject T2;
	public GameObject T3;

	public GameObject GamePlayPenal;
	public GameObject PauseBtn;
	public GameObject MiniMap;
	/// <summary>
	/// Static reference set by the first GameManager that wakes; later instances leave it
	/// unchanged.
	/// </summary>
	public static GameManager instence;
	public Text ObjectiveText,SaveTime,TotalKill,TotalEarningCash,TotalEarningCoin;
	public string[] LevelObjectives;
	public GameObject LevelPausePenal, LevelCompletePenal, LevelFailPenal,ObjectivePenal,OkBtn;
	public GameObject CutSceen;
	public GameObject Player;
	public GameObject PlayerCam;
	public GameObject[] Levels;
    public GameObject[] LevelPos;
	[HideInInspector]
	public bool isFill = false;
	[HideInInspector]
	public bool isStart;
	[HideInInspector]
	public bool isGameOver;

    public PlayerWeapons weaponNumber;

	public WeaponBehavior[] weapons;
	/// <summary>
	/// Index of the next entry in characters that AddLetter will append.
	/// </summary>
	int Objcounter;

	[HideInInspector]
	public int Totalkill;
	[HideInInspector]
	float time = 50;
	List<string> characters = new List<string>();
	void Awake () 
	{

		if (instence == null) 
		{
			instence = this;
		}
        // CLevel indexes LevelPos directly, so LevelPos needs an entry for every level index that
        // can be saved, or this throws IndexOutOfRangeException.
        Player.transform.position = LevelPos[PlayerPrefs.GetInt("CLevel")].transform.position;
        Player.transform.rotation = LevelPos[PlayerPrefs.GetInt("CLevel")].transform.rotation;

	}

	 void Start ()
	{
	
		Time.timeScale = 1;
		if (PlayerPrefs.GetInt ("CLevel") == 0) 
		{
			StartCoroutine ("Tutroils");

		} 
		else 
		{
			Levels [PlayerPrefs.GetInt ("CLevel")].SetActive (true);
			StartGame (LevelObjectives [PlayerPrefs.GetInt ("CLevel")]);
			GamePlayPenal.SetActive (true);
			PauseBtn.SetActive (true);
			MiniMap.SetActive (true);
			Invoke ("GetGun", 1);
		}


		// Levels above 9 start the countdown here; lower levels wait for okBtn to set isStart.
		if (PlayerPrefs.GetInt ("CLevel") > 9) 
		{
			isStart = true;
			time = 150;
			SaveTime.gameObject.SetActive (true);
		}

	}

	IEnumerator Tutroils()
	{
		// Two 13-second stages, each with its own camera or objective object, run before the
		// player object appears and the objective and gun are handled the same way as in a normal
		// start.
		yield return new WaitForSeconds (0);
		Obj1.SetActive (true);
		Cam1.SetActive (true);
		yield return new WaitForSeconds (13);
		Obj1.SetActive (false);
		Cam1.SetActive (false);
		Obj2.SetActive (true);
		yield return new WaitForSeconds (13);
		Obj2.SetActive (false);
		PlayerObj.SetActive (true);
		T1.SetActive (true);
		StartGame (LevelObjectives [PlayerPrefs.GetInt ("CLevel")]);
		Invoke ("GetGun", 1);
	}

	void GetGun()
	{

		// Each Gun value equips weapons at the same slot and selects a matching weapon number,
		// e.g. Gun 1 gives weapons[1] and number 16; a value outside 0 to 5 equips nothing.
		if (PlayerPrefs.GetInt ("Gun") == 0) 
		{
			weapons [0].haveWeapon = true;
			weapons [0].gameObject.SetActive (true);

			weaponNumber.firstWeapon = 4;
			weaponNumber.StartCoroutine(weaponNumber.SelectWeapon(4, false, false));

		}
			
		else if (PlayerPrefs.GetInt ("Gun") == 1) 
		{
			weapons [1].haveWeapon = true;
			weapons [1].gameObject.SetActive (true);

			weaponNumber.firstWeapon = 16;
			weaponNumber.StartCoroutine(weaponNumber.SelectWeapon(16, false, false));

		} 
		else if (PlayerPrefs.GetInt ("Gun") == 2) 
		{
			weapons [2].haveWeapon = true;
			weapons [2].gameObject.SetActive (true);

			weaponNumber.firstWeapon = 7; 
			weaponNumber.StartCoroutine(weaponNumber.SelectWeapon(7, false, false));

		} 
		else if (PlayerPrefs.GetInt ("Gun") == 3) 
		{
			weapons [3].haveWeapon = true;
			weapons [3].gameObject.SetActive (true);

			weaponNumber.firstWeapon = 3;
			weaponNumber.StartCoroutine(weaponNumber.SelectWeapon(3, false, false));

		} 

		else if (PlayerPrefs.GetInt ("Gun") == 4) 
		{
			weapons [4].haveWeapon = true;
			weapons [4].gameObject.SetActive (true);

			weaponNumber.firstWeapon = 6;
			weaponNumber.StartCoroutine(weaponNumber.SelectWeapon(6, false, false));

		} 
		else if (PlayerPrefs.GetInt ("Gun") == 5) 
		{
			weapons [5].haveWeapon = true;
			weapons [5].gameObject.SetActive (true);

			weaponNumber.firstWeapon = 8;
			weaponNumber.StartCoroutine(weaponNumber.SelectWeapon(8, false, false));

		}

	}

	/// <summary>
	/// Splits the objective into one-character strings and starts typing after 0.5 s; ObjText must
	/// be non-empty, because AddLetter reads characters[0] without a check.
	/// </summary>
	public void StartGame(string ObjText)
	{
		ObjectivePenal.SetActive (true);

			characters.Clear ();
			Objcounter = 0;
			ObjectiveText.text = string.Empty;
			for (int i = 0; i < ObjText.Length; i++) {

				characters.Add(Convert.ToString(ObjText[i]));
			}

			Invoke ("AddLetter", 0.5f);


	}
		

void AddLetter()
	{
			// Adds one character every 0.1 s. For example, a 20-character objective is complete at
			// 0.5 + 19 × 0.1 = 2.4 s after StartGame, and RemoveText hides the panel 3 s later.
			ObjectiveText.text = ObjectiveText.text + characters [Objcounter];

			Objcounter++;
			if (Objcounter < characters.Count) {

				Invoke ("AddLetter", 0.1f);

			} else {

				Invoke ("RemoveText", 3);
			}


	}
		

	void RemoveText()
	{
		characters.Clear ();
		Objcounter = 0;
		ObjectiveText.text = string.Empty;
		ObjectivePenal.SetActive (false);
	}
/// <summary>
/// Hides the passed panel and starts the countdown.
/// </summary>
public void okBtn(GameObject Penals)
	{
		Penals.SetActive (false);
		isStart = true;

	}
		
	
	void Update () 
	{



	}
	void LateUpdate () 
	{
		 
		if (isStart) 
		{
			// Time.deltaTime is scaled, so setting timeScale to 0 in LevelPause also freezes the
			// countdown.
			time -= Time.deltaTime;
			if (time > 0.2f) 
			{
				// Formats the time as minutes : seconds. For example, 75.6 becomes Floor(1.26) =
				// 1, shown as "01", and RoundToInt(15.6) = 16, giving "01 : 16".
				SaveTime.text = Mathf.Floor(time / 60).ToString("00") + " : " + Mathf.RoundToInt(time % 60).ToString("00");
			} 
			else
			{
				// Anything at or below 0.2 s counts as running out of time.
				LevelFail ();
			}
		}
			
	
	}

	public void LevelFail()
	{
		// Shares the guard with LevelComplete, so whichever outcome happens first wins and the
		// other call does nothing.
		if (!isGameOver) 
		{
            
            isGameOver = true;
            isStart = false;
            LevelFailPenal.SetActive(true);
			// The ad appears 4 s after the fail panel.
			StartCoroutine (CallAds(4));


		}


	}
	public void LevelComplete()
	{

		if (!isGameOver)
		{
			isGameOver = true;
			isStart = false;
			AdManager.instence.CallAds();
			LevelCompletePenal.SetActive(true);
			// Progress advances only when the level just completed is the highest unlocked one,
			// and Level stops at 14. For example, CLevel 5 with Level 5 unlocks level 6, while
			// replaying level 2 pays rewards without unlocking anything.
			if (PlayerPrefs.GetInt("CLevel") == PlayerPrefs.GetInt("Level") && PlayerPrefs.GetInt("Level")<14)
			{
				PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") + 1);
			}
			PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 3);
			// Each completion adds 3 coins, and cash of 400 plus one per kill, e.g. 12 kills add
			// 412.
			PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") + 400 + Totalkill);
			TotalKill.text = Totalkill.ToString();
			TotalEarningCoin.text = PlayerPrefs.GetInt("Coins").ToString();
			TotalEarningCash.text = PlayerPrefs.GetInt("Cash").ToString();
		}

	}
	public void LevelPause()
	{
		LevelPausePenal.SetActive (true);
		StartCoroutine (CallAds (0));
		Time.timeScale = 0;

	}

	public void Resume()
	{
		LevelPausePenal.SetActive (false);
		Time.timeScale = 1;
	}

	/// <summary>
	/// Waits AdNumber seconds, then shows an ad only for 0, 3 or 4.
	/// </summary>
	IEnumerator CallAds(int AdNumber)
	{
		yield return new WaitForSeconds (AdNumber);
		if (AdNumber == 3) {
			AdManager.instence.CallAds();
		}
		if (AdNumber == 4) {
			AdManager.instence.CallAds();
		}
					
		if (AdNumber == 0) {

			AdManager.instence.CallAds();
		}

	}

public	void Restart()
	{
		AdManager.instence.CallAds();
		// Reloads the current scene; Home loads build index 1 and Next loads build index 2.
		Application.LoadLevel (Application.loadedLevel);
	}
	public	void Home()
	{
		AdManager.instence.CallAds();
		Application.LoadLevel (1);


	}
	public	void Next()
	{
		AdManager.instence.CallAds();
		Application.LoadLevel (2);

	}
}
