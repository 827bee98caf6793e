/*
 * Builds walls directly and drives bullets and the hero through a Game harness whose scripts
 * click, wait for simulated seconds or send messages. The tests check positions, scales, meshes,
 * colours and fire timing against worked numbers. NewWall clears the engine first, so each wall
 * starts in an empty scene.
 */
using UnityEngine;
using Xunit;

// Walls, bullets and the hero's firing rules.
public class PartsTests
{
	static Wall NewWall (byte type)
	{
		// Several tests create more than one wall, so clearing here keeps earlier walls out of the
		// scene.
		Engine.Clear ();
		var o = new GameObject ("Wall");
		o.AddComponent<MeshFilter> ();
		var wall = o.AddComponent<Wall> ();
		wall.SetPosition (new Vector2 (0, 0), new Vector2 (4, 0));
		wall.Type = type;
		wall.Thickness = 0.5f;
		return wall;
	}

	static void Near (Vector3 expected, Vector3 actual)
	{
		Assert.Equal (expected.x, actual.x, 0.01);
		Assert.Equal (expected.y, actual.y, 0.01);
		Assert.Equal (expected.z, actual.z, 0.01);
	}

	[Fact]
	public void WallsArePlacedScaledAndMoved ()
	{
		var wall = NewWall (Wall.WT_STANDARD);
		// The position is the segment midpoint (2,0) with z 0.05. The scale's x is the 0.5
		// thickness, and its z is the length 4 plus 0.25. A segment running along +x has normal
		// (0,-1).
		Near (new Vector3 (2, 0, 0.05f), wall.transform.position);
		Near (new Vector3 (0.5f, 0.01f, 4.25f), wall.transform.localScale);
		Assert.Equal (new Vector2 (0, -1), wall.Normal);

		// MoveTo keeps the old ends in PreviousBegin and PreviousEnd and sets Moved, and the
		// transform follows to the new midpoint (2,1).
		wall.MoveTo (new Vector2 (0, 1), new Vector2 (4, 1));
		Assert.True (wall.Moved);
		Assert.Equal (new Vector2 (0, 0), wall.PreviousBegin);
		Assert.Equal (new Vector2 (4, 0), wall.PreviousEnd);
		Assert.Equal (new Vector2 (0, 1), wall.Begin);
		Near (new Vector3 (2, 1, 0.05f), wall.transform.position);

		// A move whose ends cross over swaps them.
		wall.MoveTo (new Vector2 (4, 2), new Vector2 (0, 2));
		// After the swap, Begin is the end with the smaller x.
		Assert.Equal (new Vector2 (0, 2), wall.Begin);
		Assert.Equal (new Vector2 (4, 2), wall.End);
	}

	[Fact]
	public void EachWallTypeIsScaledAndMeshedAsWritten ()
	{
		// A cheater wall doubles the width to 1. A bullets-only wall halves the length part,
		// giving 4/2 + 0.25 = 2.25. A hero-only wall halves the width to 0.25. Fixed-reflection
		// and portal walls get five-vertex meshes with three and two triangles.
		Near (new Vector3 (1, 0.01f, 4.25f), NewWall (Wall.WT_CHEATER).transform.localScale);
		Near (new Vector3 (0.5f, 0.01f, 2.25f), NewWall (Wall.WT_BULLETS_ONLY).transform.localScale);
		Near (new Vector3 (0.25f, 0.01f, 4.25f), NewWall (Wall.WT_HERO_ONLY).transform.localScale);
		var mesh = ((MeshFilter)NewWall (Wall.WT_FIXED_REFLECTION).GetComponent (typeof(MeshFilter))).mesh;
		Assert.Equal (5, mesh.vertices.Length);
		Assert.Equal (9, mesh.triangles.Length);
		mesh = ((MeshFilter)NewWall (Wall.WT_PORTAL).GetComponent (typeof(MeshFilter))).mesh;
		Assert.Equal (5, mesh.vertices.Length);
		Assert.Equal (new[] { 1, 4, 3, 4, 0, 2 }, mesh.triangles);
	}

	[Fact]
	public void ABrokenWallNoLongerFollowsMoves ()
	{
		var wall = NewWall (Wall.WT_STANDARD);
		// Setting v to zero makes the wall report Broken. A later MoveTo still updates Begin, but
		// the transform stays at the old midpoint (2,0).
		wall.v = Vector2.zero;
		Assert.True (wall.Broken);
		wall.MoveTo (new Vector2 (0, 3), new Vector2 (4, 3));
		Assert.Equal (new Vector2 (0, 3), wall.Begin);
		Near (new Vector3 (2, 0, 0.05f), wall.transform.position);
	}

	[Fact]
	public void ASlidingWallOpensAndClosesOverTime ()
	{
		// After this script the scene holds WallSliding with Begin at (-2,0) and End barely moved
		// from it. One more second takes End to about x=2, and another brings Begin to about x=2
		// while End stays at (2,0).
		var game = new Game ().Play ("click 0.5 0.5", "wait 1", "click 0.25 0.87", "wait 0.9");
		var wall = game.Get<Wall> ("WallSliding");
		Near (new Vector2 (-2, 0), wall.Begin);
		Assert.InRange (wall.End.x, -2f, -1.9f);
		game.Play ("wait 1");
		Assert.InRange (wall.End.x, 1.9f, 2f);
		game.Play ("wait 1");
		Assert.InRange (wall.Begin.x, 1.9f, 2f);
		Near (new Vector2 (2, 0), wall.End);
	}

	[Fact]
	public void BulletsMoveAgeColourAndGo ()
	{
		var game = new Game ();
		var o = new GameObject ("Bullet");
		var renderer = o.AddComponent<Renderer> ();
		var bullet = o.AddComponent<Bullet> ();
		// At speed 2, x is 0.8 after 0.4 s and the bullet is not yet live. At 2 s it is live at
		// x=4 with red 0.5, green 0 and alpha 1. At 6 s it has red 1 and green 0.5, and after 8.1
		// s it is gone from Engine.Scene.
		bullet.Velocity = new Vector2 (2, 0);

		game.Play ("wait 0.4");
		Assert.False (bullet.IsLive);
		Assert.Equal (0.8f, o.transform.position.x, 0.01);
		game.Play ("wait 1.6");
		Assert.True (bullet.IsLive);
		Assert.Equal (4f, o.transform.position.x, 0.01);
		Assert.Equal (0.5f, renderer.material.color.r, 0.01);
		Assert.Equal (0f, renderer.material.color.g, 0.01);
		Assert.Equal (1f, renderer.material.color.a, 0.01);
		game.Play ("wait 4");
		Assert.Equal (1f, renderer.material.color.r, 0.01);
		Assert.Equal (0.5f, renderer.material.color.g, 0.01);

		game.Play ("wait 2.1");
		Assert.DoesNotContain (o, Engine.Scene);
	}

	[Fact]
	public void MagicBulletsTakeTheForegroundColour ()
	{
		var game = new Game ();
		// A magic bullet copies FG exactly, alpha included.
		game.Main.FG = new Color (0, 1, 0, 0.5f);
		var o = new GameObject ("Bullet");
		var renderer = o.AddComponent<Renderer> ();
		o.AddComponent<Bullet> ().MagicBullet = true;
		game.Play ("wait 1");
		Assert.Equal (game.Main.FG, renderer.material.color);
	}

	[Fact]
	public void HeroFiringRules ()
	{
		var game = new Game ();
		var hero = game.Get<Hero> ("Hero");
		hero.v = new Vector2 (0.4f, 0);
		// A horizontal speed of 0.4 blocks the next shot, while a vertical speed of exactly
		// Hero.minV does not.
		Assert.True (hero.nextFireBlocked);
		hero.v = new Vector2 (0, Hero.minV);
		Assert.False (hero.nextFireBlocked);

		// OnHit sent to the camera resets the timer to FireRate. After 0.1 s it is 0.15, and after
		// a further 0.2 s it stops at 0 instead of going negative.
		game.Play ("send Camera OnHit");
		Assert.Equal (Hero.FireRate, hero.TimeToNextFire);
		game.Play ("wait 0.1");
		Assert.Equal (0.15f, hero.TimeToNextFire, 0.005);
		Assert.False (hero.nextFireBlocked);
		game.Play ("wait 0.2");
		Assert.Equal (0f, hero.TimeToNextFire);
	}
}
