/*
 * Drives an object through a repeating cycle of three waypoint groups, each a parent whose
 * children are visited in order. LateUpdate steers toward the current child unless a forward
 * raycast finds a blocking collider or the pausemenu preference is nonzero. Triggers advance the
 * child index or the group. Hitting a stopSign-tagged collider ends the game.
 */
using UnityEngine;
using UnityEngine.UI;

public class waypoints2: MonoBehaviour {
	private int pathCounter;
	public float speed=2;
	private float rayHeight= 0.3f;
	public int waypoint2;
	private Transform target;
	public Transform next0;
	public Transform next ;
	public Transform next1;
	public float brake;
	public Quaternion rotation ;
	public Transform temp ;
	RaycastHit hit;
	public Vector3 fwd;

	void Awake()
	{
		// The path starts on next0, and pathCounter 0 matches it, so the first completed path
		// moves to next.
		target=next0;
		
	}


	void OnCollisionEnter(Collision col)
	{
		if(col.collider.tag=="stopSign")
		{
			PlayerPrefs.SetString("GameOver","Crash");
			Application.LoadLevel("Game Over");
		}
	}

	
	void LateUpdate () {
		speed = PlayerPrefs.GetFloat ("speed");
		fwd = transform.TransformDirection (Vector3.forward);
		temp =target.GetChild (waypoint2) .transform ;
		if (Physics.Raycast (transform.position + Vector3.up * rayHeight, transform.forward, out hit, 500)) {
			if (hit.collider.tag == "Collider"||
				hit.collider.tag=="Traffic"||
				hit.collider.tag=="truck"||
				hit.collider.tag=="back"||
				hit.collider.name=="polySurface5"||
				hit.collider.name=="polySurface26"||
				hit.collider.name=="polySurface6"||
				hit.collider.name=="apolySurface27") {
				Debug.Log (hit.collider.gameObject.name);
				move (false);
			} else if( PlayerPrefs.GetInt("pausemenu")==0) {
				move (true);	
			}
		} else if(PlayerPrefs.GetInt("pausemenu")==0){
			move (true);		
		}
	}
		void OnTriggerEnter(Collider col){

			// Reaching a group's last child switches groups: counter 1 selects next, 2 selects
			// next1, and 3 wraps to next0 and resets.
			if(col.collider.gameObject==target.GetChild(target.childCount-1).gameObject)
			{
				pathCounter++;
				if(pathCounter==1)
					target= next;
				else if(pathCounter==2)
					target=next1;
				else
				{
					target= next0;
					pathCounter=0;
				}
				waypoint2=0;

			}

			else if(col.collider.tag !="indi" &&col.collider.tag !="sign" )
			{
				waypoint2++;
			}
		
		}

		void move(bool move){
		if (move) {
			rotation = Quaternion.LookRotation (temp.position - transform.position);
			// A Slerp factor of deltaTime*5 turns about a fifth of the remaining angle in a
			// 0.04-second frame.
			transform.rotation = Quaternion.Slerp (transform.rotation, rotation, Time.deltaTime * 5f);

			transform.Translate (0, 0, speed * Time.deltaTime);
		} else {
			brake =GetComponent<Rigidbody>().mass *4;
			GetComponent<Rigidbody>().drag=5;
		}
	}
}
