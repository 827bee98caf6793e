/*
 * Moves a bullet at a constant velocity and ages it over TotalLife seconds. It tints the bullet by
 * its remaining life and destroys it at zero.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
	public const float TotalLife = 8f;
	
	public bool MagicBullet;
	public bool MagicDud;
	
	Vector2 v;
	Vector3 BaseScale;
	
	float lifetime = TotalLife;
	
	public Vector2 Velocity {
		set {
			v = value;
		}
	}
	
	public bool IsLive {
		get {
			// A bullet is not live during its first half second.
			return lifetime < 7.5f;
		}
	}
	
	void Update() {
		transform.position += (Vector3)(v * Time.deltaTime);
		lifetime -= Time.deltaTime;
		renderer.material.color = GetColorForPercent(lifetime / TotalLife);
		if(lifetime <= 0f)
			Destroy(gameObject);
	}
	
	Color GetColorForPercent(float percent) {
		if(MagicBullet) {
			return (Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).FG;
		}
		
		// Elapsed fraction: lifetime 6 gives 0.25, so red is 0.5; lifetime 2 gives 0.75, so red is
		// 1 and green is 0.5.
		percent = 1f-percent;

		if(percent < 0.5f)
			return new Color((percent*2f), 0, 0, (Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).BulletAlpha);
		return new Color(1, ((percent-0.5f)*2f), 0, (Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).BulletAlpha);
	}
}
