/*
 * Pages through five sprites on the about screen. The up and down buttons move a static index
 * clamped to 0–4. Update pushes the selected sprite to z = 50 and puts every other sprite back at
 * the z it had on the first frame. The back button returns to the main menu and restarts the
 * scrolling title.
 */
using UnityEngine;

public class about1 : MonoBehaviour {
	public UIPanelManager  ui;
	public UIButton[] but;
	public UIBtnChangePanel back;
	/// <summary>
	/// Static, so the selected page is kept between visits.
	/// </summary>
	public static int index = 0;
	public SimpleSprite[] ss;
	public UIPanel[] panel;
	private float[] ssz;

	void Start () {
		foreach (UIButton b in but){
			b.SetValueChangedDelegate (listener);
		}
		back.SetValueChangedDelegate (listener);
		ssz = new float[5];
	}
	
	private bool isSS = true;
	void Update () {
		if(isSS){
			// ss and ssz must both hold at least five entries.
			for(int i=0;i<5;i++){
				ssz[i] = ss[i].transform.position.z;
			}
			isSS = false;
		}
		ss[index].transform.position = new Vector3(ss[index].transform.position.x,
		                                           ss[index].transform.position.y,
		                                           50);
		for(int i=0;i<5;i++){
			if(index == i){
				continue;
			}
			ss[i].transform.position = new Vector3(ss[i].transform.position.x,
			                                           ss[i].transform.position.y,
                                           ssz[i]);
		}
	}
	void listener (IUIObject uiobj)
	{
		MusicManager.MM.PlayNOPlayingAudio(MusicManager.MM.iTouch);
		switch (uiobj.name) {
		case "back button":
			ui.Dismiss();
			ui.BringIn("MainMenu");
			gundongText.isMain = true;
			break;
		case "up button":
			index ++;
			// Clamped: pressing up at 4 stays at 4, and pressing down at 0 stays at 0.
			if(index >= 4)
			{
				index = 4;
			}
			Debug.Log(index);
			break;
		case "down button":
			index --;
			if(index <= 0)
			{
				index = 0;
			}
			Debug.Log(index);
			break;
		default:
			break;
		}
	}
}
