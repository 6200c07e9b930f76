using UnityEngine;

public class Multires : MonoBehaviour {
	float x;
	float y;
	
	SpriteRenderer render ;
	
	void  Start () {
		x=800;
		y=480;
		float w=Screen.width;
		float h=Screen.height;
		Screen.orientation = ScreenOrientation.Landscape;
		render  = (SpriteRenderer)GetComponent< SpriteRenderer >().GetComponent<Renderer>();
		Vector3 spriteSize =  Camera.main.WorldToScreenPoint(render.transform.localScale);
		float testv;
		float testv2;
		float pos;
		float test;
		
		testv=transform.localScale.x;
		testv2=transform.localScale.y;
		// With an 800x480 layout the factor is (480/800)*aspect, which is 1 at 800x480; at
		// 1280x720 it is 0.6*1.778 ≈ 1.067.
		test=(testv*480/800)*w/h;
		float tes2=(testv2*800/480)*w/h;
		
		transform.localScale=new Vector3(test,transform.localScale.y,transform.localScale.z);
		
		// The x position uses the same factor, so the sprite keeps its place relative to the
		// stretched width.
		pos=((transform.localPosition.x*480)/800)*w/h;
		
		
	   
		transform.localPosition=new Vector3(pos ,transform.localPosition.y,transform.localPosition.z);
		
		
		
	}
}
