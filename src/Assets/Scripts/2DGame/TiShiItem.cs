/*
 * Floats a hint label upward 1.5 units per frame and destroys it once it is within 2 units below
 * the end point. It then clears TishiMark.isTSGameObj so the next queued hint can spawn.
 */
using UnityEngine;

public class TiShiItem : MonoBehaviour {
	public SpriteText text;
	Color color;
	Transform endPoint;
	Transform beginPoint;
	Vector3 airVector3;
	// Use this for initialization
	void Start () {
		beginPoint = transform;
		color = transform.renderer.material.color;
		airVector3 = new Vector3(transform.position.x, transform.position.y, transform.position.z);
	}
	
	// Update is called once per frame
	void Update () {
		airVector3.Set(transform.position.x, (transform.position.y + 1.5f), transform.position.z);
		transform.position = airVector3;
		if(endPoint.transform.position.y - transform.position.y <= 2)
		{
			Destroy(gameObject);
			TishiMark.isTSGameObj = false;
		}
	
	}
	
	public void SetSpriteText(string str, Transform trans)
	{
		endPoint = trans;
		text.Text = str;
		
	}
}
