/*
 * Scrolls the main texture diagonally; with scrollSpeed −0.5, the offset at 2 s is (−1, 1).
 */
using UnityEngine;
public class beijin : MonoBehaviour {
	public  float scrollSpeed =-0.5F;
					
	void Start () {}
	void Update() {
		float offset = Time.time * scrollSpeed;
		renderer.material.SetTextureOffset ("_MainTex", new Vector2(offset,-offset));
	}
}
