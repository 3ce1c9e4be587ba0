/*
 * Drives the in-game pause menu: Start registers the static gm, reads the save slot and wires each
 * button to a handler by its position in buttons. Handlers resume play, save to a rotating slot,
 * toggle music, open help or the store, and return to the main menu. Returning sets Loading.index
 * so Loading runs the main-menu transition, then Cleardata resets the static game state that
 * Loading.initData rebuilds for the next game.
 */
using UnityEngine;

public class GameMenu : MonoBehaviour {
	
    public SimpleSprite spriteBg;

    public UIButton[] buttons;
	public UIButton[] tsbutton;
    public UIPanelManager gameMenuMgr;
	public UIPanelManager UIman;

	//游戏说明界面
	public  UIPanel helpPanel;

	public UIPanel MainMenu;
	public UIPanel QuitPanel;

    public UIPanel gameMenu;

    public UIStateToggleBtn MusicTgo;
    public int ident;

	//临时存储游戏界面 如果游戏结束时“回到主菜单”时需要清除这个临时对象里面的数据
	public yindong yidong;

	public UIPanelManager uimanager;

	
	
	public AudioSource bgAudioSource;
	
	
	
	public static GameMenu gm; 

	// Use this for initialization
	void Start () {
        gm = this;
		ident = GameSave.LoadIdent();
		// Requires a JuqingManager object holding a yindong component in the scene.
		yidong = GameObject.Find("JuqingManager").GetComponent<yindong>();
		
        // The handler each button gets depends only on its position in the buttons array.
        buttons[0].SetValueChangedDelegate(btnContinue);
		
		buttons[1].SetValueChangedDelegate(btnSaveGame);
		
		buttons[2].SetValueChangedDelegate(btnMusic);
        
        buttons[3].SetValueChangedDelegate(btnHelp);

        buttons[4].SetValueChangedDelegate(btnToMain);
		
        buttons[5].SetValueChangedDelegate(btnQuit);
		
        buttons[6].SetValueChangedDelegate(btnQuitzi);
		
		foreach(UIButton b in tsbutton)
		{
			b.SetValueChangedDelegate(btnQuitzi);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    //进入menu
	public void GameMenuBringin()
	{
		gameMenuMgr.BringIn("GameMenuMain");
	}

	//退出menu
	public void GameMenuDismiss()
	{
		gameMenuMgr.Dismiss();
	}
    //继续
    private void btnContinue(IUIObject obj)
    {
    	MusicManager.MM.PlayAudio(MusicManager.MM.Options);
		Time.timeScale = 1f; 
		// Restarts each player's current animation and reopens the play timer, along with normal
		// time scale.
		for(int i = 0;i < yidong.player.Length;i++)
		{
			int index = yidong.player[i].CurAnimIndex; 
			yidong.player[i].PlayAnim (index);
		}
		PlayPanelControl.ppc.isOpen = true;
		gameMenuMgr.Dismiss();
    }
	
	/// <summary>
	/// Does the same steps without a UI object, for the purchase callback.
	/// </summary>
	private void btnContinue()
    {
    	MusicManager.MM.PlayAudio(MusicManager.MM.Options);
		Time.timeScale = 1f; 
		for(int i = 0;i < yidong.player.Length;i++)
		{
			int index = yidong.player[i].CurAnimIndex; 
			yidong.player[i].PlayAnim (index);
		}
		PlayPanelControl.ppc.isOpen = true;
		gameMenuMgr.Dismiss();
    }
    //保存
    private void btnSaveGame(IUIObject obj)
    {
    	MusicManager.MM.PlayAudio(MusicManager.MM.Prompt);
        gameMenuMgr.BringIn("SavePanel");
    }
    //音乐
    private void btnMusic(IUIObject obj)
    {
		MusicManager.MM.PlayAudio(MusicManager.MM.Options);
		// Turning music off only flips the flag here. Turning it on plays the track for
		// Loading.map 0 to 4, and any other map value plays none.
		if(menu.isMusic)
		{
			menu.arrayIndex[5] = 7;
			menu.isMusic = false;
		}else
		{
			menu.arrayIndex[5] = 5;
			menu.isMusic = true;
			switch(Loading.map)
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
		}
    }
    //帮助
    private void btnHelp(IUIObject obj)
    {
		// Disables the first UI camera and moves the main camera to a fixed position before the
		// help panel is brought in.
		cameraLook.islook = false;
		UIManager.instance.uiCameras[0].camera.enabled = false;
		UIManager.instance.uiCameras[0].camera.gameObject.SetActiveRecursively(false);
		Camera.mainCamera.transform.position = new Vector3(0f,0f,-109.2925f);



        MusicManager.MM.PlayAudio(MusicManager.MM.Options);
		help.hh.setHelpText ();
		Time.timeScale = 1f;
		help.lastJiemian = 1;
        uimanager.BringIn("Help panel");

        gameMenuMgr.Dismiss();
    }
    //退出到主菜单
    private void btnToMain(IUIObject obj)
    {
    	MusicManager.MM.PlayAudio(MusicManager.MM.Prompt);
        gameMenuMgr.BringIn("ToMainMenuPanel");
    }
    //退出游戏
    private void btnQuit(IUIObject obj)
    {
    	MusicManager.MM.PlayAudio(MusicManager.MM.Prompt);
        gameMenuMgr.BringIn("QuitPanel");
    }

	public void GameQuit()
	{
		MusicManager.MM.PlayAudio(MusicManager.MM.Prompt);
        gameMenuMgr.BringIn("QuitPanel");	
	}
	//标题菜单里面退出游戏
	private void btnQuitzi(IUIObject obj)
    {
		switch(obj.name){
		case "quit0":
			Application.Quit();
			break;
		case "quit1":
			gameMenuMgr.BringIn("GameMenuMain");
			break;
		case "save0":
			GameSave.Save(ident);
			GameSave.SaveIsCundang(ident);
			// Slots rotate through 0, 1 and 2: after saving to slot 2, ident becomes 3 % 3 = 0 and
			// is stored for the next save.
			ident = (ident += 1)%3;
			GameSave.SaveIdent(ident);
			gameMenuMgr.BringIn("SaveSuccessPanel");
			break;
		case "save1":
			gameMenuMgr.BringIn("GameMenuMain");
			break;
		case "tmm0":
			toMain();
			break;
		case "tmm1":
			gameMenuMgr.BringIn("GameMenuMain");
			break;
		case "QRbut":
			gameMenuMgr.BringIn("GameMenuMain");
			break;
		case "GameStore":
			gameMenuMgr.BringIn("GameStorePanel");
			break;
		case "GameStoreProp0":
			// isJifei blocks a second purchase prompt until oneCheckActivate or twoCheckActivate
			// clears it. The prompt only appears while the "002" preference is 0, which
			// oneCheckActivate sets to 1 on success.
			if(!isJifei){isJifei = true;
				if(PlayerPrefs.GetInt("002",0) == 0)
				{
					yykaddpropTip.ts.bringTipProp(0);
				}
				else
				{
					isJifei = false;
					Tishi.ts.BrZGZW();
				}
			}break;
		case "GameStoreProp1":
			if(!isJifei){isJifei = true;
				yykaddpropTip.ts.bringTipProp(1);
			}break;
		case "back":
			gameMenuMgr.BringIn("GameMenuMain");
			break;
		}
    }
    //清除数据
	public void toMain()
	{
		yindong.isGameEnd = true;
		Loading.index = 2;
		Time.timeScale = 1f; 
		gameMenuMgr.Dismiss();
		ClearInterface();
		// This must run before Cleardata, which nulls yindong.role.
		yidong.fxtishi.transform.position = yindong.role[0].waimark.transform.position;
		
		Destroy(GameObject.Find("/JuqingManager/DFGC"));
		uimanager.BringIn("Loading");
		cameraLook.islook = false;
		UIManager.instance.uiCameras[0].camera.enabled = false;
		UIManager.instance.uiCameras[0].camera.gameObject.SetActiveRecursively(false);
		Camera.mainCamera.transform.position = new Vector3(0f,0f,-109.2925f);
		
		Cleardata();
	}
	
	public static void ClearInterface()
	{
		gm.GameMenuDismiss();
		Tishi.ts.dim();
	}

	public static void Cleardata()
	{
		// Resets the static game state. The role entries and then the array itself are nulled, so
		// nothing may read yindong.role until Loading.initData creates new roles.
		yindong.yind.isUseProp = false;
		yindong.isTishi = false;
		yindong.isPd = false;
		yindong.JqInit = 0;
		yindong.isJq = false;
		yindong.sjType=-1;
		yindong.Interest_rate = 0f;
		for(int i = 0;i<yindong.role.Length;i++)
		{
			yindong.role[i]=null;
		}
		yindong.yind.isClick = false;
		yindong.yind.isSel = false;
		yindong.role= null;
		yindong.isOpen = false;
		yindong.Rounds = 1;
		yindong.isOver = false;
		yindong.run = 0;
		yindong.isGameEnd = false;
		yindong.isRun = false;
		yindong.indexPlayer = 0;
		PlayPanelControl.ppc.timeNum = 0;
		PlayPanelControl.ppc.isOpen = false;
		yindong.isDoubleMoney = false;
		yindong.isBaoxian = false;
		Role.dipiFeng = null;
		Role.dipiLevel = null;
		Role.dipiPlayer = null;
	}
	
	public bool isJifei =false;
	public void oneCheckActivate(string result){
	//移动金额活动
		isJifei = false;
		if(result =="ok"){
			// On "ok", the first role gets ten props and the one-time flag is stored. Either way
			// isJifei is cleared and the store panel is shown.
			for(int i =0;i<10;i++)
				yindong.role[0].sjAddProp();
        	PlayerPrefs.SetInt("002",1);
		
		}
        gameMenuMgr.BringIn("GameStorePanel");
	}
	
	public void twoCheckActivate(string result){
	//升查事件
		isJifei = false;
		// On "ok", play resumes and DCDH grows by 3; otherwise the store panel returns.
		if(result == "ok"){
			btnContinue();
			yidong.DCDH +=3;
        	Tishi.ts.BrDCDH();
		}else{
			gameMenuMgr.BringIn("GameStorePanel");
		}
	}
}
