/*
 * Level-select screen. Start locks every level button and then unlocks indices 0 through the saved
 * "Level". Picking a level writes its index to "CLevel", which GameManager reads, and loads the
 * "Guns" scene asynchronously with a progress bar.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;


public class LevelSelection : MonoBehaviour
{

	public static LevelSelection instance;

	public GameObject[] LevelButtons;
	public GameObject LoadingPanel;
	public GameObject AdPenal;
	public Image loadingbar;
	AsyncOperation async = null;
	public GameObject[] Locks;
	public AudioSource BGMusic;
	public AudioSource buttontap;
	public Text LoadingText;
	// Use this for initialization
	void Awake()
	{

		if (instance == null)
		{
			instance = this;
		}
	}
	void Start()
	{
		// GetFloat returns 0 for a missing key, so volumes stay silent until they are saved
		// elsewhere.
		BGMusic.volume = PlayerPrefs.GetFloat("Music");
		buttontap.volume = PlayerPrefs.GetFloat("Sound");

		if (LevelButtons.Length > 0)
		{
			for (int i = 0; i < LevelButtons.Length; i++)
			{

				LevelButtons[i].GetComponent<Button>().interactable = false;
				// Locks runs parallel to LevelButtons and must be at least as long.
				Locks[i].SetActive(true);
			}
		}
		// The bound is inclusive: Level 3 unlocks buttons 0 to 3. Because GameManager caps Level
		// at 14, this loop needs 15 buttons and 15 locks.
		for (int i = 0; i <= PlayerPrefs.GetInt("Level"); i++)
		{
			LevelButtons[i].GetComponent<Button>().interactable = true;
			Locks[i].SetActive(false);
		}
	}


	public void Select1(int value)
	{

		Debug.Log(value);
		PlayerPrefs.SetInt("CLevel", value);
		LoadingPanel.SetActive(true);
		StartCoroutine("LoadGuns");
	}
	/// <summary>
	/// Saves the level choice but only opens the ad panel; no scene is loaded here.
	/// </summary>
	public void SelectVideoLevel(int value)
	{
		Debug.Log(value);
		PlayerPrefs.SetInt("CLevel", value);

		AdPenal.SetActive(true);
	}
	public void Cross()
	{
		AdPenal.SetActive(false);
	}
	public void Add()
	{

		AdPenal.SetActive(false);

	}

	public void Back()
	{
		buttontap.Play();
		LoadingPanel.SetActive(true);
		StartCoroutine("LoadMainMenu");
	}
	IEnumerator LoadGuns()
	{

		async = SceneManager.LoadSceneAsync("Guns");
		Time.timeScale = 1;
		while (!async.isDone)
		{
			if (loadingbar)
			{
				// For example, progress 0.45 shows "LOADING  45%" and fills the bar to 0.45.
				LoadingText.text = "LOADING  " + (async.progress * 100f).ToString("00") + "%";
				loadingbar.fillAmount = async.progress;

			}
			yield return null;
		}
	}

	IEnumerator LoadMainMenu()
	{

		async = SceneManager.LoadSceneAsync("MainMenu");
		Time.timeScale = 1;
		while (!async.isDone)
		{
			if (loadingbar)
			{
				LoadingText.text = "LOADING  " + (async.progress * 100f).ToString("00") + "%";
				loadingbar.fillAmount = async.progress;

			}
			yield return null;
		}
	}
}
