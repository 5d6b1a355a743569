/*
 * Vehicle shop. One entry of vehicles is shown at a time, and Next and Pervious cycle through
 * them. A vehicle is bought with cash against TruckPrice or with coins against TruckPrice2.
 * Ownership is stored in PlayerPrefs under the vehicle's index as a string key ("0", "1", and so
 * on), with 1 meaning owned, and Awake always marks index 0 as owned. SelectMethod saves the index
 * in "Bike" and loads "GamePlay", while Update redraws the balances and the current prices every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class RCCCarChange : MonoBehaviour
{
	public static RCCCarChange instence;
	public GameObject[] vehicles;
	public GameObject Lock;
	public GameObject Buy;
	public GameObject Buy1;
	public GameObject Select;
	public GameObject insuffcent;
	public GameObject Congrats;
	public GameObject Loading;
	public Vector3 cameraOffset = new Vector3(10f, -70f, 0f);
	bool selectScreen = true;
	GameObject[] objects;
	GameObject activeObject;
	public int activeObjectIdx = 0;
	public GameObject[] PriceImage;
	public Camera mainCamera;
	public int CameraDis;

	public int[] TruckPrice;
	public int[] TruckPrice2;
	public Text CoinTxt;
	public Text CashText;
	public Text PriceText;
	public Text BuyText;
	public Text BuyText2;
	public AudioSource BGMusic;
	public AudioSource buttontap;

	AsyncOperation async = null;
	public Image loadingbar;
	public Text LoadingText;

	// Use this for initialization


	void Awake()
	{
		if (instence == null)
		{
			instence = this;
		}

		// Browsing starts from the last selected vehicle.
		activeObjectIdx = PlayerPrefs.GetInt("Bike");

		objects = new GameObject[vehicles.Length];

		for (int i = 0; i < vehicles.Length; i++)
		{
			objects[i] = vehicles[i];
		}

		// Vehicle 0 is owned from the start, so there is always one vehicle that can be selected.
		PlayerPrefs.SetInt("0", 1);
	}

	void Start()
	{
		Time.timeScale = 1;

		if (PlayerPrefs.GetInt("GStart") == 0)
		{
			PlayerPrefs.SetInt("GStart", 1);
		}
	}
	// Update is called once per frame
	void Update()
	{
		CoinTxt.text = PlayerPrefs.GetInt("Coins").ToString();
		CashText.text = PlayerPrefs.GetInt("Cash").ToString();

		// TruckPrice and TruckPrice2 need an entry for every vehicle index, because these lines
		// run every frame.
		BuyText.text = TruckPrice[activeObjectIdx].ToString();
		BuyText2.text = TruckPrice2[activeObjectIdx].ToString();

	}

	public void Next()
	{


		objects[activeObjectIdx].SetActive(false);
		activeObjectIdx++;

		// Wraps forward; with 3 vehicles, moving on from index 2 gives 0.
		if (activeObjectIdx >= objects.Length)
		{
			activeObjectIdx = 0;
		}

		foreach (GameObject go in PriceImage)
		{
			go.SetActive(false);
		}
		// An unowned vehicle shows the buy buttons and the lock; an owned one shows only Select.
		// Its price image is shown in both cases.
		if (PlayerPrefs.GetInt(activeObjectIdx.ToString()) == 0)
		{
			PriceImage[activeObjectIdx].SetActive(true);
			Select.SetActive(false);
			Buy.SetActive(true);
			Buy1.SetActive(true);
			Lock.SetActive(true);
		}
		else
		{
			PriceImage[activeObjectIdx].SetActive(true);
			Select.SetActive(true);
			Buy.SetActive(false);
			Buy1.SetActive(false);
			Lock.SetActive(false);
		}

		objects[activeObjectIdx].SetActive(true);
	}

	public void Pervious()
	{

		objects[activeObjectIdx].SetActive(false);
		activeObjectIdx--;
		if (activeObjectIdx < 0)
		{
			// Wraps backward; moving back from index 0 gives the last vehicle.
			activeObjectIdx = objects.Length - 1;
		}

		foreach (GameObject go in PriceImage)
		{
			go.SetActive(false);
		}
		if (PlayerPrefs.GetInt(activeObjectIdx.ToString()) == 0)
		{
			PriceImage[activeObjectIdx].SetActive(true);
			Select.SetActive(false);
			Buy.SetActive(true);
			Buy1.SetActive(true);
			Lock.SetActive(true);
		}
		else
		{
			PriceImage[activeObjectIdx].SetActive(true);
			Select.SetActive(true);
			Buy.SetActive(false);
			Buy1.SetActive(false);
			Lock.SetActive(false);
		}


		objects[activeObjectIdx].SetActive(true);
	}

	public void BuyMethod()
	{


		// For example, with 500 cash and a price of 800 only the insufficient-funds panel appears.
		// With 1000 cash, 200 remains and the vehicle is marked owned.
		if (PlayerPrefs.GetInt("Cash") < TruckPrice[activeObjectIdx])
		{
			insuffcent.SetActive(true);
		}
		else
		{
			PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") - TruckPrice[activeObjectIdx]);
			PlayerPrefs.SetInt(activeObjectIdx.ToString(), 1);
			Select.SetActive(true);
			Buy.SetActive(false);
			Buy1.SetActive(false);
			Lock.SetActive(false);
			Congrats.SetActive(true);
		}


	}



	public void BuyMethod2()
	{

		// Same purchase path as BuyMethod, but it pays with coins against TruckPrice2.
		if (PlayerPrefs.GetInt("Coins") < TruckPrice2[activeObjectIdx])
		{
			insuffcent.SetActive(true);
		}
		else
		{
			PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - TruckPrice2[activeObjectIdx]);
			PlayerPrefs.SetInt(activeObjectIdx.ToString(), 1);
			Select.SetActive(true);
			Buy.SetActive(false);
			Buy1.SetActive(false);
			Lock.SetActive(false);
			Congrats.SetActive(true);
		}


	}

	public void Ok(GameObject Penal)
	{

		Penal.SetActive(false);
	}
	public void AddCoin()
	{
		PlayerPrefs.SetInt("Ads", 0);
	}
	public void SelectMethod()
	{


		// The choice is saved before the load starts, so the saved value is already in place when
		// "GamePlay" loads.
		PlayerPrefs.SetInt("Bike", activeObjectIdx);
		if (Loading)
		{
			Loading.SetActive(true);
		}
		StartCoroutine("LoadGamePlay");


	}


	public void BackMethod()
	{
		StartCoroutine("LoadLevelSelection");
		Loading.SetActive(true);
	}

	IEnumerator LoadGamePlay()
	{
		async = SceneManager.LoadSceneAsync("GamePlay");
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

	IEnumerator LoadLevelSelection()
	{
		async = SceneManager.LoadSceneAsync("LevelSelection");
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
