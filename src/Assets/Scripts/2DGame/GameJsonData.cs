using UnityEngine;
/// <summary>
/// One question as built by ReadData; selects always has four slots.
/// </summary>
public class GameJsonData  {

	//题目ID
	public int index;
	
	//题目文本
	public string text;
	
	//正确的选项，范围是0~3
	public int selected;
	
	//题解
	public string Note;
	
	//备选项
	public string[]selects = new string[4];
}
