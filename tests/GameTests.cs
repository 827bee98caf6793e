/*
 * Plays the built scene through Game's commands and checks MainScript's state and the printed
 * snapshots. Menu builds a fresh scene and clicks past the title. Beat then wins levels 1 to n by
 * starting each one and waiting 31 s, more than the 30 s countdown. Every test starts from a new
 * Game, whose Build clears whatever an earlier test left.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The game's screens and MainScript's rules, played through the start's scene and frame step.
public class GameTests
{
	static Game Menu (bool sliders = false)
	{
		// The title screen has no button under 0.5 0.5, so the release reaches MainScript.Update's
		// mouse-up check and opens the menu. One second is twice the fade time.
		return new Game (sliders).Play ("click 0.5 0.5", "wait 1");
	}

	static Game Beat (int levels)
	{
		var game = Menu ();
		for (int n = 1; n <= levels; ++n)
			game.StartLevel (n).Play ("wait 31");
		return game;
	}

	[Fact]
	public void TitleThenAClickOpensTheMenu ()
	{
		var game = new Game ();
		Assert.Contains ("text DSYText \"A SMALL ARCADE GAME\" x 0.50 alpha 1.00", game.Printed);
		Assert.Contains ("text TitleText0 \"CLICK TO GO ON\" x 0.50 alpha 1.00", game.Printed);

		// A quarter second is half the 0.5 s fade, so the percent lies somewhere mid-way on the
		// sigmoid curve.
		game.Play ("click 0.5 0.5", "wait 0.25");
		Assert.InRange (game.Main.MenuPercent, 0.1f, 0.9f);
		// The click prompt fades out as the menu fades in, its alpha being one minus the menu
		// percent.
		Assert.Equal (1f - game.Main.MenuPercent, game.Get<GUIText> ("TitleText0").material.color.a, 0.01);

		game.Play ("wait 1");
		Assert.Equal (1f, game.Main.MenuPercent);
		Assert.DoesNotContain ("text TitleText0", game.Printed);
		Assert.Contains ("text DSYText \"A SMALL ARCADE GAME\" x 0.50 alpha 1.00", game.Printed);
	}

	[Fact]
	public void MenuPartsFollowMenuPercent ()
	{
		var game = Menu ().StartLevel (1).Play ("click 0.5 0.5", "wait 0.2");
		// Buttons slide 1.13 across. At percent p, Level1 sits at 0.25 + 1.13 × (1 − p), so p =
		// 0.5 puts it at 0.815, and p = 1 brings it home to 0.25.
		float p = game.Main.MenuPercent, travel = 1 + (1 - 0.87f);
		Assert.InRange (p, 0.01f, 0.99f);
		var button = game.Get<GUITexture> ("Level1");
		Assert.Equal (travel + 0.25f - travel * p, button.transform.position.x, 0.001);
		Assert.Equal (0.5f * p, button.color.a, 0.001);
		Assert.Equal (0.5f * p, game.Get<GUITexture> ("InProgress1").color.a, 0.001);
		Assert.Equal (p, game.Get<GUIText> ("MenuText").material.color.a, 0.01);
		Assert.Equal (1 - p, game.Get<GUIText> ("Counter").material.color.a, 0.01);

		game.Play ("wait 1");
		Assert.DoesNotContain ("text Counter", game.Printed);
		// Resume sits at 0.6 0.87, and clicking it there sends the menu out.
		game.Play ("click 0.6 0.87", "wait 1");
		Assert.Equal (0f, game.Main.MenuPercent);
		Assert.DoesNotContain ("texture Level", game.Printed);
		Assert.DoesNotContain ("text MenuText", game.Printed);
	}

	[Fact]
	public void ChoosingALevel ()
	{
		var game = Menu ().Play ("move 0.25 0.87", "wait 0.5");
		var level1 = game.Get<GUITexture> ("Level1");
		// The blue channel is 1 while the mouse is over the button and drops back to 0.5 after the
		// mouse leaves.
		Assert.Equal (1f, level1.color.b, 0.001);

		// A locked level shows its locked texture and ignores the mouse.
		game.Play ("move 0.25 0.79", "wait 0.5", "click 0.25 0.79", "wait 1");
		Assert.Equal (0.5f, level1.color.b, 0.001);
		Assert.Equal ("Locked", game.Get<GUITexture> ("Level2").texture.name);
		Assert.Equal (0.5f, game.Get<GUITexture> ("Level2").color.b, 0.001);
		Assert.Equal (0, game.Main.Level);
		Assert.Equal (1f, game.Main.MenuPercent);

		game.StartLevel (1).Play ("wait 2");
		Assert.Equal (1, game.Main.Level);
		Assert.True (game.Main.LevelInProgress);
		Assert.Equal (0f, game.Main.MenuPercent);

		// The level in progress resumes without restarting.
		int left = game.Main.Countdown;
		// The menu is reopened and level 1's row is clicked again. The countdown is still paused
		// while the menu is up, so it stays where it was.
		game.Play ("click 0.5 0.5", "wait 1", "click 0.25 0.87");
		Assert.Equal (left, game.Main.Countdown);
		Assert.True (game.Main.LevelInProgress);
		game.Play ("wait 1");
		Assert.Equal (0f, game.Main.MenuPercent);
	}

	[Fact]
	public void PlayingPausingAndResuming ()
	{
		var game = Menu ().StartLevel (1).Play ("wait 2");
		// The countdown only runs once the menu percent is exactly zero, so the fade-out time is
		// not counted against it.
		Assert.Equal (28, game.Main.Countdown);
		Assert.Contains ("text Counter \"28\" x 0.90 alpha 1.00", game.Printed);

		game.Play ("click 0.5 0.5", "wait 5");
		Assert.Equal (1f, game.Main.MenuPercent);
		// Five seconds under the menu leave the countdown untouched.
		Assert.Equal (28, game.Main.Countdown);
		Assert.Contains ("texture Resume Resume x 0.60 alpha 0.50", game.Printed);
		Assert.Contains ("texture InProgress1 InProgress1 x 0.10 alpha 0.50", game.Printed);

		game.Play ("click 0.6 0.87", "wait 2");
		Assert.Equal (0f, game.Main.MenuPercent);
		Assert.Equal (26, game.Main.Countdown);
		Assert.True (game.Main.LevelInProgress);
	}

	[Fact]
	public void WinningALevel ()
	{
		var game = Menu ().StartLevel (1);
		Assert.True (game.Main.LevelLocked (2));

		// Thirty-one seconds outlast the 30 s countdown, so WinLevel runs and, with levels left,
		// brings the menu back.
		game.Play ("wait 31");
		Assert.True (game.Main.LevelBeaten (1));
		Assert.False (game.Main.LevelInProgress);
		Assert.False (game.Main.LevelLocked (2));
		Assert.True (game.Main.LevelLocked (3));
		Assert.Equal (1f, game.Main.MenuPercent);
		Assert.Equal ("Heart", game.LevelMusic.clip.name);
		Assert.Contains ("texture Beaten1 Beaten1 x 0.05 alpha 0.50", game.Printed);
		Assert.Contains ("texture Level2 Level2 x 0.25 alpha 0.50", game.Printed);
	}

	[Fact]
	public void WinningTheGame ()
	{
		// Levels 1 to 9 are beaten, so the victory screen has not come yet.
		var game = Beat (9);
		Assert.False (game.Main.AllLevelsBeaten);

		game.StartLevel (10).Play ("wait 31");
		Assert.True (game.Main.AllLevelsBeaten);
		Assert.Equal (1f, game.Main.VictoryPercent);
		Assert.Equal (0f, game.Main.MenuPercent);
		Assert.Contains ("text DSYText \"CONTRATULATIONS!\" x 0.50 alpha 1.00", game.Printed);
		Assert.Contains ("text TitleText1 \"MUSIC\\n", game.Printed);
		Assert.Contains ("text TitleText8 \"THANKS FOR PLAYING\" x 0.50 alpha 1.00", game.Printed);
		// The victory sound is expected exactly once, even though the snapshot spans the whole 31
		// s wait.
		Assert.Single (game.Printed.Split ('\n'), line => line.StartsWith ("sound Victory"));

		// After victory, a click opens the menu, and the Link button there asks for an address,
		// which prints as an "open" line.
		game.Play ("click 0.5 0.5", "wait 1", "click 0.6 0.79");
		Assert.Contains ("open http://forum.example/index.php?topic=19.0", game.Printed);
	}

	[Fact]
	public void BeingHit ()
	{
		// The message reaches every component on the camera object. MainScript stops the level and
		// fades in game over, while the countdown stays frozen at 28.
		var game = Menu ().StartLevel (1).Play ("wait 2", "send Camera OnHit", "wait 1");
		Assert.False (game.Main.LevelInProgress);
		Assert.Equal (1f, game.Main.GameOverPercent);
		Assert.Equal (28, game.Main.Countdown);
		Assert.Contains ("text TitleText0 \"CLICK TO GO ON\" x 0.50 alpha 1.00", game.Printed);
		Assert.Contains ("texture Back Back x 0.50 alpha 0.50", game.Printed);
		Assert.True (game.MenuMusic.isPlaying);
		Assert.Equal (1f, game.MenuMusic.time, 0.05);
		Assert.False (game.LevelMusic.isPlaying);

		// The Back button at 0.5 0.1 swaps the game-over screen for the menu.
		game.Play ("click 0.5 0.1", "wait 1");
		Assert.Equal (1f, game.Main.MenuPercent);
		Assert.Equal (0f, game.Main.GameOverPercent);
	}

	[Fact]
	public void AHitOnTheLastLevelStartsRoundTwoOnce ()
	{
		// On level 10, the first hit is expected to restart the level with a full countdown and
		// round two. The second hit ends it.
		var game = Beat (9).StartLevel (10).Play ("wait 5", "send Camera OnHit", "wait 1");
		Assert.True (game.Main.LevelInProgress);
		Assert.Equal (0f, game.Main.GameOverPercent);
		Assert.Equal (30, game.Main.Countdown);
		Assert.True (game.Get<Hero> ("Hero").round2);

		game.Play ("send Camera OnHit", "wait 1");
		Assert.False (game.Main.LevelInProgress);
		Assert.Equal (1f, game.Main.GameOverPercent);
	}

	[Fact]
	public void AClickThatAButtonTakesDoesNotOpenTheMenu ()
	{
		// Only the game-over screen's button can be under the cursor while the menu is gone.
		var game = Menu ().StartLevel (1).Play ("send Camera OnHit", "wait 1", "move 0.5 0.1");
		// The mouse resting on Back, the one button visible over game over, sets ButtonBlock.
		Assert.True (game.Main.ButtonBlock);
		game.Play ("move 0.5 0.5");
		// With the flag set by hand, a click on empty screen leaves the menu shut. Clearing the
		// flag lets the same click open it.
		game.Main.ButtonBlock = true;
		game.Play ("click 0.5 0.5", "wait 1");
		Assert.Equal (0f, game.Main.MenuPercent);
		game.Main.ButtonBlock = false;
		game.Play ("click 0.5 0.5", "wait 1");
		Assert.Equal (1f, game.Main.MenuPercent);
	}

	[Fact]
	public void HiddenButtonsTakeNoClick ()
	{
		var game = Menu ();
		Assert.DoesNotContain ("texture Resume", game.Printed);
		Assert.DoesNotContain ("texture Link", game.Printed);
		// With no level in progress, Resume and Link are hidden, and a click on Link's spot opens
		// nothing.
		game.Play ("click 0.6 0.79");
		Assert.DoesNotContain ("open ", game.Printed);
		// With no level in progress, a click where Resume sits leaves the menu in.
		game.Play ("click 0.6 0.87", "wait 1");
		Assert.Equal (1f, game.Main.MenuPercent);
	}

	[Fact]
	public void SoundSettings ()
	{
		// The sound toggle turns both volumes to zero, and a second click sets both back to one.
		var game = Menu ().Play ("click 0.6 0.71");
		Assert.Equal (0f, game.Audio.SFXVolume);
		Assert.Equal (0f, game.Audio.MusicVolume);
		Assert.Contains ("texture Sound SoundOff", game.Printed);
		game.Play ("click 0.6 0.71");
		Assert.Equal (1f, game.Audio.SFXVolume);
		Assert.Equal (1f, game.Audio.MusicVolume);
		Assert.Contains ("texture Sound Sound", game.Printed);

		// The slider at 0.63 sets the music volume and the one at 0.55 sets the effects volume.
		// Dragging one leaves the other as it was.
		game = Menu (true).Play ("move 0.6 0.63", "down", "move 0.75 0.63", "up");
		Assert.Equal (0.5f, game.Audio.MusicVolume, 0.001);
		game.Play ("move 0.6 0.55", "down", "move 0.75 0.55", "up");
		Assert.Equal (0.5f, game.Audio.SFXVolume, 0.001);
		Assert.Equal (0.5f, game.Audio.MusicVolume, 0.001);
	}

	[Fact]
	public void MusicAndEffects ()
	{
		var game = new Game ();
		game.Audio.MusicVolume = 0.8f;
		game.Audio.SFXVolume = 0.5f;
		game.Play ("click 0.5 0.5", "wait 0.2");
		// While the menu fades in, the menu music's volume is the combined percent times the music
		// volume.
		Assert.Equal (game.Main.CombinedPercent * 0.8f, game.MenuMusic.volume, 0.001);

		// The level track pauses under the menu and goes on where it was.
		game.Play ("wait 1").StartLevel (1).Play ("wait 2");
		Assert.True (game.LevelMusic.isPlaying);
		float played = game.LevelMusic.time;
		game.Play ("click 0.5 0.5", "wait 1");
		Assert.False (game.LevelMusic.isPlaying);
		game.Play ("click 0.6 0.87", "wait 1");
		Assert.True (game.LevelMusic.isPlaying);
		Assert.InRange (game.LevelMusic.time, played, played + 1);

		// Shot sounds play at the effects volume: false asks for Shoot, and true asks for
		// BigShoot.
		game.Play ("send Camera OnShoot false");
		Assert.Contains ("sound Shoot volume 0.50", game.Printed);
		game.Play ("send Camera OnShoot true");
		Assert.Contains ("sound BigShoot volume 0.50", game.Printed);

		// A dud keeps the music; a real shatter mutes it until the next level starts.
		game.Play ("send Camera OnShatter true", "wait 0.5");
		Assert.Equal (0.8f, game.LevelMusic.volume);
		game.Play ("send Camera OnShatter false", "wait 0.5");
		Assert.Equal (0f, game.LevelMusic.volume);
		// Losing and then starting level 1 again is expected to bring back full music volume and
		// the BGM track from its start.
		game.Play ("send Camera OnHit", "wait 1", "click 0.5 0.5", "wait 1").StartLevel (1);
		Assert.Equal (0.8f, game.LevelMusic.volume);
		Assert.Equal ("BGM", game.LevelMusic.clip.name);
		Assert.InRange (game.LevelMusic.time, 0f, 0.6f);
	}
}
