/*
 * Acts as a brake pedal. While a touch drags over this sprite, the speed preference drops by 0.08
 * per frame and the pitch of the AudioSource on the object named cab1 falls by 0.01 toward 0.2.
 * The sprite is dimmed on touch start and drag, and restored when the touch stays still or ends.
 */
using UnityEngine;

public class touchbrake : MonoBehaviour {
	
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
		// The starting pitch of 0.2 is also the floor at which the drag loop stops lowering it.
		engine.GetComponent<AudioSource>().pitch = 0.2f;
		

		
	}
	
	// Update is called once per frame
	void Update () {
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
								if(engine.GetComponent<AudioSource>().pitch > 0.2){
									engine.GetComponent<AudioSource>().pitch = engine.GetComponent<AudioSource>().pitch - 0.01f;
								}
								// Speed is lowered only while positive and is then pinned to 0.
								// For example, 0.05 becomes -0.03 on one frame and 0 on the next.
								if(PlayerPrefs.GetFloat("speed") > 0){
									PlayerPrefs.SetFloat("speed" ,PlayerPrefs.GetFloat("speed") - 0.08f);
								}else{
									PlayerPrefs.SetFloat("speed" , 0);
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
