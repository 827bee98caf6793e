using UnityEngine;

/// <summary>
/// Component with no behaviour; its Start method is empty.
/// </summary>
public class MenuBG : MonoBehaviour {
	// Use this for initialization
	void Start () {

	}
}
