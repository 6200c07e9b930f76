/*
 * Adapts this object's x scale and x position, laid out for 800×480, to the screen's aspect ratio.
 * For example, 1280×720 gives a factor of (480/800)×(1280/720) ≈ 1.067, so a scale of 1 becomes
 * about 1.067.
 */
using UnityEngine;

public class Multires : MonoBehaviour {
	float layoutWidth;
	float layoutHeight;
	
	void  Start () {
		layoutWidth=800;
		layoutHeight=480;
		float w=Screen.width;
		float h=Screen.height;
		Screen.orientation = ScreenOrientation.Landscape;
		float scaleX;
		float pos;
		float scaledX;
		
		scaleX=transform.localScale.x;
		scaledX=(scaleX*layoutHeight/layoutWidth)*w/h;
		
		transform.localScale=new Vector3(scaledX,transform.localScale.y,transform.localScale.z);
		
		pos=((transform.localPosition.x*layoutHeight)/layoutWidth)*w/h;
		
		
	   
		transform.localPosition=new Vector3(pos ,transform.localPosition.y,transform.localPosition.z);
		
		
		
	}
}
