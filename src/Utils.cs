using UnityEngine;
public class Utils
{
	/// <summary>
	/// Maps an x on an 800-wide layout to pixels, e.g. 400 gives half of Screen.width. The *100 and
	/// /100 cancel out.
	/// </summary>
	public static float getX (float valX)
	{
		
		float temp = (valX / 800) * 100;
		return (temp / 100) * Screen.width;
		
		
	}
	public static float getY (float valY)
	{
		
		float temp = (valY / 480) * 100;
		return (temp / 100) * Screen.height;
		
		
		
	}
	
	public bool isBackKeyPressed ()
	{
		return Input.GetKeyDown (KeyCode.Escape);
	}
}
