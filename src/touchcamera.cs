/*
 * Cycles the shared "cam" preference through 0 to 5 each time a touch ends on this sprite. The
 * sprite is dimmed while a touch that began on it is down.
 */
using UnityEngine;

public class touchcamera : MonoBehaviour {
	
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
					}
				}
			}
			
			if(Input.GetTouch(i).phase == TouchPhase.Ended)
			{
				// Relies on the hit kept from the last Began raycast; the null check covers the
				// case where nothing has been hit yet.
				if(hit.collider != null && hit.collider.gameObject == this.gameObject){
					this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
				
					// Advances 0, 1, up to 5 and wraps 5 back to 0. Any other stored value, such
					// as 6 or -1, matches no branch and is left unchanged, so the cycle stops
					// there.
					if(PlayerPrefs.GetInt("cam") == 0){
						PlayerPrefs.SetInt("cam",1);
					}else if(PlayerPrefs.GetInt("cam") == 1){
						PlayerPrefs.SetInt("cam",2);
					}else if(PlayerPrefs.GetInt("cam") == 2){
						PlayerPrefs.SetInt("cam",3);
					}else if(PlayerPrefs.GetInt("cam") == 3){
						PlayerPrefs.SetInt("cam",4);
					}else if(PlayerPrefs.GetInt("cam") == 4){
						PlayerPrefs.SetInt("cam",5);
					}else if(PlayerPrefs.GetInt("cam") == 5){
						PlayerPrefs.SetInt("cam",0);
					}
				}	
			}
			
		}
	}
}
