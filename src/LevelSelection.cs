/*
 * Each frame it casts a ray from the mouse through the main camera; on release over an unlocked
 * button it saves that level number as "Level" and loads its scene.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour
{
	// Button i opens level i+1.
	public GameObject[] levelButtons;
	
	RaycastHit hit;
	Ray myRay;
	
	void Update ()
	{
		myRay = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		if(Physics.Raycast(myRay, out hit))
		{
			// Only a release counts, so a held button opens nothing.
			if(Input.GetMouseButtonUp(0))
			{
				buttonFunctions (hit);
			}
		}
	}
	void buttonFunctions(RaycastHit mhit)
	{
		for(int i=0 ;i<levelButtons.Length;i++)
		{
			// A locked level (above UnlockedLevel) does nothing.
			if(mhit.collider.gameObject == levelButtons[i] && i+1 <= PlayerPrefs.GetInt("UnlockedLevel"))
			{
				PlayerPrefs.SetInt("Level",i+1);
				Application.LoadLevel("Level"+(i+1));
			}
		}
	}
}
