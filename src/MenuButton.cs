/*
 * Drives one GUI texture button in the menus: it slides in and fades with the main script's
 * MenuPercent (GameOverPercent for the -3 button), tweens a highlight while hovered, and acts on
 * release according to levelNumber. Non-negative values pick a level and show the locked texture
 * while that level is locked; -1 calls EndMenu, -2 opens a web page, -3 calls StartMenu and -4
 * toggles both volumes. Entering and exiting set the main script's ButtonBlock, and every handler
 * returns early while the texture is disabled.
 */
using UnityEngine;

public class MenuButton : MonoBehaviour
{
	/// <summary>
	/// Non-negative for a level; -1 to -4 select the actions in OnMouseUp.
	/// </summary>
	public int levelNumber;
	/// <summary>
	/// Shown for locked levels and as the muted look of the -4 button.
	/// </summary>
	public Texture locked;
	
	private Texture myTexture;
	
	private float xSav = 0.02f;
	
	private Tween.fTween selectTween;
	/// <summary>
	/// Highlight amount from 0 to 1, written by the tween and used for the tint in Update.
	/// </summary>
	private float selected;
	/// <summary>
	/// Set only after OnMouseEnter passes its guards; OnMouseUp acts only while it is true.
	/// </summary>
	private bool mouseOver;
	
	void Start ()
	{
		xSav = guiTexture.transform.position.x;
		
		myTexture = guiTexture.texture;
	}
	/// <summary>
	/// Catches a pointer that was already over the button while a guard failed, e.g. as the menu
	/// slid in, and enters once MenuPercent reaches 1.
	/// </summary>
	void OnMouseOver ()
	{	
		if (!guiTexture.enabled)
			return;
		
		if ((Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).MenuPercent != 1)
			return;
		
		if (levelNumber >= 0 && (Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).LevelLocked(levelNumber))
			return;
		
		if (!mouseOver)
			OnMouseEnter ();
	}
	void OnMouseEnter ()
	{
		if (!guiTexture.enabled)
			return;
		
		if (levelNumber != -3 && (Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).MenuPercent != 1)
			return;
	
		if (levelNumber == -3 && (Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).GameOverPercent == 0)
			return;
		
		if (levelNumber >= 0 && (Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).LevelLocked(levelNumber))
			return;
		
		(Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).ButtonBlock = true;
		
		// Stopping the running tween first keeps two tweens from writing selected at once.
		if (selectTween != null)
			Tween.Instance.StopFTween (selectTween);
		
		// Duration scales with the distance left so the speed stays the same: from selected 0.6 it
		// runs 0.1 seconds. The end callback clears the handle.
		selectTween = Tween.Instance.StartFTween (selected, 1, 
			delegate (float x) { selected = x; }, 
			0.25f * (1 - selected), Tween.TWEEN_SIGMOID, 
			delegate (byte x) { selectTween = null; }, 
			0);
		
		mouseOver = true;
	}
	void OnMouseExit ()
	{	
		if (!guiTexture.enabled)
			return;
		
		if (levelNumber != -3 && (Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).MenuPercent != 1)
			return;
		
		if (levelNumber == -3 && (Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).GameOverPercent == 0)
			return;
		
		if (levelNumber >= 0 && (Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).LevelLocked(levelNumber))
			return;
		
		(Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).ButtonBlock = false;
		
		if (selectTween != null)
			Tween.Instance.StopFTween (selectTween);
		
		selectTween = Tween.Instance.StartFTween (selected, 0, 
			delegate (float x) { selected = x; }, 
			0.25f * (selected), Tween.TWEEN_SIGMOID, 
			delegate (byte x) { selectTween = null; }, 
			0);
		
		mouseOver = false;
	}
	void OnMouseUp ()
	{
		if (!guiTexture.enabled)
			return;
		
		// A release counts only if the pointer entered with its guards met.
		if (mouseOver)
		{
			if (levelNumber >= 0 && (Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).LevelLocked(levelNumber))
				return;
			
			if (levelNumber >= 0)
			{
				// Level is reassigned only if it differs or no level is in progress; EndMenu runs
				// either way.
				if ((Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).Level != levelNumber
				|| !(Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).LevelInProgress)
					(Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).Level = levelNumber;
				(Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).EndMenu ();
			}
			
			if (levelNumber == -1)
				(Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).EndMenu ();
		
			if (levelNumber == -2)
			{
				Application.OpenURL("http://forum.example/index.php?topic=19.0");
			}
			
			if (levelNumber == -3)
			{
				(Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).StartMenu ();
			}
			
			if (levelNumber == -4)
			{
				// Any SFX volume other than exactly 1, such as one set by a slider, turns both
				// volumes back to 1.
				if ((Camera.mainCamera.GetComponent(typeof(Audio)) as Audio).SFXVolume == 1)
				{
					(Camera.mainCamera.GetComponent(typeof(Audio)) as Audio).SFXVolume = 
					(Camera.mainCamera.GetComponent(typeof(Audio)) as Audio).MusicVolume = 0;
					guiTexture.texture = locked;
				}
				else
				{
					(Camera.mainCamera.GetComponent(typeof(Audio)) as Audio).SFXVolume =
					(Camera.mainCamera.GetComponent(typeof(Audio)) as Audio).MusicVolume = 1;
					guiTexture.texture = myTexture;
				}
			}
		}
		
		
	}
	void Update ()
	{
		if (levelNumber >= 0 && (Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).LevelLocked(levelNumber))
		{
			if (guiTexture.texture != locked)
				guiTexture.texture = locked;
		}
		else if (levelNumber >= 0 && guiTexture.texture != myTexture)
		{
			guiTexture.texture = myTexture;
		}
		
		if (levelNumber == -1 && !(Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).LevelInProgress)
		{
			// While no level is in progress, alpha is forced to 0, the button disabled and the slide
			// skipped.
			guiTexture.color = new Color(0.5f - selected * 0.25f, 0.5f - selected * 0.25f, 0.5f + selected * 0.5f, 0);
			guiTexture.enabled = false;
			return;
		}
		else
		if (levelNumber == -2 && !(Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).AllLevelsBeaten)
		{
			guiTexture.color = new Color(0.5f - selected * 0.25f, 0.5f - selected * 0.25f, 0.5f + selected * 0.5f, 0);
			guiTexture.enabled = false;
			return;
		}
		
		if ((Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).MenuPercent != 1 && levelNumber != -3)
		{
				mouseOver = false;
				selected = 0f;
		}
		// The -3 button follows GameOverPercent instead and also releases ButtonBlock.
		if ((Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).GameOverPercent != 1 && levelNumber == -3)
		{
			mouseOver = false;
			(Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).ButtonBlock = false;
			selected = 0f;
		}
		
		Vector3 pos = guiTexture.transform.position;
		// x = xSav + travel * (1 - percent), so a button is in place at percent 1. Lower buttons
		// have a larger travel and start farther right: at y 0.6 travel is 1.4, and percent 0.5
		// puts x at xSav + 0.7.
		float travel = 1 + (1 - pos.y);
		pos.x = travel + xSav - travel * (Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).MenuPercent;
		if (levelNumber == -3)
			pos.x = travel + xSav - travel * (Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).GameOverPercent;
		guiTexture.transform.position = pos;
		// Tint runs from gray at selected 0 to (0.25, 0.25, 1) at selected 1; alpha is half the
		// progress.
		if (levelNumber == -3)
			guiTexture.color = new Color(0.5f - selected * 0.25f, 0.5f - selected * 0.25f, 0.5f + selected * 0.5f, 0.5f * (Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).GameOverPercent);
		else
			guiTexture.color = new Color(0.5f - selected * 0.25f, 0.5f - selected * 0.25f, 0.5f + selected * 0.5f, 0.5f * (Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).MenuPercent);
		// Disabling at zero alpha also makes every mouse handler return early.
		guiTexture.enabled = guiTexture.color.a != 0f;
	}
}
