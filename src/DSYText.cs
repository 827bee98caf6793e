/*
 * Updates a GUIText from MainScript each frame, changing its text once all levels are beaten and
 * fading it with CombinedPercent outside level 0.
 */
using UnityEngine;

public class DSYText : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if((Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).AllLevelsBeaten) {
			guiText.text = "CONTRATULATIONS!";
		}
		
		if((Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).Level == 0) {
			guiText.material.color = new Color32(20, 10, 4, 255);
		}
		else {
			// For example, CombinedPercent 0.5 gives an alpha byte of 127.
			guiText.material.color = new Color32(20, 10, 4, (byte)((Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).CombinedPercent * 255));
		}
		guiText.enabled = guiText.material.color.a != 0f;
	}
}
