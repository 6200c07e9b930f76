/*
 * Drives a vehicle along three looping waypoint paths. Each LateUpdate it reads the shared speed,
 * turns toward the current child of the active path and moves forward, or raises drag when a
 * forward raycast meets a blocker. Trigger callbacks advance the waypoint and run crossings:
 * entering an indi trigger sets walk, and leaving it with menCount below 4 ends the run. Signal
 * lights follow menCount.
 */
using UnityEngine;

public class waypoints : MonoBehaviour {

    public float speed = 2f;
    private int pathCounter;
    public int waypoint;
	

    private Transform target;   

    public Transform next0;
    public Transform next;
    public Transform next1;

    private float rayHeight = 0.3f;

    public float brake;
    public Quaternion rotation;
	public Transform temp;
    private RaycastHit hit;

    public Vector3 fwd;
	public GameObject[] signals;
	public Transform[] uiSprites;
	public GameObject[] platformObjects;
	private GameObject score;
	
	public Transform[] controls;

	
    // Use this for initialization
    void Awake() {

        target = next0;
		
		score = GameObject.FindGameObjectWithTag("score");
		// Speed starts at zero before any Start or Update reads it.
		PlayerPrefs.SetFloat("speed" , 0);
       
    }
	
	void Start() {
			
			// gameC starts at -1, so the first indi trigger entered brings it to 0.
			PlayerPrefs.SetString("GameOver","0000");
			PlayerPrefs.SetInt("gameC",-1);
			PlayerPrefs.SetInt("menCount",0);
		
	}
    void LateUpdate() {
		
		speed = PlayerPrefs.GetFloat("speed");

        fwd = transform.TransformDirection(Vector3.forward);
        
		
		// waypoint indexes children of the active path and must stay below its child count, or
		// GetChild throws.
		temp = target.GetChild(waypoint).transform;


        // Casts 500 units forward from 0.3 above the pivot. A listed tag or mesh name brakes;
        // otherwise the vehicle moves only while pausemenu is 0.
        if (Physics.Raycast(transform.position + Vector3.up * rayHeight,transform.forward , out hit, 500)) {
            if (hit.collider.tag == "Collider" || hit.collider.tag == "Traffic" || hit.collider.tag == "truck" || hit.collider.tag == "back" || hit.collider.name == "polySurface5" || hit.collider.name == "polySurface26" || hit.collider.name == "polySurface6" || hit.collider.name == "apolySurface27") {
			
				Debug.Log(hit.collider.gameObject.name);
				move(false);
            }else if(PlayerPrefs.GetInt("pausemenu") == 0)
			{
				move(true);
			}else{}
        }else if(PlayerPrefs.GetInt("pausemenu") == 0)
		{
			move(true);
		}else{}
		
		// At menCount 4, children 2 and 3 of each signal light up, 0 and 1 go dark, and the first
		// two controls show. At 0 the pattern is reversed, and other counts leave the lights as
		// they are.
		if(PlayerPrefs.GetInt("menCount") == 4){
			for(int i=0; i < signals.Length; i++ ){
				signals[i].transform.GetChild(2).GetComponent<Light>().enabled = true;
				signals[i].transform.GetChild(3).GetComponent<Light>().enabled = true;
				signals[i].transform.GetChild(1).GetComponent<Light>().enabled = false;
				signals[i].transform.GetChild(0).GetComponent<Light>().enabled = false;
			}
			for(int i=0; i < 2; i++ ){
					controls[i].gameObject.SetActive(true);
				}
		}else if(  PlayerPrefs.GetInt("menCount") == 0){
			
			for(int i=0; i < signals.Length; i++ ){
				signals[i].transform.GetChild(1).GetComponent<Light>().enabled = true;
				signals[i].transform.GetChild(0).GetComponent<Light>().enabled = true;
				signals[i].transform.GetChild(2).GetComponent<Light>().enabled = false;
				signals[i].transform.GetChild(3).GetComponent<Light>().enabled = false;	
			}
			
		}

		
    }
	void OnCollisionEnter(Collision col){
		
		if(col.collider.tag == "stopSign"){
			PlayerPrefs.SetString("GameOver","Crash");
			PlayerPrefs.SetInt("menCount",0);
			Application.LoadLevel("Game Over");
		}
	}
	void OnTriggerExit(Collider col){
			
		
			if(col.collider.tag == "indi"){
			
				// point is 1-based here, so point 3 lights platformObjects[2]; point 0 uses
				// platformObjects[6].
				if(PlayerPrefs.GetInt("point") != 0){
					for(int i=0; i < 4; i++){
						platformObjects[PlayerPrefs.GetInt("point") - 1].transform.GetChild(i).gameObject.SetActive(true);
					}
				}else{
					for(int i=0; i < 4; i++){
						platformObjects[6].transform.GetChild(i).gameObject.SetActive(true);
					}
				}
				// Leaving a crossing with fewer than 4 counted ends the run. Otherwise walk and
				// menCount reset and the signals return to the menCount 0 pattern.
				if(PlayerPrefs.GetInt("menCount") < 4){
					PlayerPrefs.SetString("GameOver","Crash");
					PlayerPrefs.SetInt("menCount",0);
					Application.LoadLevel("Game Over");
				}else{
						PlayerPrefs.SetInt("walk",0);
					
						PlayerPrefs.SetInt("menCount",0);
					for(int i=0; i < signals.Length; i++ ){
						signals[i].transform.GetChild(1).GetComponent<Light>().enabled = true;
						signals[i].transform.GetChild(0).GetComponent<Light>().enabled = true;
						signals[i].transform.GetChild(2).GetComponent<Light>().enabled = false;
						signals[i].transform.GetChild(3).GetComponent<Light>().enabled = false;
					}
				}
			}
			
		
		if(col.collider.tag == "sign"){
			score.transform.animation.Play("scoreAni");
			// Each sign passed adds 200 to TotalEarning; on Level1 it also records LevelComplete
			// and loads Game Over.
			PlayerPrefs.SetInt("TotalEarning",PlayerPrefs.GetInt("TotalEarning") + 200);
			if(Application.loadedLevelName == "Level1"){
				PlayerPrefs.SetString("GameOver","LevelComplete");
				
				Application.LoadLevel("Game Over");
			}
			col.collider.gameObject.transform.GetChild(0).transform.animation.Play("stopSignAnimation 1");
			col.collider.gameObject.transform.GetChild(0).transform.animation["stopSignAnimation 1"].speed = 0.6f;
		}
		
		
	}
	void OnTriggerEnter(Collider col){
			
			if(col.collider.tag == "indi"){
				
				uiSprites[0].transform.animation.Play();
				PlayerPrefs.SetInt("point",PlayerPrefs.GetInt("point") + 1);
				PlayerPrefs.SetInt("gameC",PlayerPrefs.GetInt("gameC") + 1);
					PlayerPrefs.SetInt("walk",1);
			}
				
			if(col.collider.tag == "sign"){
				
				uiSprites[2].transform.animation.Play();
				col.collider.gameObject.transform.GetChild(0).transform.animation.Play("stopSignAnimation");
				col.collider.gameObject.transform.GetChild(0).transform.animation["stopSignAnimation"].speed = 0.6f;
			}
			
			// Entering the last child of the active path switches to the next path in the order
			// next0, next, next1. Finishing next1 also resets point. Any other trigger that is not
			// indi or sign advances waypoint by one.
			if (col.collider.gameObject == target.GetChild(target.childCount - 1).gameObject) {
			
				pathCounter ++;
			
				if(pathCounter == 1){
					target = next;
				}else if(pathCounter == 2){
					target = next1;
				}else{
					target = next0;
					PlayerPrefs.SetInt("point",0);
					pathCounter = 0;	
				}
				waypoint = 0;
			}else if(col.collider.tag != "indi" && col.collider.tag != "sign"){
				waypoint ++;
			}
	}
	
    void move(bool move) {
        if (move) {
            
            rotation = Quaternion.LookRotation(temp.position - transform.position);
            // Slerp closes deltaTime*5 of the remaining angle per frame, about 0.083 at 60 fps.
            // Translate then moves along local z at speed units per second.
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 5);
			
            transform.Translate(0, 0, (speed * Time.deltaTime));
        }
        else {

            brake = GetComponent<Rigidbody>().mass * 4;
            GetComponent<Rigidbody>().drag = 5;
        }
    }
}
