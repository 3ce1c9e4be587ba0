/*
 * Scrolls MainStr left by 1.8 units per frame while isMain is true, then wraps it back to the
 * right edge. Other menus clear isMain to freeze the text.
 */
using UnityEngine;

public class gundongText : MonoBehaviour {

	public SpriteText MainStr;
	public int[] textType;
	public static bool isMain = true;
	private Vector3 airVector3 = new Vector3();

	// Use this for initialization
	void Start () {
							

	}
	
	// Update is called once per frame
	void Update () {
		if(isMain){
			// Screen.width/2 uses integer division. With camera x = 0, screen width 800 and text
			// width 300, the text moves until x ≤ −700 and then resets to 400.
			if(MainStr.transform.position.x> Camera.mainCamera.transform.position.x - MainStr.GetWidth(MainStr.Text)-Screen.width/2){
				airVector3.Set(MainStr.transform.position.x-1.8f,
				               MainStr.transform.position.y,
				               MainStr.transform.position.z);
				MainStr.transform.position = airVector3;
			}else{
				airVector3.Set(Camera.mainCamera.transform.position.x+Screen.width/2,
				               MainStr.transform.position.y,
				               MainStr.transform.position.z);
				MainStr.transform.position = airVector3;
			}
		}
	}
}
