using UnityEngine;

/// <summary>
/// Holds no state or logic.
/// </summary>
public class PlayOptionsPanelControl : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
}
