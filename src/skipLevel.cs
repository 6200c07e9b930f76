/*
 * Opens a skip dialogue when this object is clicked and handles the dialogue's yes and no buttons.
 * Buttons are found by raycasting from the HUD camera under the mouse.
 */
using UnityEngine;

public class skipLevel : MonoBehaviour {
	RaycastHit hit;
	Ray myRay;
	public GameObject skipDialogue;
	
	public GameObject skipYesBtn;
	public GameObject skipNoBtn;
	public Camera HudCamera;	

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		myRay = HudCamera.ScreenPointToRay(Input.mousePosition);
			
		if(Physics.Raycast(myRay, out hit)){
			if(Input.GetMouseButtonUp(0)){
				buttonFunctions(hit);
			}
		}
		
	}
	
	void buttonFunctions(RaycastHit mhit){
		if(mhit.collider.gameObject == this.gameObject){
			skipDialogue.SetActive(true);
		}
		if(mhit.collider.gameObject == skipYesBtn.gameObject){
			// Yes stores "skip" under the GameOver key, then hides the dialogue and loads the Game
			// Over scene.
			PlayerPrefs.SetString("GameOver","skip");
			skipDialogue.SetActive(false);
			Application.LoadLevel("Game Over");
		}
		
		if(mhit.collider.gameObject == skipNoBtn.gameObject){
			skipDialogue.SetActive(false);
		}
	}
}
