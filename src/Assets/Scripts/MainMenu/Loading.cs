/*
 * Runs timed screen transitions and builds a new game. The static index selects a transition: 1
 * starts the game, 2 shows the main menu and 3 shows map select. Update counts frames in conext,
 * stops music on frame 1, switches screens on frame 100 and sets index to -1 to idle. Starting a
 * game spawns the DFGC prefab through load, which calls initData to create four roles, apply the
 * start mode and game model, and place the actors.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Loading : MonoBehaviour {
	public UIPanelManager ui;

	public UIPanelManager Juqing;
	
	private GameObject gob;
	
	public static GameModel gameModel;
	public UIStateToggleBtn[] tou;

	
	/// <summary>
	/// Values other than 1, 2 and 3, such as 0 or -1, leave Update idle.
	/// </summary>
	public static int index=0;
	public static int map = 0;
	private int conext = 0;
	public static int chushiMoney = 0;
	public static int chushiMosi=0;
	public static int jqzhi =0;
	public static int[] roleIndex = new int[4]{0,0,0,0};
	public static int Loadident =0;
	
	// Use this for initialization
	void Start () {
	
		gameModel = GameModel.NORMAL;

		for(int i = 0; i < tou.Length; i++)
		{
			tou[i].controlIsEnabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		switch (index) {
		case 1:
			if(conext == 1)
			{
				MusicManager.MM.StopAudio();
			}
			
			if(conext == 100)
			{
				// load runs synchronously up to its yield, so the map and roles already exist when
				// the panels switch below.
				StartCoroutine(load());
				ui.Dismiss();
				
				Juqing.BringIn("DFGC");
				cameraLook.islook=true;
				yindong.isGameEnd = false;
				switch(map)
				{
				case 0:
					MusicManager.MM.PlayAudio(MusicManager.MM.audioMap0);
					break;
				case 1:
					MusicManager.MM.PlayAudio(MusicManager.MM.audioMap1);
					break;
				case 2:
					MusicManager.MM.PlayAudio(MusicManager.MM.audioMap2);
					break;
				case 3:
					MusicManager.MM.PlayAudio(MusicManager.MM.audioMap3);
					break;
				case 4:
					MusicManager.MM.PlayAudio(MusicManager.MM.audioMap4);
					break;
				}
				if(menu.isMusic)
				{
					GameMenu.gm.MusicTgo.SetState(0);
				}else
				{
					GameMenu.gm.MusicTgo.SetState(1);
				}
				// conext is reset here and then incremented to 1, so the next transition stops the
				// music on its first frame.
				index = -1;
				conext = 0;
				menu.isMoshi = false;
			}
			conext ++;
			break;
		case 2:
			if(conext == 1)
			{
				MusicManager.MM.StopAudio();
			}
			
			if(conext == 100)
			{
				ui.BringIn("MainMenu");
				gundongText.isMain = true;
				MusicManager.MM.PlayAudio(MusicManager.MM.audioSP);
				index = -1;
				conext = 0;
			}
			conext ++;
			break;
		case 3:
			if(conext == 1)
			{
				MusicManager.MM.StopAudio();
			}
			
			if(conext == 100)
			{
				selectmap.isInit = true;
				selectmap.JqMap = GameSave.LoadJqMap();
				ui.BringIn("Select map panel");
				
				MusicManager.MM.PlayAudio(MusicManager.MM.audioSP);
				index = -1;
				conext = 0;
			}
			conext ++;
			break;
		}
	}
	
	
	public void initData()
	{
		if(gameModel == GameModel.CONTINUE)
		{
			// A continued game loads its saved map first, so the map set up next matches the save.
			GameSave.LoadMap (Loadident);
		}
		mapNum.SetDFGCMap (map);
		cameraLook c = Camera.mainCamera.GetComponentInChildren<cameraLook>();
		yindong yd =  Juqing.GetComponentInChildren<yindong>();
		yd.player = new PackedSprite[4];
		SetBgTexture bg = gob.GetComponentInChildren<SetBgTexture>();
		UIManager.instance.uiCameras[0].camera.enabled = true;
		UIManager.instance.uiCameras[0].camera.gameObject.SetActiveRecursively(true);
		yindong.role = new Role[4];
		for(int j = 0;j<4;j++)
		{
			// Seat 0 gets false as the second argument and the other seats true. Every role starts
			// with chushiMoney, which is also added to Role.Bank_Money.
			yindong.role[j]= new Role(j,(j==0?false:true), roleIndex[j],chushiMoney);
			Role.Bank_Money +=yindong.role[j].GetMoney();
		}
		//初始化角色第几次走时处理
		switch (chushiMosi)
		{
			case 0:
				//按顺序
				break;
			case 1:
				//随机
				break;
			case 2:
				//每个格子都有地皮
				for(int y =0;y<mapNum.mapGao;y++)
				{
					for(int x =0;x<mapNum.mapKuan;x++)
					{
						if(mapNum.DFGCmapGZ[y,x] ==1)
						{
							Role.dipiLevel[y,x] = 1;
							// Random.Range with integers excludes the upper bound, so each marked
							// cell gets an owner from 1 to 4.
							Role.dipiPlayer[y,x] = Random.Range(1,5);
						}
					}
				}
				break;
		}
		yd.initActor ();
		switch(gameModel)
		{
		case GameModel.NORMAL:
			Tishi.ts.brGameStart();
			GameSave.LoadNormalMapIndex();
			break;
		case GameModel.FREE:
			yindong.isJq = true;
			yindong.JqInit=jqzhi;
			Tishi.ts.brJq();
			break;
		case GameModel.CONTINUE:
			GameSave.Load(Loadident);
			break;
		}
		bg.SetTexture(map);
		c.init (yd);
		for (int j = 0; j < yd.player.Length; j++) 
		{
			yd.createActor (j, ACTORTYPE.ACTOR_ZHUJUE,roleIndex[j],gob);
			yd.xtx[j].controlIsEnabled = false;
			yd.xtx[j].SetState(roleIndex[j]);
		}
		if(gameModel != GameModel.CONTINUE)
		{
			yd.sjRoleXY();
		}else
		{
			for(int j = 0; j < yd.player.Length; j++)
			{
				// Each saved player is placed over its map cell, 40 units up and 2 units nearer in
				// z. yd.x and yd.y are set once, from the current player.
				int k = mapNum.DFGCmapSz[yindong.role[j].x,yindong.role[j].y];
				yd.AirVector3.Set(yd.map[k].transform.position.x,
				                 yd.map[k].transform.position.y + 40f,
				                 yd.map[k].transform.position.z-2f);
				yd.player[j].transform.position = yd.AirVector3;
				if(j==0)
				{
					yd.x = yindong.role[yindong.indexPlayer].x;
					yd.y = yindong.role[yindong.indexPlayer].y;
				}
			}
		}
		

		Juqing.BringIn("DFGC");
		PlayPanelControl.ppc.isOpen = true;
	}
	//加入地图Perface
	IEnumerator  load()
	{
		gob = (GameObject)Instantiate(Resources.Load("DFGC") as GameObject, GameObject.Find("JuqingManager").transform.position, Quaternion.identity);
		gob.name = "DFGC";
		gob.transform.parent = Juqing.transform;
		Role.Juqing = Juqing;
		initData ();
		yield return gob;
	}
}
