/*
 * Runs the main menu. Each frame it casts a ray from the main camera through the pointer. When the
 * primary button is released over a collider, it dispatches the hit by comparing the hit object
 * with the button fields. The play path shows the loading object, waits two seconds, shows the
 * interstitial that Awake requested, and loads "Level Selection". Start writes PlayerPrefs keys
 * that other scenes read, and sets the unlocked level to 1 only on the first run.
 */
using UnityEngine;
using System.Collections;


public class MainMenu : MonoBehaviour
{
	
	public AudioClip adio;
	public GameObject loading;
	
	public GameObject playButton;
	public GameObject moreappsButton;
	public GameObject feedbackButton;
	public GameObject rateusButton;
	public GameObject exitDialog;
	public GameObject exitDialogYesButton;
	public GameObject exitDialogNoButton;
	
	RaycastHit hit;
	Ray myRay;
	
	public GameObject settings ;
	
	void Awake ()
	{
			
		AdmobAd.Instance().LoadInterstitialAd(true);
		// Quality.Start in the game scenes maps this value 1 to hard shadows, so every menu visit
		// resets shadows to hard.
		PlayerPrefs.SetInt("Quality",1);
		
	}
	void Start ()
	{
		if(Application.platform  == RuntimePlatform.Android) {
			GoogleAnalytics.instance.LogScreen ("Main Menu");
			// -1 is Unity's SleepTimeout.NeverSleep value, so the device screen does not dim while
			// the menu is open.
			Screen.sleepTimeout= -1;
		}

		settings.SetActive(false);
		
		PlayerPrefs.SetInt("check",0);
		PlayerPrefs.SetInt("Vehicle",1);
		// The "start" flag makes this block run only on the first launch, so later visits keep the
		// UnlockedLevel progress.
		if(PlayerPrefs.GetInt("start")!=1)
		{
			PlayerPrefs.SetInt("start",1);
			PlayerPrefs.SetInt("UnlockedLevel",1);
		}
	
	
	}
	
	void Update () 
	{
		
		myRay = Camera.main.ScreenPointToRay(Input.mousePosition);
					
		// Only objects with colliders can be hit, and the release counts only if the pointer is
		// still over a collider on that frame.
		if(Physics.Raycast(myRay, out hit))
		{
			if(Input.GetMouseButtonUp(0))
			{
				buttonFunctions (hit);
			}
		}
			
		// GetKey stays true on every frame the key is held, so Play is called again on each of
		// those frames.
		if(Input.GetKey(KeyCode.Escape))
		{
			exitDialog.transform.animation.Play();
		}
		
	}
	void buttonFunctions(RaycastHit mhit)
	{
		// These checks are separate ifs, so an object assigned to more than one button field
		// triggers every matching branch.
		if(mhit.collider.gameObject == playButton.gameObject)
		{
			loading.SetActive (true);
			audio.PlayOneShot(adio);
			StartCoroutine("wait");
			
		}
		if(mhit.collider.gameObject == moreappsButton.gameObject)
		{
			audio.PlayOneShot(adio);
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
		}
		
		if(mhit.collider.gameObject == feedbackButton.gameObject)
		{
			audio.PlayOneShot(adio);
			SendFeedbackMail();
		}
		
		if(mhit.collider.gameObject == rateusButton)
		{
		 Application.OpenURL("market://details?id=com.example.stationapp");
		}
		if(mhit.collider.gameObject == exitDialogYesButton.gameObject)
        {
            audio.PlayOneShot(adio);
            Application.Quit();
			
			
		}
		if(mhit.collider.gameObject == exitDialogNoButton.gameObject)
		{
			audio.PlayOneShot(adio);
			// Closes the dialog by tweening it to y = -20 over one second with an ease-in-back
			// curve, rather than through its animation.
			iTween.MoveTo(exitDialog, iTween.Hash("y", -20f, "easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none, "time",1.0f));
		}
		
	}
	IEnumerator wait()
	{
		// The two-second delay gives the click sound and loading object time to show before the ad
		// and the scene load.
		yield return new WaitForSeconds(2);
		 AdmobAd.Instance().ShowInterstitialAd();
		 Application.LoadLevel("Level Selection");
		 AdsHandler.Instance.LoadAd();
		StopCoroutine(wait());
	}
	
	public void SendFeedbackMail()
	{
		AndroidJavaClass intentClass = new AndroidJavaClass ("com.oas.emailcompose.EmailActivity");
		AndroidJavaObject intentObject = intentClass.CallStatic<AndroidJavaObject> ("instance");
	}
	
}
