/*
 * Acts as the accelerator. While a touch drags over this sprite, the speed preference rises by
 * 0.01 per frame up to about 15, and cab1's AudioSource pitch rises by 0.001 toward 1. Each frame
 * it first ends the run as a Crash when speed is at or below zero and "walk" is 0.
 */
using UnityEngine;
using System.Collections;

public class touchrace : MonoBehaviour {
	
	public Camera Camra;
	RaycastHit hit;
	Ray myRay;
	public Touch touch;
	GameObject engine;
	private int myTouchCount;
	public AudioClip adio;


	// Use this for initialization
	void Start () {
	
		engine = GameObject.Find("cab1");
		
	}
	/// <summary>
	/// After 0.1 seconds, adds 1 to speed if it is at most 15, so 15 becomes 16; a value above 15
	/// is clamped back to 15.
	/// </summary>
	IEnumerator graduallyIncrease(){
		yield return new WaitForSeconds(0.1f);
		if(PlayerPrefs.GetFloat("speed") <= 15f){
			PlayerPrefs.SetFloat("speed" , PlayerPrefs.GetFloat("speed") + 1f);
		}else{
			PlayerPrefs.SetFloat("speed" , 15f);
		}
	}
	
	/// <summary>
	/// After one second, subtracts 0.5 while speed is non-negative, so 0.2 becomes -0.3.
	/// </summary>
	IEnumerator graduallyDecrease(){
		yield return new WaitForSeconds(1f);
		if(PlayerPrefs.GetFloat("speed") >= 0f){
			PlayerPrefs.SetFloat("speed" , PlayerPrefs.GetFloat("speed") - 0.5f);
		}
	}
	
	// Update is called once per frame
	
	void Update () {
		// The walk flag is set to 1 by waypoints while the vehicle is inside an indi trigger, and
		// that suspends this crash check.
		if(PlayerPrefs.GetFloat("speed") <= 0 && PlayerPrefs.GetInt("walk") == 0)
		{
			PlayerPrefs.SetString("GameOver","Crash");
			Application.LoadLevel("Game Over");
			
		}
		for(int i = 0; i < Input.touchCount; i ++){
			touch = Input.GetTouch(i);
			myRay = Camra.ScreenPointToRay(touch.position);
			if(Physics.Raycast(myRay, out hit)){
						if(Input.GetTouch(i).phase == TouchPhase.Began)
						{
							if(hit.collider.gameObject == this.gameObject){
								this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.3f);
								
							}
						}
						
						if(Input.GetTouch(i).phase == TouchPhase.Moved)
						{
							if(hit.collider.gameObject == this.gameObject){
								this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.3f);
								
								if(engine.GetComponent<AudioSource>().pitch < 1f){
									engine.GetComponent<AudioSource>().pitch = engine.GetComponent<AudioSource>().pitch + 0.001f;
								}
								// The at-most-15 test lets speed creep just past 15. For example,
								// 14.995 becomes 15.005 and then stops rising.
								if(PlayerPrefs.GetFloat("speed") <= 15f){
									PlayerPrefs.SetFloat("speed" , PlayerPrefs.GetFloat("speed") + 0.01f);	
								}
							}	
						}
						if(Input.GetTouch(i).phase == TouchPhase.Stationary)
						{
							if(hit.collider.gameObject == this.gameObject){
							this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
							}	
						}
						if(Input.GetTouch(i).phase == TouchPhase.Ended)
						{
							if(hit.collider.gameObject == this.gameObject){
								this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
							}	
						}
			}
		}
	}
}
