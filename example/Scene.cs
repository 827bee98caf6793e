/*
 * Rebuilds the game's whole scene from nothing. It creates the camera object with the controller,
 * the audio script and two music sources. Then come the title and menu texts, ten level rows, the
 * menu buttons, a sound toggle or two volume sliders, the hero, a walled arena with one sliding
 * wall, and the backgrounds. Each GameObject adds itself to Engine.Scene when constructed, so the
 * creation order here is the order the frame step and the printed snapshot follow. GUI positions
 * are viewport fractions, and wall points are world units.
 */
using UnityEngine;

/// <summary>
/// The scene, built in code as the engine would load it: the objects that the scripts expect, with
/// blank placeholder art (textures and clips that have only a name) and placeholder words.
/// </summary>
public static class Scene
{
	public static void Build (bool sliders)
	{
		// Clearing first drops the objects, mouse state, sounds and addresses left by an earlier
		// Build.
		Engine.Clear ();

		var camera = new GameObject ("Camera");
		// Camera.mainCamera finds this object by its tag, and the controller and the tests reach
		// MainScript and Audio through it.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera> ();
		camera.AddComponent<MainScript> ();
		var audio = camera.AddComponent<Audio> ();
		audio.BGM = Clip ("BGM");
		audio.Menu = Clip ("Menu");
		audio.Heart = Clip ("Heart");
		audio.Shoot = Clip ("Shoot");
		audio.BigShoot = Clip ("BigShoot");
		audio.Shatter = Clip ("Shatter");
		audio.Victory = Clip ("Victory");
		// The tests take the first source as the level music and the second as the menu music, so
		// their order matters.
		camera.AddComponent<AudioSource> ();
		camera.AddComponent<AudioSource> ();

		Text ("DSYText", 0.5f, 0.7f, "A SMALL ARCADE GAME").gameObject.AddComponent<DSYText> ();
		Text ("Counter", 0.9f, 0.95f, "").gameObject.AddComponent<Counter> ();
		Text ("MenuText", 0.25f, 0.97f, "LEVELS").gameObject.AddComponent<MenuText> ();
		for (int type = TitleText.TT_CLICK; type <= TitleText.TT_THANKS; ++type) {
			// Only the click prompt and the closing thanks get words here. The prompt sits low, at
			// 0.2, and the others are centred.
			string words = type == TitleText.TT_CLICK ? "CLICK TO GO ON" : type == TitleText.TT_THANKS ? "THANKS FOR PLAYING" : "";
			Text ("TitleText" + type, 0.5f, type == TitleText.TT_CLICK ? 0.2f : 0.5f, words).gameObject.AddComponent<TitleText> ().type = type;
		}

		var locked = new Texture { name = "Locked" };
		for (int n = 1; n <= 10; ++n) {
			// Rows are 0.08 apart, so level 1 is at 0.87 and level 10 at 0.15. The tests click at
			// x 0.25 on these heights to pick a level.
			float y = 0.95f - 0.08f * n;
			Button ("Level" + n, 0.25f, y, n, locked);
			Picture ("Beaten" + n, 0.05f, y, 0.04f, 0.04f, 0).gameObject.AddComponent<MenuCheck> ().levelNumber = n;
			var check = Picture ("InProgress" + n, 0.1f, y, 0.04f, 0.04f, 0).gameObject.AddComponent<MenuCheck> ();
			check.levelNumber = n;
			check.inProgress = true;
		}
		// Resume shares level 1's row height, but at x 0.6, beside the level column.
		Button ("Resume", 0.6f, 0.87f, -1, null);
		Button ("Link", 0.6f, 0.79f, -2, null);
		Button ("Back", 0.5f, 0.1f, -3, null);
		if (!sliders)
			Button ("Sound", 0.6f, 0.71f, -4, new Texture { name = "SoundOff" });
		else
			for (int type = 0; type <= 1; ++type) {
				// A z of 1 makes the bar win the hit test over anything at z 0 that overlaps it,
				// because Engine picks the highest z under the mouse.
				var slider = Picture ("Slider" + type, 0.6f, 0.63f - 0.08f * type, 0.3f, 0.04f, 1).gameObject.AddComponent<MenuSlider> ();
				slider.type = type;
				slider.MaxPercent = 0.9f;
				// The handle is a prefab: MenuSlider puts a copy of it into the scene.
				slider.Slider = Picture ("Handle" + type, 0.6f, 0.63f - 0.08f * type, 0.02f, 0.06f, 0);
				// Taken out of the scene, the handle gets no frames or clicks and serves only as
				// the object that Instantiate copies.
				Engine.Scene.Remove (slider.Slider.gameObject);
			}

		new GameObject ("Hero").AddComponent<Hero> ();
		AddWall ("WallTop", new Vector2 (-4, 3), new Vector2 (4, 3));
		AddWall ("WallRight", new Vector2 (4, 3), new Vector2 (4, -3));
		AddWall ("WallBottom", new Vector2 (4, -3), new Vector2 (-4, -3));
		AddWall ("WallLeft", new Vector2 (-4, -3), new Vector2 (-4, 3));
		// The sliding wall runs from x -2 to 2 across the middle of the 8 by 6 box.
		var sliding = AddWall ("WallSliding", new Vector2 (-2, 0), new Vector2 (2, 0));
		sliding.Slides = true;
		sliding.SlideSpeed = 1;
		sliding.SlideSequence = new byte[] { Wall.ST_CLOSED, Wall.ST_OPEN_BEGIN, Wall.ST_CLOSED, Wall.ST_OPEN_END };
		new GameObject ("BG").AddComponent<BG> ();
		new GameObject ("BGRed").AddComponent<BGRed> ();
		new GameObject ("MenuBG").AddComponent<MenuBG> ();
	}

	static AudioClip Clip (string name)
	{
		return new AudioClip { name = name };
	}

	static GUIText Text (string name, float x, float y, string words)
	{
		var o = new GameObject (name);
		o.transform.position = new Vector3 (x, y, 0);
		var text = o.AddComponent<GUIText> ();
		text.text = words;
		return text;
	}

	static GUITexture Picture (string name, float x, float y, float w, float h, float z)
	{
		var o = new GameObject (name);
		o.transform.position = new Vector3 (x, y, z);
		// The scale is the box the hit test uses: a point counts as inside when it lies within
		// half the width and half the height of the position.
		o.transform.localScale = new Vector3 (w, h, 1);
		var picture = o.AddComponent<GUITexture> ();
		// The texture takes the object's name, which is why snapshots read "texture Level2
		// Level2".
		picture.texture = new Texture { name = name };
		return picture;
	}

	static void Button (string name, float x, float y, int levelNumber, Texture locked)
	{
		var button = Picture (name, x, y, 0.2f, 0.06f, 0).gameObject.AddComponent<MenuButton> ();
		button.levelNumber = levelNumber;
		button.locked = locked;
	}

	static Wall AddWall (string name, Vector2 begin, Vector2 end)
	{
		var o = new GameObject (name);
		o.AddComponent<MeshFilter> ();
		var wall = o.AddComponent<Wall> ();
		wall.SetPosition (begin, end);
		wall.Type = Wall.WT_STANDARD;
		wall.Thickness = 0.2f;
		return wall;
	}
}
