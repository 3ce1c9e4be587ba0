/*
 * Fills the help and about texts, and lets menu swap which of them the Help panel's scroll list
 * shows, through the static instance hh. The back button returns to the main menu, or to a running
 * game when lastJiemian is nonzero.
 */
using UnityEngine;
public class help : MonoBehaviour {
	public UIPanelManager ui;
	public UIBtnChangePanel back;
	public static help hh;
	public static UIScrollList gundong;
	public UIListItem helpI;
	public UIListItem aboutI;
	public SpriteText helpText;
	public SpriteText aboutText;
	public static SpriteText HelpAndAbout;
	/// <summary>
	/// Any nonzero value sends the back button into the in-game branch.
	/// </summary>
	public static int lastJiemian;

	public static string HelpText = "游戏介绍:本游戏是一款大富翁式棋盘游戏,游戏包含多种捣蛋道具及新颖的知识竞猜系统,并融入校园主题元素,以熙为主角,讲述熙在四处游历的过程中,与老师及班上同学斗智斗勇的一段奇妙的逃学历程.操作帮助:触摸选项按键进行选择;回合开始前,触摸当前拥有道具进行使用;当人物移动至转角时,根据提示触摸方向按键选择前进方向;当移动至知识竞猜时,根据提出问题,触摸正确的答案按键进行选择.当移动至地产处时,可选择是/否进行地产收购;当移动至商店时,可购入所需的各类道具当移动至银行时,可根据银行当前利率进行存/取款选择.";
		
	public static string AboutText = "客服电话：400-000-0000\n服务时间：工作日10:00-18:00";
	// Use this for initialization
	void Start () {
		hh = this;
		back.SetValueChangedDelegate (listener);
		helpText.Text = HelpText;
		aboutText.Text = AboutText;
		// Found by scene path, so the Help panel hierarchy must keep these names.
		gundong = GameObject.Find ("MainMenuManager/Help panel/Gundong").GetComponent<UIScrollList> ();
	}
	public void setHelpText(){
		// Clearing first keeps the list to a single item.
		gundong.ClearList (false);
		gundong.AddItem (helpI);
	}
	public void setAboutText(){
		gundong.ClearList (false);
		gundong.AddItem (aboutI);
	}
	void listener (IUIObject uiobj)
	{
		MusicManager.MM.PlayNOPlayingAudio(MusicManager.MM.iTouch);
		switch (uiobj.name) {
		case "back button":
			if(lastJiemian == 0){
				gundongText.isMain = true;
				ui.BringIn("MainMenu");
			}else{
				// Returning to the game: dismiss the panel, reset lastJiemian, leave time paused,
				// re-enable camera follow and the UI camera, then reopen the game menu.
				ui.Dismiss();
				lastJiemian = 0;
				Time.timeScale = 0;
				cameraLook.islook = true;
				UIManager.instance.uiCameras[0].camera.enabled = true;
				UIManager.instance.uiCameras[0].camera.gameObject.SetActiveRecursively(true);
				GameMenu.gm.GameMenuBringin();
			}
			break;
		case "up button":
			break;
		case "down button":
			break;
		default:
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {

	}
}
