/*
 * Sets the orthographic size from the screen's aspect ratio, then pins the scrolling text to the
 * camera's top edge. For example, 480 high by 800 wide gives 0.6 / 0.6 * 240 = 240.
 */
using UnityEngine;

public class UpdateMainCamera : MonoBehaviour {
	public SpriteText gundongzimu;
	// Use this for initialization
	void Start () {
		float cameraheight = (float)(Screen.height / (float)Screen.width / 0.6 * 240d);
        Camera.mainCamera.orthographicSize = cameraheight;
		gundongzimu.transform.position = new Vector3(gundongzimu.transform.position.x,
															Camera.mainCamera.transform.position.y+Camera.mainCamera.orthographicSize,
															gundongzimu.transform.position.z);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
