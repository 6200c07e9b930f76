/*
 * Runs the in-game HUD. Each frame it enables only the camera whose index is stored under "cam"
 * and raycasts from the HUD camera to catch taps. It also sends the level to "Game Over" as
 * complete once "gameC" equals the level number minus one. Pausing hides the HUD objects and plays
 * the dialog animation; three seconds later it sets "animationcomp" and freezes time. Menu,
 * restart and resume taps act only after that flag is set. The script shares state with other
 * scripts through PlayerPrefs keys such as "pausemenu", "gameC", "speed" and "TotalEarning".
 */
using UnityEngine;
using System.Collections;

public class PauseMenuScript : MonoBehaviour {
	
	public GameObject levelobjective;
	public GameObject steer;
	public GameObject batterylowIndicator;
	public Camera HudCamera;
	public Camera []camras;
	public GameObject []hudobjects;
	public GameObject pausebutton;
	public GameObject pausedialog;
	public GameObject mainMenuButton;
	public GameObject restartButton;
	public GameObject resumeButton;
	
	
	
	RaycastHit hit;
	Ray myRay;
	
	public AudioClip adio;
	public AudioClip coinsound;
	public AudioClip lowbatterysound;
	
	public GameObject settingzz;

	public TextMesh score;
	public TextMesh distance;
	public TextMesh speedometer;
	int flag=0;

	void Awake ()
	{
		AdmobAd.Instance().LoadInterstitialAd(true);
	}
	void Start ()
	{
		GoogleAnalytics.instance.LogScreen ("Playing Game");

		// These per-run flags are reset on every scene load. "crossclicked" starts at 1 so the
		// pause tap works at once, and TotalEarning starts at 0 so that followTrain's 200-point
		// awards count up from zero.
		PlayerPrefs.SetInt("gameshouldover",0);
		PlayerPrefs.SetInt("animationcomp",0);
		pausebutton.SetActive(true);
		pausedialog.SetActive(false);
		PlayerPrefs.SetInt("TotalEarning",0);
		PlayerPrefs.SetInt("pausemenu",0);
		PlayerPrefs.SetInt ("crossclicked", 1);

	}
	IEnumerator waitpause()
	{
		// WaitForSeconds uses scaled time, so the three seconds pass before timeScale is set to 0,
		// letting the dialog animation play first.
		yield return new WaitForSeconds(3);
		PlayerPrefs.SetInt("animationcomp",1);
		Time.timeScale = 0;
		StopCoroutine("waitpause");
	}
	void Update ()
	{
		
		// Example: with "cam" = 2 and three cameras, only camras[2] renders. A value outside the
		// array disables every camera.
		for(int i=0 ;i<camras.Length;i++)
		{
			camras[i].enabled = (i == PlayerPrefs.GetInt("cam"));
		}
		
		// Taps are read through the HUD camera, so the pause-dialog buttons need colliders that
		// this camera can see.
		myRay = HudCamera.ScreenPointToRay(Input.mousePosition);
					
		if(Physics.Raycast(myRay, out hit))
		{
			if(Input.GetMouseButtonUp(0))
			{
				buttonFunctions (hit);
			}
		}
		
		// The stored "gameC" must be exactly one less than the level number, e.g. 1 in "Level2".
		// Scenes outside Level2–Level20 never complete here, and the check repeats on every frame
		// until the load takes effect.
		if(PlayerPrefs.GetInt("gameC")==1 && (Application.loadedLevelName == "Level2"))
		{
			PlayerPrefs.SetString("GameOver","LevelComplete");
			 Application.LoadLevel("Game Over");
		}
		else if(PlayerPrefs.GetInt("gameC")==2 && (Application.loadedLevelName == "Level3"))
		{
			PlayerPrefs.SetString("GameOver","LevelComplete");
			Application.LoadLevel("Game Over");
			
		}
		else if(PlayerPrefs.GetInt("gameC")==3 && (Application.loadedLevelName == "Level4"))
		{
			PlayerPrefs.SetString("GameOver","LevelComplete");
			Application.LoadLevel("Game Over");
			
		}
		else if(PlayerPrefs.GetInt("gameC")==4 && (Application.loadedLevelName == "Level5"))
		{
			PlayerPrefs.SetString("GameOver","LevelComplete");
			Application.LoadLevel("Game Over");
			
		}
		else if(PlayerPrefs.GetInt("gameC")==5 && (Application.loadedLevelName == "Level6"))
		{
			PlayerPrefs.SetString("GameOver","LevelComplete");
			Application.LoadLevel("Game Over");
			
		}
		else if(PlayerPrefs.GetInt("gameC")==6 && (Application.loadedLevelName == "Level7"))
		{
			PlayerPrefs.SetString("GameOver","LevelComplete");
			Application.LoadLevel("Game Over");
			
		}
		else if(PlayerPrefs.GetInt("gameC")==7 && (Application.loadedLevelName == "Level8"))
		{
			PlayerPrefs.SetString("GameOver","LevelComplete");
			Application.LoadLevel("Game Over");
			
		}
		else if(PlayerPrefs.GetInt("gameC")==8 && (Application.loadedLevelName == "Level9"))
		{
			PlayerPrefs.SetString("GameOver","LevelComplete");
			Application.LoadLevel("Game Over");
			
		}
		else if(PlayerPrefs.GetInt("gameC")==9 && (Application.loadedLevelName == "Level10"))
		{
			PlayerPrefs.SetString("GameOver","LevelComplete");
			Application.LoadLevel("Game Over");
			
		}
		else if(PlayerPrefs.GetInt("gameC")==10 && (Application.loadedLevelName == "Level11"))
		{
			PlayerPrefs.SetString("GameOver","LevelComplete");
			Application.LoadLevel("Game Over");
			
		}
		else if(PlayerPrefs.GetInt("gameC")==11 && (Application.loadedLevelName == "Level12"))
		{
			PlayerPrefs.SetString("GameOver","LevelComplete");
			Application.LoadLevel("Game Over");
			
		}
		else if(PlayerPrefs.GetInt("gameC")==12 && (Application.loadedLevelName == "Level13"))
		{
			PlayerPrefs.SetString("GameOver","LevelComplete");
			Application.LoadLevel("Game Over");
			
		}
		else if(PlayerPrefs.GetInt("gameC")==13 && (Application.loadedLevelName == "Level14"))
		{
			PlayerPrefs.SetString("GameOver","LevelComplete");
			Application.LoadLevel("Game Over");
			
		}
		else if(PlayerPrefs.GetInt("gameC")==14 && (Application.loadedLevelName == "Level15"))
		{
			PlayerPrefs.SetString("GameOver","LevelComplete");
			Application.LoadLevel("Game Over");
			
		}
		else if(PlayerPrefs.GetInt("gameC")==15 && (Application.loadedLevelName == "Level16"))
		{
			PlayerPrefs.SetString("GameOver","LevelComplete");
			Application.LoadLevel("Game Over");
			
		}
		else if(PlayerPrefs.GetInt("gameC")==16 && (Application.loadedLevelName == "Level17"))
		{
			PlayerPrefs.SetString("GameOver","LevelComplete");
			Application.LoadLevel("Game Over");
			
		}
		else if(PlayerPrefs.GetInt("gameC")==17 && (Application.loadedLevelName == "Level18"))
		{
			PlayerPrefs.SetString("GameOver","LevelComplete");
			Application.LoadLevel("Game Over");
			
		}
		else if(PlayerPrefs.GetInt("gameC")==18 && (Application.loadedLevelName == "Level19"))
		{
			PlayerPrefs.SetString("GameOver","LevelComplete");
			Application.LoadLevel("Game Over");
			
		}
		else if(PlayerPrefs.GetInt("gameC")==19 && (Application.loadedLevelName == "Level20"))
		{
			PlayerPrefs.SetString("GameOver","LevelComplete");
			Application.LoadLevel("Game Over");
			
		}




		// Stores whole seconds since the scene loaded, e.g. 12.7 s is stored as 12.
		PlayerPrefs.SetInt ("Timeee", (int)Time.timeSinceLevelLoad);

			
		
	}
	
	
	void buttonFunctions(RaycastHit mhit)
	{
		if(PlayerPrefs.GetInt("pausemenu")==0 && mhit.collider.name == "cam")
		{

		}
		if(mhit.collider.tag == "horn")
		{

		}
		// The "pausemenu" check stops a second tap from restarting the pause sequence while the
		// dialog is open.
		if(PlayerPrefs.GetInt("crossclicked") == 1 && PlayerPrefs.GetInt("pausemenu")==0 && mhit.collider.name == "pause")
		{
			PlayerPrefs.SetInt("pausemenu",1);
		    // Alpha 0 hides the pause sprite but leaves its collider in place; resume restores
		    // alpha 1.
		    mhit.collider.gameObject.GetComponent<SpriteRenderer>().color = new Color(1,1,1,0);
		    for(int i=0 ;i<hudobjects.Length;i++)
		    {
			   hudobjects[i].SetActive(false);
		    }
		    pausedialog.SetActive(true);
		    pausedialog.transform.animation.Play();
		  StartCoroutine("waitpause");
		}
		// Update and raycasts keep running while timeScale is 0, so these buttons still respond
		// once waitpause has set the flag.
		if(PlayerPrefs.GetInt("animationcomp")==1)
		{
			
			if(mhit.collider.name == "menu")
			{
				PlayerPrefs.SetInt("pausemenu",0);
				 PlayerPrefs. SetFloat("speed",0.0f);
				PlayerPrefs.SetInt("animationcomp",0);
				Time.timeScale = 1;
				Application.LoadLevel("Main Menu");
			} 
			
			if(mhit.collider.name == "restart")
			{
				PlayerPrefs.SetInt("pausemenu",0);
				  PlayerPrefs.SetFloat("speed",0.0f);
				PlayerPrefs.SetInt("animationcomp",0);
				PlayerPrefs.SetInt("scenee",0);
				// timeScale must be back at 1 before the coroutine starts, because at 0 its scaled
				// WaitForSeconds would never finish.
				Time.timeScale = 1;
				StartCoroutine("wait");
			}
			
			if(mhit.collider.name == "resume")
			{
				PlayerPrefs.SetInt("pausemenu",0);
				PlayerPrefs.SetInt("animationcomp",0);
				pausebutton.transform.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
				for(int i=0 ;i<hudobjects.Length;i++)
				{
					hudobjects[i].SetActive(true);
				}
				// Resume restores the HUD, the sprite and time in one step, so gameplay continues
				// on the next frame.
				Time.timeScale =1;
				pausedialog.SetActive(false);
			}
			
			
		}
	
	 
	 
		
		
	}
	IEnumerator wait()
	{
		// After two seconds it shows the interstitial, reloads the current scene by index, and
		// requests the next ad.
		yield return new WaitForSeconds(2);
		 AdmobAd.Instance().ShowInterstitialAd();
		 Application.LoadLevel(Application.loadedLevel);
		 AdsHandler.Instance.LoadAd();
		StopCoroutine(wait());
	}

}
