/*
 * Queues hint strings and, every 0.2 seconds, spawns one hint prefab at point with the next
 * string, aimed at endPoint. The static isTSGameObj flag keeps only one hint alive until TiShiItem
 * clears it.
 */
using UnityEngine;
using System.Collections;

public class TishiMark : MonoBehaviour {
	public static TishiMark instance;
	public Transform endPoint;
	public GameObject obj;
	public Transform point;
	public Queue que;
	public static bool  isTSGameObj = false;
	private string  info;
	// Use this for initialization
	void Awake () {
		instance = this;
	}
	
	void Start()
	{
		que = new Queue();
		InvokeRepeating("ExecuteMothod", 0, 0.2f);	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void CreateTiShi(string str)
	{
		//加入队列
		que.Enqueue(str);
	}
	
	//执行其它方法
	public void ExecuteMothod()
	{
		
		if(que.Count > 0 && !isTSGameObj)
		{
			
			GameObject go =  (GameObject)Instantiate(obj, point.position,Quaternion.identity);
			TiShiItem ti = go.GetComponent<TiShiItem>();
			ti.SetSpriteText(que.Dequeue().ToString(),endPoint);
			isTSGameObj = true;
		}

	}
}
