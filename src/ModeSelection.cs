/*
 * Mode menu. Each button plays the tap sound, shows the loading panel and loads a scene
 * asynchronously. Mode1 loads "Track" and sets "Mod" to 1, Mode2 loads "LevelSelection" and sets
 * "Mod" to 0, and Back loads "BikeSelection" without changing "Mod". Each loading coroutine
 * updates a percentage label and fill bar every frame until the load is done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ModeSelection : MonoBehaviour
{
    public GameObject LoadingPanel;
    public Image loadingbar;
    AsyncOperation async = null;
    public AudioSource BGMusic;
    public AudioSource buttontap;
    public Text LoadingText;
    // Use this for initialization
    void Start()
    {
        // Volumes come from the same "Music" and "Sound" keys that the other menus read.
        BGMusic.volume = PlayerPrefs.GetFloat("Music");
        buttontap.volume = PlayerPrefs.GetFloat("Sound");
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void Mode1()
    {
        buttontap.Play();
        LoadingPanel.SetActive(true);
        StartCoroutine("LoadTrack");

    }
    public void Mode2()
    {
        buttontap.Play();
        LoadingPanel.SetActive(true);
        StartCoroutine("LoadLevelSelection");

    }
    public void Back()
    {
        buttontap.Play();
        LoadingPanel.SetActive(true);
        StartCoroutine("LoadBikeSelection");
    }
    IEnumerator LoadTrack()
    {
        async = SceneManager.LoadSceneAsync("Track");
        // Restores normal time, which Splash sets to 0.5 and GameManager's pause sets to 0.
        Time.timeScale = 1;
        // Mod is written as loading begins, before the next scene has finished loading.
        PlayerPrefs.SetInt("Mod", 1);
        while (!async.isDone)
        {
            if (loadingbar)
            {
                // The label and the bar update only while loadingbar is assigned; the label shows
                // progress × 100 as two digits.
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
        PlayerPrefs.SetInt("Mod", 0);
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

    IEnumerator LoadBikeSelection()
    {
        async = SceneManager.LoadSceneAsync("BikeSelection");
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
