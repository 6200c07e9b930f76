/*
 * Handles touches for the pause button and a three-way gear selector. It also hides the map camera
 * for four seconds when the shared "change" flag is 1 and the stored Vehicle number is above 4.
 * Each gear tap cycles the "index" preference 0, 1, 2, 0, copies it into "gearState", and shows
 * only the matching entry of gearPositions.
 */
using UnityEngine;
using System.Collections;

public class touchButton : MonoBehaviour {
	
	public GameObject carsrpite;
	public Camera Camra;
	public Camera mapcam;
	RaycastHit hit;
	Ray myRay;
	public Touch touch;
	
	public GameObject[] gearPositions;
	public GameObject pauseDialog;

	private int myTouchCount;
	public AudioClip adio;


	// Use this for initialization
	void Start () {
		// Both gear keys start at 0, so the first gear tap moves to index 1.
		PlayerPrefs.SetInt("gearState", 0);
		PlayerPrefs.SetInt("index", 0);
	}
	
	IEnumerator wait(){
		yield return new WaitForSeconds(4);
		mapcam.gameObject.SetActive(true);
	}

	// Update is called once per frame
	void Update () {
		if(PlayerPrefs.GetInt("change") == 1){
			if(PlayerPrefs.GetInt("Vehicle") > 4){
				mapcam.gameObject.SetActive(false);
				StartCoroutine("wait");
			}
		}
		for(int i = 0; i < Input.touchCount; i ++){
			touch = Input.GetTouch(i);
			myRay = Camra.ScreenPointToRay(touch.position);
			if (Physics.Raycast (myRay, out hit)) {
				if(touch.phase == TouchPhase.Began)
				{
					// Remembers which touch began over a collider; only that touch index acts when
					// it ends.
					myTouchCount = i;
				
				}
				
				if(myTouchCount == i && touch.phase == TouchPhase.Ended)
				{
					if(hit.collider.name == "pause"){
						pauseDialog.SetActive(true);
					}
					if(hit.collider.tag == "gear"){
						if(PlayerPrefs.GetInt("index") == 0)
							PlayerPrefs.SetInt("index",PlayerPrefs.GetInt("index")+1);
						else if(PlayerPrefs.GetInt("index") == 1)
							PlayerPrefs.SetInt("index",2);
						else if(PlayerPrefs.GetInt("index") == 2)
							PlayerPrefs.SetInt("index",0);
						// gearPositions needs at least three entries; all three are hidden before
						// the one at the new index is shown.
						setfalse();
						gearSet(PlayerPrefs.GetInt("index"));
						gearPositions[PlayerPrefs.GetInt("index")].SetActive(true);
					}
				}
			}
		}
	}
	
	void setfalse(){
		for(int i=0; i < 3; i++){
			gearPositions[i].SetActive(false);
		}
	}
	
	void gearSet(int indx){
		
		switch(indx){
			
		case 0: PlayerPrefs.SetInt("gearState", 0);
				break;
		case 1: PlayerPrefs.SetInt("gearState", 1);
				break;
		case 2: PlayerPrefs.SetInt("gearState", 2);
				break;
		default:
			Debug.Log("Error");
			break;
		}
	}
}
