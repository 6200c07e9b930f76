/*
 * Plays the horn clip and dims this sprite when a touch begins on it. When a touch ends, it
 * restores full opacity and stops the audio.
 */
using UnityEngine;

public class touchHorn : MonoBehaviour {
	
	public Camera Camra;
	RaycastHit hit;
	Ray myRay;
	public Touch touch;
	
	private int myTouchCount;
	public AudioClip adio;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		for(int i = 0; i < Input.touchCount; i ++){
			touch = Input.GetTouch(i);
			if(Input.GetTouch(i).phase == TouchPhase.Began)
			{
				myRay = Camra.ScreenPointToRay(touch.position);
				if(Physics.Raycast(myRay, out hit)){
					if(hit.collider.gameObject == this.gameObject){
						this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.3f);
						this.audio.PlayOneShot(adio);
					}
				}
			}
			
			if(Input.GetTouch(i).phase == TouchPhase.Ended)
			{
				// The hit is the one stored by the last Began raycast; the null check covers the
				// case where no collider has been hit yet.
				if(hit.collider != null && hit.collider.gameObject == this.gameObject){
					this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
					this.audio.Stop();
				}	
			}
			
		}
	}
}
