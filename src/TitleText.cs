/*
 * Sets up and fades title and credits text by type. Start fills in text for the credits types and
 * leaves TT_CLICK and TT_THANKS with their scene text. Update fades TT_CLICK with the menu on
 * level 0 and with game-over plus victory progress on other levels, while every other type fades
 * with victory progress alone.
 */
using UnityEngine;

public class TitleText : MonoBehaviour
{
	public const int TT_CLICK = 0;
	public const int TT_CREDITS = 1;
	public const int TT_CREDITS_LEFT = 2;
	public const int TT_CREDITS_RIGHT = 3;
	public const int TT_CREDITS_BOTTOM = 4;
	public const int TT_CREDITS_BOTTOM_LEFT = 5;
	public const int TT_CREDITS_BOTTOM_RIGHT = 6;
	public const int TT_CREDITS_BOTTOM_CENTER = 7;
	public const int TT_THANKS = 8;
	
	/// <summary>
	/// One of the TT_ constants above; it picks the text in Start and the fade rule in Update.
	/// </summary>
	public int type = 0;

	void Start ()
	{
		if (type == TT_CREDITS)
			guiText.text = "MUSIC\n\n\n\nSFX\n\n\n\n";
		if (type == TT_CREDITS_LEFT)
			guiText.text =
				"\n\"Imagination\"\n" +
				"\"Introspection\"\n" +
				"\"Victory Strings\"\n\n" +
				"\"Asteroids Ship Fire\"\n" +
				"\"Bomb\"\n" +
				"\"Short Heart Beats Clean\"\n" +
				"\"Uncompressed Cannon\"";
		if (type == TT_CREDITS_RIGHT)
			guiText.text =
				"\n" +
				"ALEX MORGAN\n" +
				"TONEWALKER\n" +
				"ALEX MORGAN\n\n" +
				"FXMAKER\n" +
				"BOOMSMITH\n" +
				"PULSEKEEPER\n" +
				"IRONCAST";
		if (type == TT_CREDITS_BOTTOM)
			guiText.text = "PRODUCTION\n\nSPECIAL THANKS\n\n\n\n";
		if (type == TT_CREDITS_BOTTOM_LEFT)
			guiText.text = 
				"\n" +
				"Game Design\n\n\n\n\n\n";
		if (type == TT_CREDITS_BOTTOM_RIGHT)
			guiText.text = 
				"\n" +
				"JAMIE CARTER\n\n\n\n\n\n";
		if (type == TT_CREDITS_BOTTOM_CENTER)
			guiText.text = 
				"\n" +
				"Jamie Carter\n\n" +
				"Cipher Prime Studos\n" +  
				"Philly Dev Night\n" + 
				"Sam Porter\n" +
				"Dana Reyes";
	}
	void Update ()
	{
		if (type == TT_CLICK)
		{
			// Away from level 0 the alpha is (GameOverPercent + VictoryPercent) * 255; on level 0
			// it is (1 - MenuPercent) * 255, so the text fades out as the menu comes in.
			if ((Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).Level != 0) 
				guiText.material.color = new Color32(20,10,4,((byte)(((Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).GameOverPercent +
				 (Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).VictoryPercent) * 255)));
			else
				guiText.material.color = new Color32(20,10,4,((byte)((1f - (Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).MenuPercent) * 255)));
			guiText.enabled = guiText.material.color.a != 0f;
		}
		else 
		{
		// Credits and thanks text appear only as VictoryPercent rises, e.g. 0.4 gives alpha 102.
		guiText.material.color = new Color32(20,10,4,((byte)((Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).VictoryPercent * 255)));
		guiText.enabled = guiText.material.color.a != 0f;
		}
	}
}
