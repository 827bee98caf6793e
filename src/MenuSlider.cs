/*
 * Volume slider: a press on the track starts a drag, the handle copy follows the mouse's viewport
 * x within [xSav, MaxPercent], and that position mapped to 0..1 is written to the audio volumes
 * every frame. Track and handle slide in and fade with MenuPercent.
 */
using UnityEngine;

public class MenuSlider : MonoBehaviour
{
	public GUITexture Slider;
	public float MaxPercent;
	public int type;
	
	private GUITexture _Slider;
	private bool sliding;
	private float xSav = 0.2f;
	/// <summary>
	/// Starts at 1, so when MaxPercent is at most 1 the clamp puts the handle at the right end and
	/// the first volume written is 1.
	/// </summary>
	private float xSlide = 1f;
	
	void Start ()
	{
		xSav = guiTexture.transform.position.x;
		_Slider = Instantiate(Slider) as GUITexture;
		_Slider.transform.position = new Vector3 (MaxPercent, _Slider.transform.position.y, _Slider.transform.position.z);
	}
	void OnMouseDown ()
	{
		sliding = true;
	}
	void Update ()
	{
		// Release is polled here rather than on the track, so letting go anywhere ends the drag.
		if (Input.GetMouseButtonUp (0))
			sliding = false;
		
		if (sliding)
			xSlide = Camera.mainCamera.ScreenToViewportPoint(Input.mousePosition).x;
		
		if (xSlide < xSav)
			xSlide = xSav;
		if (xSlide > MaxPercent)
			xSlide = MaxPercent;
		
		// Type 0 sets SFX and music together; any other type sets SFX only.
		if (type == 0)
			(Camera.mainCamera.GetComponent(typeof(Audio)) as Audio).SFXVolume =
			(Camera.mainCamera.GetComponent(typeof(Audio)) as Audio).MusicVolume = GetPercent ();
		else
			(Camera.mainCamera.GetComponent(typeof(Audio)) as Audio).SFXVolume = GetPercent ();
		
		Vector3 pos = guiTexture.transform.position;
		float travel = 1 + (1 - pos.y);
		pos.x = travel + xSav - travel * (Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).MenuPercent;
		guiTexture.transform.position = pos;
		pos = _Slider.transform.position;
		pos.x = travel + xSlide - travel * (Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).MenuPercent;
		_Slider.transform.position = pos;
		
		guiTexture.color = _Slider.color = 
			new Color(0.5f, 0.5f, 0.5f, (Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).MenuPercent);
		
		guiTexture.enabled = 
			(Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).MenuPercent != 0;
	}
	public float GetPercent ()
	{
		// Linear map of the handle position: xSav 0.2, MaxPercent 0.6 and xSlide 0.5 give 0.75.
		return (xSlide - xSav) / (MaxPercent - xSav);
	}
}
