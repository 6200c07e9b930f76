/*
 * Sets the assigned light's shadows from the stored "Quality" value: 0 gives none, 1 hard, 2 soft;
 * any other value leaves them unchanged.
 */
using UnityEngine;

public class Quality : MonoBehaviour {
	public GameObject light;

	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetInt ("Quality") == 0) {
			light.GetComponent<Light>().shadows = LightShadows.None;
		}
		if (PlayerPrefs.GetInt ("Quality") == 1) {
			light.GetComponent<Light>().shadows = LightShadows.Hard;
		}
		if (PlayerPrefs.GetInt ("Quality") == 2) {
			light.GetComponent<Light>().shadows = LightShadows.Soft;
		}
	}

}
