/*
 * Shows a timuData as debug labels when one is set: id, text, each option 20 pixels apart starting
 * at y 60, then the correct index.
 */
using UnityEngine;

public class test:MonoBehaviour
{
	private timuData td;
	
	// Use this for initialization
	void Start () {
	}
	
	void  Update () {
	
	}
	//被自动调用
	
	void OnGUI()
	{
		if(td == null) return;
		GUI.Label(new Rect(10,10,100,100),"ID>>"+td.id.ToString());
		GUI.Label(new Rect(10,30,800,100),"TEXT>>"+td.text);
		
		string[] texts = td.selectTexts;
		for(int i = 0; i < texts.Length; i++)
		{
			GUI.Label(new Rect(10,60+i*20,800,100),"SELECTTEXT[" + i +"]>>"+texts[i]);
		}
		GUI.Label(new Rect(10,170,100,100),"RIGHT>>"+td.selectTextIndex.ToString());
	}
}
