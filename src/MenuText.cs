/*
 * Slides a menu label in with MenuPercent like the buttons, fades its text alpha with the same
 * progress and disables it while the byte alpha is 0.
 */
using UnityEngine;

public class MenuText : MonoBehaviour
{
	private float xSav = 0.02f;
	
	void Start ()
	{
		xSav = guiText.transform.position.x;
	}
	void Update ()
	{
		Vector3 pos = guiText.transform.position;
		float travel = 1 + (1 - pos.y);
		pos.x = travel + xSav - travel * (Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).MenuPercent;
		guiText.transform.position = pos;
	
		guiText.material.color = new Color32(20,10,4,((byte)((Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).MenuPercent * 255)));
		guiText.enabled = guiText.material.color.a != 0f;
	}
}
