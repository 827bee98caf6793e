/*
 * Builds the scene, with volume sliders in place of the sound button when the first argument is
 * "sliders", then plays it from typed lines until standard input ends. Each command steps the
 * engine by whole 1/60 s frames. After each command that was read, a snapshot is printed:
 * MainScript's state, the enabled texts and textures, the walls, the music sources, and the sounds
 * and addresses asked for since the last snapshot. A line that cannot be read prints "cannot
 * read:" and no snapshot.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
	public static void Main (string[] args)
	{
		Scene.Build (args.Length > 0 && args[0] == "sliders");
		var player = new Player (Console.Out);
		string line;
		while ((line = Console.ReadLine ()) != null)
			player.Command (line);
	}
}

/// <summary>
/// Plays the scene from typed commands, 1/60 s a frame, and prints what a player sees and hears.
/// </summary>
public class Player
{
	const float FrameTime = 1f / 60;

	readonly TextWriter output;
	Vector2 mouse;
	bool held;

	public Player (TextWriter output)
	{
		this.output = output;
		// One frame runs first, so Start reaches every new component before the first snapshot is
		// printed.
		Step ();
		Print ();
	}

	public void Command (string line)
	{
		try {
			// RemoveEmptyEntries keeps doubled spaces from making empty words. An unknown verb or
			// a wrong word count gives false. A bad number gives a FormatException. Either way the
			// line falls through to "cannot read". Frames already stepped are not undone.
			if (Run (line.Split (' ', StringSplitOptions.RemoveEmptyEntries))) {
				Print ();
				return;
			}
		} catch (Exception e) when (e is FormatException || e is ArgumentException) {
		}
		output.WriteLine ("cannot read: " + line);
	}

	bool Run (string[] words)
	{
		string verb = words.Length > 0 ? words[0] : "";
		if (verb == "move" && words.Length == 3) {
			// Coordinates are viewport fractions from 0 to 1, which Engine.Step scales to pixels.
			// Each move, down or up steps exactly one frame.
			mouse = new Vector2 (Number (words[1]), Number (words[2]));
			Step ();
		} else if (verb == "down" && words.Length == 1) {
			held = true;
			Step ();
		} else if (verb == "up" && words.Length == 1) {
			held = false;
			Step ();
		} else if (verb == "click" && words.Length == 3) {
			// A click is three frames: the press frame sends OnMouseDown to what lies under the
			// mouse, and the release frame sends OnMouseUp. The inner results are ignored, so the
			// snapshot is printed once.
			Run (new[] { "move", words[1], words[2] });
			Run (new[] { "down" });
			Run (new[] { "up" });
		} else if (verb == "wait" && words.Length == 2) {
			// Seconds are rounded to frames, so "wait 1" gives 60 frames and "wait 0.25" gives 15.
			// A time under half a frame, or a negative one, steps nothing but still prints.
			for (int frame = (int)Math.Round (Number (words[1]) / FrameTime); frame > 0; --frame)
				Step ();
		} else if (verb == "send" && (words.Length == 3 || words.Length == 4)) {
			var target = Engine.Scene.Find (o => o.name == words[1]);
			if (target == null)
				return false;
			bool flag;
			// The fourth word is tried as a bool first, case-insensitively, and only then as a
			// number. Without it, null is sent. No frame is stepped.
			target.SendMessage (words[2], words.Length == 3 ? null : bool.TryParse (words[3], out flag) ? flag : (object)Number (words[3]));
		} else
			return false;
		return true;
	}

	static float Number (string word)
	{
		// The invariant culture makes "0.5" read the same under any locale.
		return float.Parse (word, CultureInfo.InvariantCulture);
	}

	void Step ()
	{
		Engine.Step (FrameTime, mouse, held);
	}

	void Print ()
	{
		var main = Camera.mainCamera.GetComponent (typeof(MainScript)) as MainScript;
		Line ("state level {0} menu {1:0.00} gameover {2:0.00} victory {3:0.00} countdown {4} inprogress {5}",
			main.Level, main.MenuPercent, main.GameOverPercent, main.VictoryPercent, main.Countdown, main.LevelInProgress ? "yes" : "no");
		// Output follows scene order, then component order. Disabled texts and textures are
		// skipped, but walls and audio sources print either way.
		foreach (var o in Engine.Scene)
			foreach (var c in o.GetComponents (typeof(Component))) {
				var text = c as GUIText;
				var picture = c as GUITexture;
				var wall = c as Wall;
				var source = c as AudioSource;
				if (text != null && text.enabled)
					Line ("text {0} \"{1}\" x {2:0.00} alpha {3:0.00}", o.name, text.text.Replace ("\n", "\\n"), o.transform.position.x, text.material.color.a);
				if (picture != null && picture.enabled)
					Line ("texture {0} {1} x {2:0.00} alpha {3:0.00}", o.name, picture.texture.name, o.transform.position.x, picture.color.a);
				if (wall != null)
					Line ("wall {0} begin ({1:0.00}, {2:0.00}) end ({3:0.00}, {4:0.00})", o.name, wall.Begin.x, wall.Begin.y, wall.End.x, wall.End.y);
				if (source != null)
					Line ("music {0} {1} volume {2:0.00}", source.clip.name, source.isPlaying ? "playing" : "stopped", source.volume);
			}
		foreach (var sound in AudioSource.Played)
			Line ("sound {0} volume {1:0.00}", sound.Key.name, sound.Value);
		foreach (var url in Application.Opened)
			Line ("open {0}", url);
		// Sounds and addresses pile up across frames, so emptying them here makes each snapshot
		// show only what happened since the previous one.
		AudioSource.Played.Clear ();
		Application.Opened.Clear ();
	}

	void Line (string format, params object[] values)
	{
		output.WriteLine (string.Format (CultureInfo.InvariantCulture, format, values));
	}
}
