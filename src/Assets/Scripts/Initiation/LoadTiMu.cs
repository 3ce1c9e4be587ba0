/*
 * Reads question files that hold one JSON object per line into timuData records. Awake loads the
 * "SHUXUE" and "CAISHEN" files into the static listData and textData. loadOneResources scans a
 * file for a single question index.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using LitJson;
public class LoadTiMu : MonoBehaviour {

	// Use this for initialization
	void Awake () {
	 loadAllResources("SHUXUE",listData);
	 loadAllResources("CAISHEN",textData);
	}
 public static ArrayList listData =new ArrayList();
 public static ArrayList textData =new ArrayList();
 //储备金赔偿题
 public static  ArrayList shuaishen =new ArrayList();
 //监狱题
 public static  ArrayList jianyu =new ArrayList();

   public static void loadAllResources(string filename,ArrayList list)
{
  		    StreamReader sr = null;
			// If the file cannot be opened, the exception is only logged and sr stays null.
			string f_name =Application.dataPath + "/Plugins/Android/assets/"+filename+".txt";
     		try
     		 {
     		   sr = File.OpenText(f_name);
     		 }
     		catch (Exception e)
     		 {
				Debug.Log("ex " + e);
     		 }
			 // The list is cleared before the null check, so a missing file leaves it empty rather
			 // than holding older entries.
			 list.Clear();
			 if (sr == null)
				return;
     		 string line;
     		 while ((line = sr.ReadLine()) != null)
     		 {
				timuData timu =new timuData();
				JsonData jd =JsonMapper.ToObject(line);
				// Every line needs "index", "Text", "SelectItem" and "right". A missing key or a
				// value that is not a number throws. The number of options read is the length of
				// selectTexts.
				timu.id =int.Parse(jd["index"].ToString());
				timu.text =jd["Text"].ToString();
				for(int i=0,len =timu.selectTexts.Length;i<len;i++)
				{
				timu.selectTexts[i] =jd["SelectItem"][i].ToString();
				}
				 
				timu.selectTextIndex =int.Parse(jd["right"].ToString());
				list.Add(timu); 
     		 }
			 sr.Close();
     		  
     		   sr.Dispose();
}
	public static timuData loadOneResources(string filename,int index)
{
  		    StreamReader sr = null;
			string f_name =Application.dataPath + "/Plugins/Android/assets/"+filename+".txt";
     		try
     		 {
     		   sr = File.OpenText(f_name);
     		 }
     		catch (Exception e)
     		 {
				Debug.Log("ex " + e);
     		 }
			 if (sr == null)
				return null;
     		 string line;
			 timuData one =null;
     		 while ((line = sr.ReadLine()) != null)
     		 {
				timuData timu =new timuData();
				JsonData jd =JsonMapper.ToObject(line);
				timu.id =int.Parse(jd["index"].ToString());
				// Earlier lines are parsed only for their index, and the scan stops at the first
				// match. Returns null if no line matches or the file cannot be opened.
				if(timu.id ==index)
				{
					timu.text =jd["Text"].ToString();
					for(int i=0,len =timu.selectTexts.Length;i<len;i++)
					{
					timu.selectTexts[i] =jd["SelectItem"][i].ToString();
					}
					 
					timu.selectTextIndex =int.Parse(jd["right"].ToString());
					one =timu;
					break ;
				}
				
     		 }
			 sr.Close();
     		  
     		   sr.Dispose();
			
					return  one;
	
}
}
