/*
 * Chooses one of five story-mode stages before loading. Start reads saved progress into JqMap and
 * gives every cj entry above it state 1. Each cjNbutton acts only when JqMap has reached its
 * stage; it then sets JqNum, initMap and the fixed money and mode from row JqNum of moneyAndmosi,
 * and moves the arrow jiantou over cj[JqNum]. "next button" writes these values and the stage's
 * roles from duihuaText.jqRole into Loading, then brings in the Loading panel. JqNum is static, so
 * the last stage chosen carries over between visits, and setting isInit makes Update redraw the
 * lock states.
 */
using UnityEngine;

public class selectmap : MonoBehaviour
{

    public UIPanelManager ui;
    public UIPanelManager um;
    public UIBtnChangePanel back;
    //更改地图选择界面
    public UIButton nextBtn;          //开始游戏按钮
    public int initMap = 0;           //地图索引
    public int initMoney = 0;         //本金
    public int initMosi = 0;          //模式

    public PackedSprite jiantou;

    /// <summary>
    /// Current stage, 0 to 4. It is the row of moneyAndmosi, the index into cj and the value handed
    /// to Loading.jqzhi.
    /// </summary>
    public static int JqNum=0;
    public static bool isInit=false;

    //建地图的按钮组
    public UIStateToggleBtn[] cj;
    //建地图按钮
    public UIButton[] cjBtn;

    //本金按钮和模式按钮 显示状态用的
    public UIStateToggleBtn moneyXS, mosiXS;
    //剧情模式可用地图
    public static int JqMap = 0;

    //剧情模式下特定的金额，模式
    //   moneyAndmosi[2,0], 剧情第三个 本金
    //   moneyAndmosi[2,1], 剧情第三个 模式
    public int[,] moneyAndmosi = new int[,] { { 2, 0 }, { 2, 1 }, { 0, 2 }, { 1, 0 }, { 1, 2 } };
    // Use this for initialization
    void Start()
    {
        JqMap = GameSave.LoadJqMap();
        jiantou.transform.position = new Vector3(cj[0].transform.position.x, cj[0].transform.position.y + 40, cj[0].transform.position.z - 10);
        moneyXS.controlIsEnabled = false;
        mosiXS.controlIsEnabled = false;
        moneyXS.SetState(moneyAndmosi[JqNum, 0]);
        mosiXS.SetState(moneyAndmosi[JqNum, 1]);
        initMoney = moneyAndmosi[JqNum, 0];
        initMosi = moneyAndmosi[JqNum, 1];
        //剧情模式下的地图初始化
        initMap = 2;
        // Stages at or below JqMap keep whatever state they had here; only the isInit pass in
        // Update sets them back to 0.
        for (int i = 0; i < cj.Length; i++)
        {
            if (i > JqMap)
            {
                cj[i].SetState(1);
            }
        }

        foreach (var obj in cjBtn)
        {
            obj.SetValueChangedDelegate(listener);
        }
        back.SetValueChangedDelegate(listener);
        nextBtn.SetValueChangedDelegate(listener);
    }

    // Update is called once per frame
    void Update()
    {
        // isInit is cleared after one pass, so each time it is set it triggers a single redraw.
        if (isInit)
        {
            for (int i = 0; i < cj.Length; i++)
            {
                if (i > JqMap)
                {
                    cj[i].SetState(1);
                }
                else
                {
                    cj[i].SetState(0);
                }
            }
            isInit = false;
        }
    }
    void listener(IUIObject uiobj)
    {
        MusicManager.MM.PlayNOPlayingAudio(MusicManager.MM.iTouch);
        switch (uiobj.name)
        {
            case "back button":
                ui.BringIn("MainMenu");
                um.BringIn("NewGame button");
                gundongText.isMain = true;
                menu.isMoshi = false;
                initMoney = moneyAndmosi[JqNum, 0];
                initMosi = moneyAndmosi[JqNum, 1];
                jiantou.transform.position = new Vector3(cj[JqNum].transform.position.x, cj[JqNum].transform.position.y + 40, cj[JqNum].transform.position.z - 10);
                // Recovers the map from the stage: stages 0, 1 and 2 map to maps 2, 1 and 0, while
                // stages 3 and 4 keep their number. So JqNum 1 gives 2 - 1 = 1, the same value
                // cj2button sets.
                initMap = JqNum < 3 ? 2 - JqNum : JqNum;
                break;
            case "cj1button":
                // Stage n opens once JqMap is at least n. This button is stage 2, hence JqMap > 1;
                // cj3button is stage 0 and is open whenever JqMap is non-negative. This is the
                // same rule the lock states in Start and Update use.
                if (JqMap > 1)
                {
                    JqNum = 2;
                    initMap = 0;
                    jiantou.transform.position = new Vector3(cj[JqNum].transform.position.x, cj[JqNum].transform.position.y + 40, cj[JqNum].transform.position.z - 10);
                    initMoney = moneyAndmosi[JqNum, 0];
                    initMosi = moneyAndmosi[JqNum, 1];
                    moneyXS.SetState(initMoney);
                    mosiXS.SetState(initMosi);
                }
                break;
            case "cj2button":
                if (JqMap > 0)
                {
                    JqNum = 1;
                    initMap = 1;
                    jiantou.transform.position = new Vector3(cj[JqNum].transform.position.x, cj[JqNum].transform.position.y + 40, cj[JqNum].transform.position.z - 10);
                    initMoney = moneyAndmosi[JqNum, 0];
                    initMosi = moneyAndmosi[JqNum, 1];
                    moneyXS.SetState(initMoney);
                    mosiXS.SetState(initMosi);
                }
                break;
            case "cj3button":
                if (JqMap >= 0)
                {
                    JqNum = 0;
                    initMap = 2;
                    jiantou.transform.position = new Vector3(cj[JqNum].transform.position.x, cj[JqNum].transform.position.y + 40, cj[JqNum].transform.position.z - 10);
                    initMoney = moneyAndmosi[JqNum, 0];
                    initMosi = moneyAndmosi[JqNum, 1];
                    moneyXS.SetState(initMoney);
                    mosiXS.SetState(initMosi);
                }
                break;
            case "cj4button":
                if (JqMap > 2)
                {
                    JqNum = 3;
                    initMap = 3;
                    jiantou.transform.position = new Vector3(cj[JqNum].transform.position.x, cj[JqNum].transform.position.y + 40, cj[JqNum].transform.position.z - 10);
                    initMoney = moneyAndmosi[JqNum, 0];
                    initMosi = moneyAndmosi[JqNum, 1];
                    moneyXS.SetState(initMoney);
                    mosiXS.SetState(initMosi);
                }
                break;
            case "cj5button":
                if (JqMap > 3)
                {
                    JqNum = 4;
                    initMap = 4;
                    jiantou.transform.position = new Vector3(cj[JqNum].transform.position.x, cj[JqNum].transform.position.y + 40, cj[JqNum].transform.position.z - 10);
                    initMoney = moneyAndmosi[JqNum, 0];
                    initMosi = moneyAndmosi[JqNum, 1];
                    moneyXS.SetState(initMoney);
                    mosiXS.SetState(initMosi);
                }
                break;
            case "next button":
                //保存剧情中的地图选择，金钱选择，模式选择
                Loading.map = initMap;
                Loading.chushiMoney = initMoney;
                Loading.chushiMosi = initMosi;
                Loading.index = 1;
                // Story loads are marked GameModel.FREE, whereas the free-play panel sets
                // GameModel.NORMAL.
                Loading.gameModel = GameModel.FREE;
                //保存剧情中人物模式
                Loading.jqzhi = JqNum;
                for (int i = 0; i < Loading.roleIndex.Length; i++)
                {
                    // Roles come from the fixed table row for the stage, not from the team picked
                    // on the character panel.
                    Loading.roleIndex[i] = duihuaText.jqRole[JqNum, i];
                }
                ui.BringIn("Loading");
                // After leaving, the panel is reset to the stage's defaults the same way the back
                // button does, so a return visit starts consistent.
                initMoney = moneyAndmosi[JqNum, 0];
                initMosi = moneyAndmosi[JqNum, 1];
                jiantou.transform.position = new Vector3(cj[JqNum].transform.position.x, cj[JqNum].transform.position.y + 40, cj[JqNum].transform.position.z - 10);
                initMap = JqNum < 3 ? 2 - JqNum : JqNum;
                break;
        }
    }
}
