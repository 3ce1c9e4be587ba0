/*
 * Loads quiz questions from the DAXUE JSON resource into a list of GameJsonData at Start and
 * serves them by position. initData selects the current question and hands it to the SetContinat
 * component on the same object. Listener then grades a pressed button against that question and
 * counts misses in the static wrongCount.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System;

public class timuData
{
	/// <summary>
	/// 题目ID
	/// </summary>
	public int id;
	
	/// <summary>
	/// 题目文本
	/// </summary>
	public string text;
	
	/// <summary>
	/// 题目的选择
	/// </summary>
	public string[] selectTexts;
	
	/// <summary>
	/// 选择正确项
	/// </summary>
	public int selectTextIndex;
	public timuData()
	{
		selectTexts = new string[4];
	}
}
public class QuestionPanelControl : MonoBehaviour {
	
	//有一个文本文件
	private TextAsset text;
	
	//控制当前对象的序号
	private int index;
	
	//控制答错次数
	public static int wrongCount;
	
	//用来记录选中的那个序号
	private int record;		//进入游戏界面前的序号
	
	//显示解释
	public string info;

	private SetContinat sc;
	
	//定义一个ArrayList数组存储读取的数据
	private ArrayList listArrays;

	//定义一个链表存储读出的数据
	private ArrayList list;

	//显示控制
	public string [] item = new string[4]{"A","B","C","D"};

	//储存解析后的文件
	public GameJsonData gjd;

	// Use this for initialization
	void Start () {
		listArrays = new ArrayList();
		list = new ArrayList();
		sc = GetComponent<SetContinat>();
		ReadData();
	}

	//返回gjd
	public GameJsonData getGjd(int index)
	{
		// Throws if index is outside 0 to getCount()-1. It also replaces the question that
		// Listener grades.
		gjd = (GameJsonData)listArrays[index];
		return gjd;
	}
	//用来对当前的游戏界面初始化
	//传进来的index是当前要打开的哪个文件序号
	public GameJsonData initData(int index)
	{
		record = index;
		gjd = (GameJsonData)listArrays[index];
		 
		//把解析后的文件传给下拉列表
		sc.iniScrollList(gjd);
		//返回对应的解析后的数据
		return gjd;
	}
	
	public string  getInfo()
	{
		return info;
	}
	public int getCount()
	{
		return listArrays.Count;
	}

	//判断选择是否正确
	public void Listener(IUIObject obj){
		//正确或者错误同时判断
		if(item[gjd.selected]==obj.name)
		{
			Debug.Log("Sucess : "+obj.name);
		}else
		{
			Debug.Log("Failed : "+obj.name);
			wrongCount ++;
		}
	}

	public static string unicode_1(string str)
	{
		string outStr = String.Empty;
		if(!String.IsNullOrEmpty(str))
		{
			// Example: "/u0041/u0042" loses its slashes and splits into "", "0041" and "0042"; the
			// loop starts at 1 and yields "AB". Any non-hex piece replaces the whole output with
			// the exception message.
			string[] strlist = str.Replace("/","").Split('u');
			try 
			{
				for (int i=1;i<strlist.Length;i++)
				{
					outStr += (char)int.Parse(strlist[i],System.Globalization.NumberStyles.HexNumber);
				}
			}
			catch (FormatException ex)
			{
				outStr = ex.Message;
			}
		}
		return outStr;
	}

	//读取数组,并实现JSOn文件解析
	public  void ReadData()
	{
		listArrays.Clear();
		TextAsset text = Resources.Load("DAXUE")as TextAsset;

		bool bl = false;
		JsonReader reader = new JsonReader (text.text);
		
		while(reader.Read ())
		{
			// Outside arrays only scalar values are kept. Between ArrayStart and ArrayEnd every
			// token's value is kept, property names included.
			if(reader.Token != JsonToken.ObjectStart && reader.Token != JsonToken.ObjectEnd)
			{
				if(reader.Token == JsonToken.ArrayEnd)
				{
					bl = false;
				}
				if(bl)
				{
					list.Add(reader.Value);
				}
				
				else if(reader.Token != JsonToken.PropertyName && reader.Token != JsonToken.ArrayEnd && reader.Token != JsonToken.ArrayStart)
				{
					list.Add(reader.Value);
				}
				
				if(reader.Token == JsonToken.ArrayStart)
				{
					bl = true;
				}
			}
			
			if(reader.Token == JsonToken.ObjectEnd)
			{
				// Values are taken by position: id, text, four options, correct index, note. Each
				// object must yield exactly that order, and list is cleared for the next object.
				GameJsonData gjd =new GameJsonData();
				gjd.index =int.Parse(list[0].ToString());
				gjd.text = (string) list[1];
				for(int i =2;i<6;i++)
				{
					gjd.selects[i-2]=(string) list[i];
				}
				gjd.selected = int.Parse(list[6].ToString());
				gjd.Note = (string) list[7];
				listArrays.Add(gjd);
				list.Clear();
			}	
		}
	}
	
	
}
