/*
 * Shows a mark for one level in the menu: with inProgress false it appears once that level is
 * beaten, with inProgress true while that level is the current one in progress. It slides in with
 * MenuPercent like the buttons and otherwise keeps alpha 0.
 */
using UnityEngine;

public class MenuCheck : MonoBehaviour
{
	public int levelNumber;
	public bool inProgress;
	
	private float xSav = 0.02f;
	
	void Start ()
	{
		xSav = guiTexture.transform.position.x;
	}
	void Update ()
	{
		Vector3 pos = guiTexture.transform.position;
		float travel = 1 + (1 - pos.y);
		pos.x = travel + xSav - travel * (Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).MenuPercent;
		guiTexture.transform.position = pos;
		
		guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 0);
		
		if ((!inProgress && (Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).LevelBeaten(levelNumber))
		||  (inProgress && (Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).LevelInProgress
		&& (Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).Level == levelNumber))
			guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 0.5f * (Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).MenuPercent);
		
		guiTexture.enabled = guiTexture.color.a != 0f;
	}
}
