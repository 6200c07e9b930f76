/*
 * Animates a passenger. It walks toward menWalkTargets[point] while "walk" is 1, its parent is
 * named after the stored "point" index, and the "cab1" waypoints speed is at most zero; otherwise
 * it idles. Reaching "inTrigger" hides it and counts it.
 */
using UnityEngine;

public class followTrain : MonoBehaviour {
	public GameObject[] menWalkTargets;
	public GameObject[] signals;
	public Transform uiSprite;
	GameObject engine;
	GameObject score;
	// Use this for initialization
	void Start () {
		PlayerPrefs.SetInt("point",-1);
		// Each passenger's Start resets the shared count to 0, so counting starts fresh when the
		// scene loads.
		PlayerPrefs.SetInt("menCount",0);
		score = GameObject.FindGameObjectWithTag("score");
		engine = GameObject.Find("cab1");
		transform.animation.Play("idle1");
	}
	
	// Update is called once per frame
	void Update () {
		if(transform.parent.name == PlayerPrefs.GetInt("point").ToString()&& PlayerPrefs.GetInt ("walk")==1) {
			if(engine.GetComponent<waypoints>().speed<=0){
			transform.animation.Play("walk");
			transform.Translate(Vector3.forward*Time.deltaTime);
			transform.LookAt(menWalkTargets[PlayerPrefs.GetInt("point")].transform);
			}
			else{
				transform.animation.Play("idle1");
			}
		}
	}

	void OnTriggerEnter(Collider col){
		if(col.collider.name == "inTrigger")
		{	
			gameObject.SetActive(false);
			PlayerPrefs.SetInt("menCount",PlayerPrefs.GetInt("menCount")+1);
			// Only the arrival that makes the count exactly 4 plays the score animation and adds
			// 200; later arrivals add nothing.
			if(PlayerPrefs.GetInt("menCount") == 4){
				score.transform.animation.Play("scoreAni");
				PlayerPrefs.SetInt("TotalEarning",PlayerPrefs.GetInt("TotalEarning")+200);
				uiSprite.animation.Play();
			}
		}
	}
	void OnTriggerExit(Collider col){
	}
}
