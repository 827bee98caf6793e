using UnityEngine;

/// <summary>
/// The game's controller, on the main camera's object beside Audio: the level, its countdown, which
/// levels are beaten, and how far the menu, game-over and victory screens have come in.
/// </summary>
public class MainScript : MonoBehaviour {
	const int LevelCount = 10;
	const float LevelTime = 30f;
	const float FadeTime = 0.5f;
	
	public Color FG = new Color(1f, 1f, 1f, 1f);
	public float BulletAlpha = 1f;
	
	public bool ButtonBlock;
	
	int level;
	bool levelInProgress;
	float timeLeft;
	bool[] beaten = new bool[LevelCount + 1];
	
	float menuPercent;
	float gameOverPercent;
	float victoryPercent;
	Tween.fTween menuTween;
	Tween.fTween gameOverTween;
	Tween.fTween victoryTween;
	
	/// <summary>
	/// Setting it starts that level afresh, also when it is the level already set.
	/// </summary>
	public int Level {
		get { return level; }
		set {
			level = value;
			levelInProgress = true;
			timeLeft = LevelTime;
			FadeGameOver(0f);
			FadeVictory(0f);
			
			(Camera.mainCamera.GetComponent(typeof(Audio)) as Audio).OnStartLevel();
			foreach(Wall wall in FindObjectsOfType(typeof(Wall)))
				wall.OnStartLevel();
		}
	}
	
	public bool LevelInProgress {
		get { return levelInProgress; }
	}
	
	public int Countdown {
		get { return (int)System.Math.Ceiling(timeLeft); }
	}
	
	public bool LevelBeaten(int n) {
		return beaten[n];
	}
	
	public bool LevelLocked(int n) {
		return n > 1 && !beaten[n - 1];
	}
	
	public bool AllLevelsBeaten {
		get {
			for(int n = 1; n <= LevelCount; ++n)
				if(!beaten[n])
					return false;
			return true;
		}
	}
	
	public float MenuPercent {
		get { return menuPercent; }
	}
	
	public float GameOverPercent {
		get { return gameOverPercent; }
	}
	
	public float VictoryPercent {
		get { return victoryPercent; }
	}
	
	public float CombinedPercent {
		get { return System.Math.Max(menuPercent, System.Math.Max(gameOverPercent, victoryPercent)); }
	}
	
	public void StartMenu() {
		FadeMenu(1f);
		FadeGameOver(0f);
		FadeVictory(0f);
	}
	
	public void EndMenu() {
		FadeMenu(0f);
		ButtonBlock = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Nothing else advances the tweens.
		Tween.Instance.Update();
		
		if(levelInProgress && menuPercent == 0f && gameOverPercent == 0f) {
			timeLeft = System.Math.Max(0f, timeLeft - Time.deltaTime);
			if(Countdown == 0)
				WinLevel();
		}
		
		// A click on the screen opens the menu once it is fully gone, unless a button takes the click.
		if(Input.GetMouseButtonUp(0) && menuPercent == 0f && !ButtonBlock)
			StartMenu();
	}
	
	// Sent to the camera's object by the collision code, beside Audio.OnHit.
	void OnHit () {
		levelInProgress = false;
		FadeGameOver(1f);
		
		foreach(Hero hero in FindObjectsOfType(typeof(Hero)))
			hero.OnHit();
	}
	
	void WinLevel () {
		beaten[level] = true;
		levelInProgress = false;
		(Camera.mainCamera.GetComponent(typeof(Audio)) as Audio).OnWinLevel();
		
		if(AllLevelsBeaten)
			FadeVictory(1f);
		else
			StartMenu();
	}
	
	void FadeMenu (float to) {
		menuTween = Fade(menuTween, menuPercent, to, delegate (float x) { menuPercent = x; }, delegate (byte x) { });
	}
	
	void FadeGameOver (float to) {
		gameOverTween = Fade(gameOverTween, gameOverPercent, to, delegate (float x) { gameOverPercent = x; }, delegate (byte x) { });
	}
	
	void FadeVictory (float to) {
		victoryTween = Fade(victoryTween, victoryPercent, to, delegate (float x) { victoryPercent = x; }, delegate (byte x) {
			if(to == 1f)
				(Camera.mainCamera.GetComponent(typeof(Audio)) as Audio).OnVictoryComplete();
		});
	}
	
	// Stops the running tween, also when the new one is refused for having nothing to change.
	Tween.fTween Fade (Tween.fTween running, float from, float to, Tween.tweenFSetter setter, Tween.tweenReturn done) {
		Tween.Instance.StopFTween(running);
		return Tween.Instance.StartFTween(from, to, setter, FadeTime, Tween.TWEEN_SIGMOID, done, 0);
	}
}
