/*
 * Runs the main menu. A three-slot carousel (MenuUP, Menubut, MenuDOWN) cycles through seven
 * entries with index 0–6. Pressing the middle slot opens the mode, continue, ranking, help or
 * about panels, toggles music, or asks to quit. The mode buttons set Loading.gameModel and open
 * map selection. Each save-slot button loads its slot only when GameSave reports that slot exists.
 * Update handles the Android back key and keeps music in step with isMusic.
 */
using UnityEngine;
public class menu : MonoBehaviour {
	public UIPanelManager ui;
	public UIPanelManager um;
	/// <summary>
	/// Maps a carousel position to the state its toggle button shows. Entry 5 is rewritten so it
	/// shows music on (5) or off.
	/// </summary>
	public static int[] arrayIndex = new int[]{0,1,2,3,4,5,7,6};
	public UIButton[] but;
	public UIPanel[] panel;
	public UIStateToggleBtn Menubut;
	public UIStateToggleBtn MenuUP;
	public UIStateToggleBtn MenuDOWN;
	public UIButton[] cundangBtn;
	public UIButton backButton0;
	public UIButton backButton1;
	public int index ;
	public static bool isMusic = true;
	public static bool isMoshi = false;

	void Start () {
		UIManager.instance.uiCameras[0].camera.enabled = false;
		UIManager.instance.uiCameras[0].camera.gameObject.SetActiveRecursively(false);	
		foreach(UIButton b in but){
			b.SetValueChangedDelegate(listener);
		}

			MenuUP.SetState(7);
			Menubut.SetState (0);
			MenuDOWN.SetState (1);

		Menubut.SetValueChangedDelegate(listener);
		MenuUP.SetValueChangedDelegate(listener);
		MenuDOWN.SetValueChangedDelegate(listener);


		backButton0.SetValueChangedDelegate(listener);
		backButton1.SetValueChangedDelegate(listener);
										// isMusic is set true here, so the branch below always
										// plays audioSP and marks entry 5 as on.
										isMusic =true;
		foreach(UIButton b in cundangBtn){
			b.SetValueChangedDelegate(listener);
		}
		um.BringIn("NewMenu");
		if(isMusic){
			arrayIndex[5] = 5;
			MusicManager.MM.PlayAudio(MusicManager.MM.audioSP);
		}
		else
		{
			arrayIndex[5] =8;
		}
	}
	void listener (IUIObject uiobj)
	{
		MusicManager.MM.PlayNOPlayingAudio(MusicManager.MM.iTouch);
		switch (uiobj.name) {
		case "menuUP":
			// Wraps 0 to 6; the neighbours are index − 1 (6 when index is 0) and (index + 1) % 7.
			// At index 6, up shows arrayIndex[5], the middle shows arrayIndex[6] and down shows
			// arrayIndex[0].
			if(index == 0){
				index = 6;
			}else{
				index--;
			}
			MenuUP.SetState (arrayIndex[(index==0)?6:index-1]);
			Menubut.SetState (arrayIndex[index]);
			MenuDOWN.SetState (arrayIndex[(index+1)%7]);
			break;
		case "menu":
			// Acts on the entry in the middle slot; Menubut is set again afterwards so a music
			// toggle shows at once.
			switch(index){
			case 5:
				if(arrayIndex[index] == 5){
					isMusic = false;
					arrayIndex[index] = 7;
				}else{
					isMusic = true;						
					MusicManager.MM.PlayAudio(MusicManager.MM.audioSP);
					arrayIndex[index] = 5;
				}
				break;
			case 0:
				isMoshi =true;
				um.BringIn("mo shi");
				break;
			case 1:
				isMoshi = true;
				um.BringIn("Continue");
				break;
			case 2:
				gundongText.isMain = false;
				// Loads the ranking saved with 9 (as Tishi.putongYing does) into top.tp before the
				// Top panel opens.
				paihang[] phlist = GameSave.LoadPaiHange(9);
				top.tp.ph = phlist;
				top.tp.setTopHD();
				for(int i =0;i<phlist.Length;i++){
					Debug.Log(phlist[i].money);
				}
				ui.BringIn("Top panel");
				break;
			case 3:
				gundongText.isMain = false;
				help.hh.setHelpText();
				ui.BringIn("Help panel");
				break;
			case 4:
				gundongText.isMain = false;
				help.hh.setAboutText();
				ui.BringIn("Help panel");
				break;
			case 6:
				MainTishi.mt.brQuitTishi();
				break;
			}
			Menubut.SetState (arrayIndex[index]);
			break;
		case "menuDOWN":
			index++;
			index %= 7;
			MenuUP.SetState (arrayIndex[(index==0)?6:index-1]);
			Menubut.SetState (arrayIndex[index]);
			MenuDOWN.SetState (arrayIndex[(index+1)%7]);
			break;
		case "up button":
			// Ignored while isMoshi marks the mode or continue panel as open; backButton0/1 clear
			// it.
			if(isMoshi){
				break;
			}else{
				if(index == 0){
					index = 6;
				}else{
					index--;
				}
				MenuUP.SetState (arrayIndex[(index==0)?6:index-1]);
				Menubut.SetState (arrayIndex[index]);
				MenuDOWN.SetState (arrayIndex[(index+1)%7]);	
			}
			break;
		case "down button":
			if(isMoshi){
				break;
			}else{
				index++;
				index %= 7;
				MenuUP.SetState (arrayIndex[(index==0)?6:index-1]);
				Menubut.SetState (arrayIndex[index]);
				MenuDOWN.SetState (arrayIndex[(index+1)%7]);
			}
			break;
		case "moshi0":
			gundongText.isMain = false;
			selectmap.isInit = true;
			selectmap.JqMap = GameSave.LoadJqMap();
			Loading.gameModel = GameModel.NORMAL;
			ui.BringIn("Select map panel");
			um.BringIn("NewMenu");
			break;
		case "moshi1":
			// FREE mode opens only once key "004" is 1, which threeCheckActivate stores; otherwise
			// brBuyMode is called.
			if(PlayerPrefs.GetInt("004",0) != 1)
			{
				MainTishi.mt.brBuyMode();
			}else{
				gundongText.isMain = false;
				Loading.gameModel = GameModel.FREE;
				ui.BringIn("Select panel");
				um.BringIn("NewMenu");
			}
			break;
		case "backButton0":
			um.BringIn("NewMenu");
			isMoshi = false;
			break;
		case "backButton1":
			um.BringIn("NewMenu");
			isMoshi = false;
			break;
		case "cundang0btn":
			// Loads only when LoadIsCundang reports a save; Loadident carries the slot number
			// (0–2) to Loading.
			if(GameSave.LoadIsCundang(0)>0){
			gundongText.isMain = false;
			Loading.index = 1;
			Loading.gameModel = GameModel.CONTINUE;
			Loading.Loadident = 0;
			ui.BringIn("Loading");
			}else{
				MainTishi.mt.brwuCundang();
			}
			break;
		case "cundang1btn":
			if(GameSave.LoadIsCundang(1)>0){
			gundongText.isMain = false;
			Loading.index = 1;
			Loading.gameModel = GameModel.CONTINUE;
			Loading.Loadident = 1;
			ui.BringIn("Loading");
			}else{
				MainTishi.mt.brwuCundang();
			}
			break;
		case "cundang2btn":
			if(GameSave.LoadIsCundang(2)>0){
			gundongText.isMain = false;
			Loading.index = 1;
			Loading.gameModel = GameModel.CONTINUE;
			Loading.Loadident = 2;
			ui.BringIn("Loading");
			}else{
				MainTishi.mt.brwuCundang();
			}
			break;
		default:
			break;
		}
	}
	void Update () {
		// GameObject.Find returns only active objects, so Escape asks to quit only while no active
		// object is named UICamera.
		if(Application.platform == RuntimePlatform.Android && 
		               Input.GetKeyDown(KeyCode.Escape)&&
		               GameObject.Find("UICamera") == null)
		               {
			MainTishi.mt.brQuitTishi();
		               }
		// Runs every frame: stops audio while music is off and sets GameMenu's MusicTgo to 0 when
		// music is on and 1 when it is off.
		if(!isMusic){
			MusicManager.MM.StopAudio();
		}
		if(isMusic){
			GameMenu.gm.MusicTgo.SetState(0);
		}
		else{
			GameMenu.gm.MusicTgo.SetState(1);
		}
	}
	/// <summary>
	/// Only an "ok" result sets key "004" to 1, which moshi1 checks.
	/// </summary>
	public void threeCheckActivate(string result){
		Debug.Log("result == " + result);
		if(result == "ok"){
			PlayerPrefs.SetInt("004",1);
		}
	}
}
