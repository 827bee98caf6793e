/*
 * Shows the main script's countdown as GUI text, hidden once it reaches zero or the menu is fully
 * shown, and fades it out as the menu slides in.
 */
using UnityEngine;

public class Counter : MonoBehaviour
{
	void Start ()
	{
	
	}
	
	void Update ()
	{
		if ((Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).Countdown <= 0
		 || (Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).MenuPercent == 1)
			guiText.enabled = false;
		else
			guiText.enabled = true;
		
		guiText.text = "" + (Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).Countdown;
		// Alpha is (1 - MenuPercent) * 255 cut to a byte, e.g. MenuPercent 0.5 gives 127.
		guiText.material.color = new Color32(20,10,4,((byte)((1f - (Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).MenuPercent) * 255)));
	}
}
