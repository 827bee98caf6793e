/*
 * Tracks the hero's fire timing. Two countdowns fall every frame, and nextFireBlocked and
 * TimeToNextFire report whether and when the next shot may go. OnHit restarts the cooldown and
 * lowers the level thresholds, lowering them further on level 10, where it sets round2.
 */
using UnityEngine;

public class Hero : MonoBehaviour {
	public const float FireRate = 0.25f;
	public const float compoundRate = 0.001f;
	public const float minV = 0.5f;
	
	int WinCount = 240;
	int levelMax = 100;
	
	public GameObject BulletPrefab;
	public ParticleSystem ParticlePrefab;
	
	public Vector2 LevelStart = Vector2.zero;
	
	public bool round2;
	
	public Vector2 v;
	
	float fireCountdown;
	float leftoverCompoundTime;
	float nofireCountdown;
	
	public bool nextFireBlocked {
		get {
			if(v.magnitude < minV)
				return true;
				
			// Firing is blocked while nofireCountdown exceeds fireCountdown. OnHit zeroes it.
			if(nofireCountdown > fireCountdown)
				return true;
			
			return false;
		}
	}
	
	public float TimeToNextFire {
		get {
			// The countdowns keep going negative while idle, so this clamps the result to zero.
			if(fireCountdown > 0)
				return fireCountdown;
			
			return 0;
		}
	}
	
	void Update() {
		fireCountdown -= Time.deltaTime;
		nofireCountdown -= Time.deltaTime;
	}
	
	public void OnHit() {
		// After a hit, both thresholds are 100, or 50 on level 10.
		levelMax = WinCount = 100;
		
		if((Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).Level == 10) {
			if(!round2)
				(Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).Level = 10;
			
			levelMax = WinCount = 50;
			round2 = true;
		}
		
		fireCountdown = FireRate;
		nofireCountdown = 0f;
	}
}
