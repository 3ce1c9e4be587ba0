using UnityEngine;

public class UpdateScreen : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
		float size=800f/480f;
		
		// Stretches x by aspect relative to 800:480; e.g. 1280x720 gives about 1.07.
		float ss=(float)Screen.width/Screen.height/size;
		
		
		transform.localScale=new Vector3(ss,1,1);
		
	}
	
	// Update is called once per frame
	void Update () {
	}
}
