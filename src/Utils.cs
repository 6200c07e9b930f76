using UnityEngine;
public class Utils
{
	/// <summary>
	/// Maps an x on an 800-wide layout to pixels, e.g. 400 gives half of Screen.width.
	/// </summary>
	public static float getX (float valX)
	{
		
		return (valX / 800) * Screen.width;
		
		
	}
	public static float getY (float valY)
	{
		
		return (valY / 480) * Screen.height;
		
		
		
	}
	
	public bool isBackKeyPressed ()
	{
		return Input.GetKeyDown (KeyCode.Escape);
	}
}
