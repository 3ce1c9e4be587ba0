/*
 * Keeps a counter of ticks while isOpen and shows it as four digits with a colon, writing the text
 * only when it changes.
 */
using UnityEngine;

public class PlayPanelControl : MonoBehaviour {
	public static PlayPanelControl ppc;
	public bool isOpen = false;
	public SpriteText shijian;
	public int n1 = 0;
	public int n2 = 0;
	public int n3 = 0;
	public int n4 = 0;
	public int timeNum = 0;
	// Use this for initialization
	void Start () {
		clean();
		ppc = this;
	}
	
	public void clean()
	{
		n1 = 0;
		n2 = 0;
		n3 = 0;
		n4 = 0;
		timeNum = 0;
		isOpen = false;
	}
	private void ShowTime()
	{
		timeNum++;
		// Example: timeNum 3725 gives n1 = 62 % 10 = 2, n2 = 6 % 6 = 0, n3 = 1 and n4 = 0, shown
		// as 01:02.
		n1 = timeNum / 60 % 10;
		n2 = timeNum / 600 % 6;
		n3 = timeNum / 3600 % 10;
		n4 = timeNum / 36000;
		if (yindong.shijianStr != "" + n4 + n3 + ":"+ n2 + n1) 
		{
			yindong.shijianStr = "" + n4 + n3 + ":"+ n2 + n1;
			shijian.Text = yindong.shijianStr;
		}
	}	
	void FixedUpdate()
	{
		if(isOpen)
		{
			Invoke("ShowTime",1f);
		}
		else
		{
			CancelInvoke("ShowTime");
		}
	}
}
