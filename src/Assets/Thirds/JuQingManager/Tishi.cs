/*
 * Shows prompt panels through uiTishi and drives the end-of-game sequence. Most prompt methods
 * play the prompt sound, set SJText and bring in a named panel. The end-of-round methods chain
 * through Invoke with delays: brGameStart leads to brChushou and then dim; brHuiheShu and
 * brTimeShu lead to brShu; brHuiheying and brTimeying lead to brYing. brShu and brYing call dim
 * and then either the story-mode exit (juqingShu/juqingYing) when Loading.gameModel is FREE, or
 * the ordinary exit (putongShu/putongYing) otherwise. Each exit hides the UI, destroys the board
 * object and brings in the Loading panel.
 */
using UnityEngine;
public class Tishi : MonoBehaviour {
	public UIPanelManager uiTishi;
	public UIPanelManager ui;
	public UIPanelManager UIman;
	/// <summary>
	/// Start sets this to the instance, so other classes can call these prompts statically.
	/// </summary>
	public static Tishi ts;
	public UIButton[] btn;
	public SpriteText SJText;

	void Start () {
		ts = this;
		foreach(UIButton b in btn)
		{
			b.SetValueChangedDelegate(listener);
		}
	}
	
	// Update is called once per frame
	void Update () {

	}
	public void brGouluTS(){

		MusicManager.MM.PlayAudio(MusicManager.MM.Prompt);
		uiTishi.BringIn("gouluTishi");
	}
	/// <summary>
	/// Type 0 means the card was applied, 1 means none is owned and 2 means one is already in use;
	/// any other value keeps the previous SJText and still shows the panel.
	/// </summary>
	public void brShangjinTS(int Type){
		MusicManager.MM.PlayAudio(MusicManager.MM.Prompt);
		if(Type == 0){
			SJText.Text ="成功使用赏金卡,答对问题后即可获得2倍金币奖励.";
		}else if (Type == 1){
			SJText.Text ="无赏金卡，使用失败.";
		}else if(Type == 2)
		{
			SJText.Text ="已经使用赏金卡.";
		}
		uiTishi.BringIn("ShangjinkaTishi");
	}
	public void brChakanTS(int Type){
		MusicManager.MM.PlayAudio(MusicManager.MM.Prompt);
		// Reuses the bounty-card panel with text from duihuaText.PropText, so Type must be a valid
		// index into that array.
		SJText.Text = duihuaText.PropText[Type];
		uiTishi.BringIn("ShangjinkaTishi");
	}
	public void BrBaoshikaTS(){
		MusicManager.MM.PlayAudio(MusicManager.MM.Prompt);
		SJText.Text ="无保释卡，使用失败.";
		uiTishi.BringIn("ShangjinkaTishi");
	}
	public void BrDCDH(){
		MusicManager.MM.PlayAudio(MusicManager.MM.Prompt);
		SJText.Text = "恭喜您！您成功获得3次无消耗强占他人地产机会.共剩余"+yindong.yind.DCDH+"次机会.";
		uiTishi.BringIn("ShangjinkaTishi");
	}
	public void BrZGZW(){
		MusicManager.MM.PlayAudio(MusicManager.MM.Prompt);
		uiTishi.BringIn("ZGZW");
	}
	public void brGameStart(){
		uiTishi.BringIn("GameStartPanel");
		// Invoke finds methods by name, so renaming brChushou, dim, brShu, brYing or the four exit
		// methods silently breaks these chains.
		Invoke("brChushou" , 1.5f);
	}
	public void brChushou(){
		uiTishi.BringIn("chushouPanel");
		Invoke("dim",1.5f);
	}
	public void brHuiheShu(){

		uiTishi.BringIn("huihePanel");
		Invoke("brShu",1.5f);
	}
	public void brHuiheying(){
		uiTishi.BringIn("huihePanel");
		Invoke("brYing",1.5f);
	}
	public void brPochang(){
		uiTishi.BringIn("pochangPanel");
		Invoke("dim",1.5f);
	}
	public void brShu(){
		uiTishi.BringIn("shuPanel");
		Invoke("dim",1.5f);
		if(Loading.gameModel ==GameModel.FREE){
			// Runs 0.5 s after dim has dismissed the lose panel.
			Invoke("juqingShu",2);
		}else{
			Invoke("putongShu",2);
		}
	}
	public void brTimeShu(){
		uiTishi.BringIn("TimePanel");
		Invoke("brShu",1.5f);
	}
	public void brTimeying(){
		uiTishi.BringIn("TimePanel");
		Invoke("brYing",1.5f);
	}
	public void brYing(){
		uiTishi.BringIn("yingPanel");
		// The win panel is dismissed after 1 s, but the exit waits 5 s.
		Invoke("dim",1);

		if(Loading.gameModel ==GameModel.FREE)
		{
			Invoke("juqingYing",5);
		}else{
			Invoke("putongYing",5);
		}
	}
	public void brJq(){
		uiTishi.BringIn("JqDuihua");
	}
	public void dim(){
		uiTishi.Dismiss();
	}
	public void juqingYing(){
		Camera.mainCamera.transform.position = new Vector3(0,0,-109.2925f);
		Loading.index = 3;
		UIman.Dismiss();
		uiTishi.Dismiss();
		Destroy(GameObject.Find("/JuqingManager/DFGC"));
		ui.BringIn("Loading");

		// Stops cameraLook from moving the main camera back onto a player after the reset above.
		cameraLook.islook = false;

		UIManager.instance.uiCameras[0].camera.enabled = false;
		UIManager.instance.uiCameras[0].camera.gameObject.SetActiveRecursively(false);	

		// Advances the story map only when the finished map equals JqNum, then wraps with %5 and
		// saves it; finishing map 4 gives 4 → 5 → 0.
		if(selectmap.JqMap == selectmap.JqNum){
			selectmap.JqMap ++;
		}

		selectmap.JqMap %= 5;

		GameSave.SaveJqMap();
		GameMenu.Cleardata();
	}
	public void juqingShu(){
		Camera.mainCamera.transform.position = new Vector3(0,0,-109.2925f);
		Loading.index = 3;
		UIman.Dismiss();
		uiTishi.Dismiss();
		Destroy(GameObject.Find("/JuqingManager/DFGC"));
		cameraLook.islook = false;
		ui.BringIn("Loading");
		UIManager.instance.uiCameras[0].camera.enabled = false;
		UIManager.instance.uiCameras[0].camera.gameObject.SetActiveRecursively(false);	
		GameMenu.Cleardata();
	}
	public void putongYing(){
		Camera.mainCamera.transform.position = new Vector3(0,0,-109.2925f);
		Loading.index = 2;
		Destroy(GameObject.Find("/JuqingManager/DFGC"));
		cameraLook.islook = false;
		ui.BringIn("Loading");
		UIman.Dismiss();
		uiTishi.Dismiss();
		UIManager.instance.uiCameras[0].camera.enabled = false;
		UIManager.instance.uiCameras[0].camera.gameObject.SetActiveRecursively(false);	
		// Records player 0's character, the map, total money and elapsed time as a ranking entry;
		// menu loads the ranking with the same 9.
		paihang tp = new paihang();
		tp.actor = yindong.role[0].roleIndex;
		tp.map = Loading.map;
		tp.money = yindong.role[0].GetPlayerZongMoney();
		tp.time = yindong.shijianStr;
		GameSave.SavePaiHange(tp, 9 );
		GameMenu.Cleardata();
	}
	public void putongShu(){
		Camera.mainCamera.transform.position = new Vector3(0,0,-109.2925f);
		Loading.index = 2;
		Destroy(GameObject.Find("/JuqingManager/DFGC"));
		cameraLook.islook = false;
		ui.BringIn("Loading");
		UIman.Dismiss();
		uiTishi.Dismiss();
		UIManager.instance.uiCameras[0].camera.enabled = false;
		UIManager.instance.uiCameras[0].camera.gameObject.SetActiveRecursively(false);	
		GameMenu.Cleardata();
	}
	/// <summary>
	/// All three buttons dismiss the prompt; GLbut also sets yindong.isOver.
	/// </summary>
	void listener(IUIObject obj) {
		switch(obj.name){
		case "SJbut":
			dim();
			break;
		case "ZGZWbut":
			dim();
			break;
		case "GLbut":
			dim();
			yindong.isOver =true;
			break;
		}
		
	}

}
