using UnityEngine;

/// <summary>
/// Component with no behaviour; both methods are empty.
/// </summary>
public class MagicBulletParticles : MonoBehaviour {
	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {
	    
	}
}
