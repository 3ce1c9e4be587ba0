/*
 * Fills a scroll list with a question's text followed by SelectedCount lettered options. Each
 * entry is a new copy of the text prefab, moved and sized to fit its wrapped text.
 */
using UnityEngine;
using System;
//总说明小游戏界面的说明
public class SetContinat : MonoBehaviour {
	public UIScrollList list;
	public int SelectedCount;
	public GameObject text;
	/// <summary>
	/// Letters for the options, so SelectedCount may not exceed four, nor the length of
	/// gjd.selects.
	/// </summary>
	public string[] SelectItem = {"A","B","C","D"};
	// Use this for initialization
	void Start () {
		
	}
	public  void iniScrollList(GameJsonData gjd)
	{
			list.ClearList(true);
		    GameObject b = ( GameObject )Instantiate( text, Vector3.zero, Quaternion.identity );
			UIListItem item =b.GetComponent<UIListItem>();
		    SpriteText st =item.GetComponentInChildren<SpriteText>();
		    st.Text =gjd.text.Trim();
	    	float count = st.maxWidth;//每行字符数
	        // Line count is the text length over the characters per line. It is multiplied by the
	        // rounded line height, where characterSize counts only when above 1. Example: 60
	        // characters, maxWidth 20, size 2, spacing 1 gives 60/20*3 = 9. The text then moves up
	        // 4.5, and the item height becomes 9+3 = 12.
	        float offY =(st.Text.Length/count*Mathf.RoundToInt((st.characterSize >1?st.characterSize:0)+st.characterSpacing));//每行偏移数
		    st.transform.position = new Vector3(st.transform.position.x, st.transform.position.y+(offY/2),st.transform.position.z);
			item.Setup(st.maxWidth+2,Mathf.Abs(offY)+Mathf.RoundToInt(st.characterSize+st.characterSpacing));
			list.AddItem(item);
		
		   for(int i =0;i<SelectedCount;i++ )
			{
			b     = ( GameObject )Instantiate( text, Vector3.zero, Quaternion.identity );
			item =b.GetComponent<UIListItem>();
		    st =item.GetComponentInChildren<SpriteText>();
		    st.Text =SelectItem[i]+":"+gjd.selects[i].Trim();
		     st.Text.Trim();
		   	count    = st.maxWidth;//每行字符数
	        offY =(st.Text.Length/count*Mathf.RoundToInt((st.characterSize >1?st.characterSize:0)+st.characterSpacing));//每行偏移数
		    st.transform.position = new Vector3(st.transform.position.x, st.transform.position.y+(offY/2),st.transform.position.z);
			item.Setup(st.maxWidth+2,Mathf.Abs(offY)+Mathf.RoundToInt(st.characterSize+st.characterSpacing));
			list.AddItem(item);
			}
		    // Scrolls back to the first entry once every item has been added.
		    list.ScrollListTo(0);
	}

}
