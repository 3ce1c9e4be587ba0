/*
 * Fills the leaderboard's text rows from the ph records when setTopHD runs, and flags gundongText
 * on the back tap.
 */
using UnityEngine;
//排行榜界面
public class top : MonoBehaviour {
	public static top tp;
	public paihang[] ph;
	//每行一个文本:名次 人物 地图 金钱 时间
	public SpriteText[] hang;
	public UIBtnChangePanel back;

	void Start () {
		tp = this;
		back.SetValueChangedDelegate(listener);
	}

	//返回主菜单,字幕继续滚动
	void listener(IUIObject obj)
	{
		gundongText.isMain = true;
	}

	public void setTopHD()
	{
		for(int i = 0; i < hang.Length; i++)
		{
			// Rows past the records, or whose record has no time, are blanked.
			if(ph == null || i >= ph.Length || string.IsNullOrEmpty(ph[i].time))
			{
				hang[i].Text = "";
				continue;
			}
			hang[i].Text = (i + 1) + "  " + duihuaText.roleName[ph[i].actor] + "  地图" + (ph[i].map + 1) + "  " + ph[i].money + "  " + ph[i].time;
		}
	}
}
