/*
 * Runs the end-of-level screen, using PlayerPrefs as the state shared with the gameplay scenes.
 * Awake reads the "GameOver" result string to choose which panel to animate and which clip to
 * play, advances the unlocked level, and fills the time and earnings text meshes. Each frame,
 * Update raycasts from the mouse and sends any hit to buttonFunctions, which matches it by
 * collider tag or by dialog button object. Restart and next both go through the wait coroutine, so
 * the scene they load depends on the "Level" value at the moment it runs.
 */
using UnityEngine;
using System.Collections;

public class GameOver : MonoBehaviour {

	public AudioClip adio;

	public GameObject crash;
	public GameObject timeUp;
	public GameObject levelComplete;
	public GameObject buttons;
	public GameObject restartButton;
	public GameObject mainMenuButton;
	public GameObject nextButton;
	public GameObject loading;
	public GameObject skipDialogue;

	public GameObject earningTxt;
	public GameObject totalEarningTxt;
	public GameObject coinTxt;
	public GameObject levelTxt;
	public GameObject timeTxt;
	public GameObject dialog;
	public GameObject dialogYesButton;
	public GameObject dialogNoButton;

	public AudioClip levelCompleteClip;
	public AudioClip gameOverClip;

	private AudioSource mAudioSource1, mAudioSource2;

	public AudioClip gameoverclip;
	public AudioClip levelclearclip;


	void Start()
	{
		GoogleAnalytics.instance.LogScreen ("Game Over");
	}

	public	int totalEarning;

	void Awake () 
	{

		AdmobAd.Instance ().LoadInterstitialAd (true);

		// A skipped level raises UnlockedLevel without the level check used for a completed level.
		if (PlayerPrefs.GetString("GameOver") == "skip")
		{
			PlayerPrefs.SetInt("UnlockedLevel", PlayerPrefs.GetInt("UnlockedLevel")+1);
			skipDialogue.SetActive(true);
		}

		if (PlayerPrefs.GetString("GameOver") == "TimeUp")
		{
			
			GetComponent<AudioSource>().PlayOneShot(gameoverclip);
			timeUp.transform.animation.Play();
		}

		if (PlayerPrefs.GetString("GameOver") == "Crash")
		{
			
			GetComponent<AudioSource>().PlayOneShot(gameoverclip);
			crash.transform.animation.Play ();
		}

		if (PlayerPrefs.GetString("GameOver") == "LevelComplete")
		{
			// Unlocks only when the finished level is the highest one unlocked, so replaying level
			// 2 with UnlockedLevel at 5 leaves it at 5.
			if(PlayerPrefs.GetInt ("UnlockedLevel") == PlayerPrefs.GetInt ("Level"))
			{	PlayerPrefs.SetInt ("UnlockedLevel", PlayerPrefs.GetInt ("UnlockedLevel") + 1);
			}
				GetComponent<AudioSource>().PlayOneShot (levelCompleteClip);
				
				

			// The rating prompt appears only at levels 3, 6, 10, 15 and 20, and only until the Yes
			// button stores RateUs as 1.
			if (PlayerPrefs.GetInt ("RateUs") == 0) 
			{
				if (PlayerPrefs.GetInt ("Level") == 3 || PlayerPrefs.GetInt ("Level") == 6 || PlayerPrefs.GetInt ("Level") == 10 
				    || PlayerPrefs.GetInt ("Level") == 15 || PlayerPrefs.GetInt ("Level") == 20)
				{
					dialog.transform.animation.Play();
				}
			}
			if (PlayerPrefs.GetInt("Level") < 20)
			{
				levelComplete.transform.animation.Play ();
			}		
			// At level 20 the panel is shown directly instead of animated.
			if (PlayerPrefs.GetInt("Level") == 20)
			{
				levelComplete.SetActive(true);
			}
					
		}	

		// With TotalEarning 100 and Earning 30, totalEarning is 130, which is written back under
		// "Earning" and shown as " $ 130".
		totalEarning = PlayerPrefs.GetInt ("TotalEarning") + PlayerPrefs.GetInt ("Earning");	
		PlayerPrefs.SetInt ("Earning", totalEarning);
		timeTxt.transform.GetComponent<TextMesh>().text = PlayerPrefs.GetInt ("Timeee")+ "sec";
		earningTxt.transform.GetComponent<TextMesh>().text = PlayerPrefs.GetInt ("TotalEarning").ToString();
		totalEarningTxt.transform.GetComponent<TextMesh>().text = " $ " + totalEarning;
	}  

	void Update()
	{
		myRay = Camera.main.ScreenPointToRay (Input.mousePosition);
		// A button fires only when the mouse is released while the pointer is over a collider.
		if (Physics.Raycast (myRay, out hit) && Input.GetMouseButtonUp (0)) 
		{		
			buttonFunctions (hit);
		}
	}  

	RaycastHit hit;
	Ray myRay;

	void buttonFunctions(RaycastHit mhit)
	{
		// Restart leaves "Level" unchanged, so wait reloads the same level scene.
		if(mhit.collider.tag == "re") 
		{
			GetComponent<AudioSource>().PlayOneShot(adio);
			loading.SetActive(true);
			StartCoroutine("wait");
		}
		
		if(mhit.collider.tag == "menu") 
		{
			GetComponent<AudioSource>().PlayOneShot(adio);			
			loading.SetActive(true);
			Application.LoadLevel("Main Menu");	
		}			
		
		if(mhit.collider.tag == "next") 
		{
				GetComponent<AudioSource>().PlayOneShot(adio);
			// At level 20 or above, next only plays the click sound.
			if(PlayerPrefs.GetInt("Level") < 20)
			{
				loading.SetActive(true);
				// Incremented before the coroutine starts, so wait loads the following level.
				PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level")+1);			
				
				StartCoroutine("wait");
			}
		}
		
		if(mhit.collider.gameObject == dialogYesButton.gameObject)
		{
			GetComponent<AudioSource>().PlayOneShot(adio);
			Application.OpenURL("market://details?id=com.example.railgame");
			PlayerPrefs.SetInt("RateUs", 1);
			// Both dialog answers slide the dialog to y -5 over one second.
			iTween.MoveTo(dialog, iTween.Hash("y",-5f, "easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none, "time",1f));		
		}
		
		if(mhit.collider.gameObject == dialogNoButton.gameObject)
		{
			GetComponent<AudioSource>().PlayOneShot(adio);
			iTween.MoveTo(dialog, iTween.Hash("y",-5f, "easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none, "time",1f));		
		}
	}

	IEnumerator wait()
	{
		// The two-second delay keeps the loading object visible before the ad and scene load.
		yield return new WaitForSeconds (2);
		AdmobAd.Instance ().ShowInterstitialAd ();

			Application.LoadLevel ("Level" + PlayerPrefs.GetInt ("Level"));
		AdsHandler.Instance.LoadAd ();

		StopCoroutine (wait());
	}
}
