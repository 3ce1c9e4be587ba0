/*
 * Sets up a free-play game. Arrow buttons step initMoney and initMosi within 0 to 2 and show them
 * through uiTgbtn[0] and uiTgbtn[1]. Five map buttons set initMap to 0 to 4 and move the arrow
 * jiantou above the matching cjTgbtn entry. "nextbutton" writes the three values to Loading with
 * GameModel.NORMAL and brings in the Loading panel. Back and next both reset money and mode to 0,
 * but only next resets the map to 2.
 */
using UnityEngine;

public class selectziyoumap : MonoBehaviour {
    public UIPanelManager ui;
    public UIButton[] buts;
    public UIStateToggleBtn[] uiTgbtn;
    //建地图显示按钮
    public Transform[] cjTgbtn;
    //窗口箭头指向按钮
    public PackedSprite jiantou;
    //资金加减按钮
    public int initMoney = 0;
    public int initMosi = 0;
    public int initMap = 0;

    // Use this for initialization
    void Start()
    {
        //加减本金按钮的调用
        foreach (var obj in buts)
        {
            // Every button in buts shares this listener, which tells them apart by their object
            // name.
            obj.SetValueChangedDelegate(listener);
        }
        // Both displays are disabled as controls; their state is changed only through SetState in
        // this script.
        uiTgbtn[0].controlIsEnabled = false;
        uiTgbtn[1].controlIsEnabled = false;
        uiTgbtn[0].SetState(0);
        uiTgbtn[1].SetState(0);
        initMap = 2;//默认是好运城
    }

    // Update is called once per frame
    void Update()
    {
    }
    void listener(IUIObject obj)
    {
        MusicManager.MM.PlayNOPlayingAudio(MusicManager.MM.iTouch);
        switch (obj.name)
        {
            case "backbuttton":
                ui.BringIn("Select panel");
                uiTgbtn[0].SetState(0);
                uiTgbtn[1].SetState(0);
                initMoney = 0;
                initMosi = 0;
                break;
            case "nextbutton":
                Loading.map = initMap;
                Loading.chushiMoney = initMoney;
                Loading.chushiMosi = initMosi;
                Loading.index = 1;
                Loading.gameModel = GameModel.NORMAL;
                ui.BringIn("Loading");
                uiTgbtn[0].SetState(0);
                uiTgbtn[1].SetState(0);
                initMoney = 0;
                initMosi = 0;
                initMap = 2;//默认是好运城
                break;
            case "initMoneybtn0":
                // Decrement, then clamp: at 0 the value goes to -1 and back to 0, so repeated
                // clicks stay in range. The increase buttons clamp at 2 the same way.
                initMoney--;
                initMoney = initMoney < 0 ? 0 : initMoney;
                uiTgbtn[0].SetState(initMoney);
                break;
            case "initMoneybtn1":
                initMoney++;
                initMoney = initMoney > 2 ? 2 : initMoney;
                uiTgbtn[0].SetState(initMoney);
                break;
            case "initMosibtn0":
                initMosi--;
                initMosi = initMosi < 0 ? 0 : initMosi;
                uiTgbtn[1].SetState(initMosi);
                break;
            case "initMosibtn1":
                initMosi++;
                initMosi = initMosi > 2 ? 2 : initMosi;
                uiTgbtn[1].SetState(initMosi);
                break;
            case "cj1button":
                initMap = 0;
                // The arrow is placed 40 units above the map's marker and 10 less on z; every map
                // uses the same offsets.
                jiantou.transform.position = new Vector3(cjTgbtn[0].position.x, cjTgbtn[0].position.y + 40, cjTgbtn[0].position.z - 10);
                break;
            case "cj2button":
                initMap = 1;
                jiantou.transform.position = new Vector3(cjTgbtn[1].position.x, cjTgbtn[1].position.y + 40, cjTgbtn[1].position.z - 10);
                break;
            case "cj3button":
                initMap = 2;
                jiantou.transform.position = new Vector3(cjTgbtn[2].position.x, cjTgbtn[2].position.y + 40, cjTgbtn[2].position.z - 10);
                break;
            case "cj4button":
                initMap = 3;
                jiantou.transform.position = new Vector3(cjTgbtn[3].position.x, cjTgbtn[3].position.y + 40, cjTgbtn[3].position.z - 10);
                break;
            case "cj5button":
                initMap = 4;
                jiantou.transform.position = new Vector3(cjTgbtn[4].position.x, cjTgbtn[4].position.y + 40, cjTgbtn[4].position.z - 10);
                break;

        }
    }
}
