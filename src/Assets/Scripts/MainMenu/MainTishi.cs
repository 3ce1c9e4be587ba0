/*
 * Shows main-menu popups through mtsui and routes every button in tsBut to listener, which acts by
 * button name: quit, dismiss, or request a purchase. The purchase button dismisses the popup right
 * after starting billing, without waiting for a result.
 */
using UnityEngine;
public class MainTishi : MonoBehaviour {
	public UIPanelManager mtsui;
	
	public static MainTishi mt;
	
	public UIButton[] tsBut;
	
	
	// Use this for initialization
	void Start () {
		mt = this;
		foreach(UIButton b in tsBut)
		{
			b.SetValueChangedDelegate(listener);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void brQuitTishi()
	{
		mtsui.BringIn("Quit Panel");
	}
	
	public void brwuCundang()
	{
		mtsui.BringIn("wucundangPanel");
	}
	
	public void brBuyMode()
	{
		mtsui.BringIn("Buy Panel");
	}
	
	public void dim()
	{
		mtsui.Dismiss();
	}
	
	private void listener(IUIObject uiobj){
		switch(uiobj.name)
		{
		case "quitTS button0":
			Application.Quit();
			break;
		case "quitTS button1":
			dim();
			break;
		case "qrTS button0":
			dim();
			break;
		case "buyTS button0":
			CmBillingAndroid.Instance.DoBilling("04",1,"MainMenu","threeCheckActivate");
			dim();
			break;
		case "buyTS button1":
			dim();
			break;
		}
	}
}
