/*
 * Shows the splash screen at half speed, then loads "MainMenu".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Splash : MonoBehaviour {

    public	Image splashImage;

    // Use this for initialization
	void Start () {
        Time.timeScale = 0.5f;
        // Invoke runs on scaled time, so at timeScale 0.5 this 2-second delay lasts about 4 real
        // seconds.
        Invoke("CallSplash",2f);
	}

    void CallSplash()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
