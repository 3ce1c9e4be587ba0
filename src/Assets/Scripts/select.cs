/*
 * Lets the player pick a four-member team from nine characters. Start binds the buttons, marks all
 * team slots empty with state 9 and finds the portraits named "0" to "9" into pz, which Update
 * needs. Update turns a clicked portrait into indexRenwu, shuffles for 30 frames when portrait 9
 * is clicked, moves the frame xzk onto the choice and shows its name, description and attributes.
 * listener adds distinct picks to arrayRole and, once four are picked, "next button" copies them
 * into Loading.roleIndex.
 */
using UnityEngine;

public class select : MonoBehaviour
{
    public UIPanelManager ui;
    public UIPanelManager um;
    //两个确定按钮
    public UIButton next;          //开始游戏按钮
    public UIButton sel;           //去选择按钮
    //副返回按钮
    public UIButton back;
    //UIStateToggleBtn
    public UIStateToggleBtn renwu;
    public UIStateToggleBtn[] player;
    public UIStateToggleBtn xinyunNLZ;    //描述性状态按钮  （幸运）
    public UIStateToggleBtn xingdongNLZ;  //描述性状态按钮 （行动）
    public UIStateToggleBtn xueshiNLZ;    //描述性状态按钮 （学识）
    public UIStateToggleBtn miaosuText;
    //新增人物名称 状态按钮
    public UIStateToggleBtn[] playName;
    //用于房间中人物选择界面，更改人物时候的用到的人物索引
    public static int indexRenwu = 0;
    //队伍的索引，最后赋值给loading
    public static int[] arrayRole = new int[4] { -1, -1, -1, -1 };

    private GameObject[] pz = null;

    public Transform xzk;
    //描述性在人物属性中的分配
    //0代表幸运，1代表行动，2代表学识
    private int[,] arrayNLZ = new int[,] { { 0, 1, 5 }, { 2, 1, 3}, { 1, 3, 4 }, { 2, 1, 0 }, { 0, 1, 5 }, 
                                           { 0, 1, 5 }, { 2, 1, 4 }, { 2, 2, 5 }, { 5, 3, 3 } };
    private Ray ray;
    private RaycastHit hit;
    //随机人物table选择
    private int timerRandom = 0;
    private bool isRandom = false;
    //队伍人物选择表的索引
    private int index = 0;

    // Use this for initialization
    void Start()
    {
        back.SetValueChangedDelegate(listener);
        next.SetValueChangedDelegate(listener);
        sel.SetValueChangedDelegate(listener);
        
        //初始化状态
        for (int i = 0; i < player.Length; i++)
        {
            // The loop is bounded by player.Length, so playName needs at least as many entries.
            playName[i].SetState(9);
            playName[i].controlIsEnabled = false;
            player[i].SetState(9);
            player[i].controlIsEnabled = false;
        }

        pz = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            // Tagging each portrait "Select" lets the raycast in Update accept clicks on it, and
            // int.Parse there relies on these numeric names.
            pz[i] = GameObject.Find("MainMenuManager/Select panel/" + i);
            pz[i].tag = "Select";
        }
        renwu.controlIsEnabled = false;
        miaosuText.controlIsEnabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (pz[0] != null)
        {
            xzk.tag = "Select";
            xzk.position = new Vector3(pz[indexRenwu].transform.position.x, pz[indexRenwu].transform.position.y, xzk.position.z);
        }
        
        if (Input.GetMouseButtonDown(0) && !isRandom)
        {
            ray = Camera.mainCamera.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit, 10000))
            {
                // A click on anything else returns out of Update, which skips the display refresh
                // for that frame.
                if (hit.transform.tag != "Select")
                    return;
                string s = hit.transform.name;
                indexRenwu = int.Parse(s);
                // Index 9 is the random portrait. The isRandom block below runs in the same frame
                // and replaces it with 0 to 8 before the arrayNLZ lookup, and further clicks are
                // ignored until the shuffle ends.
                if (indexRenwu == 9)
                {
                    isRandom = true;
                }
            }
        }
        if (isRandom)
        {
            if (timerRandom < 30)
            {
                // Random.Range with ints excludes 9, so each frame picks 0 to 8, and the last of
                // the 30 picks is the one left selected.
                indexRenwu = Random.Range(0, 9);
                timerRandom++;
            }
            else
            {
                timerRandom = 0;
                isRandom = false;

            }
        }

        //描述性
        miaosuText.SetState(indexRenwu);
        //人物名称
        renwu.SetState(indexRenwu);
        //属性
        xinyunNLZ.SetState(arrayNLZ[indexRenwu, 0]);
        xingdongNLZ.SetState(arrayNLZ[indexRenwu, 1]);
        xueshiNLZ.SetState(arrayNLZ[indexRenwu, 2]);
    }
    void renwuTest(IUIObject obj)
    {
        UIStateToggleBtn state = (UIStateToggleBtn)obj;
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
                index = 0;
                // Back discards all picks. The loop is bounded by Loading.roleIndex.Length, so
                // playName, player and arrayRole must be at least that long.
                for (int i = 0; i < Loading.roleIndex.Length; i++)
                {
                    Loading.roleIndex[i] = 0;
                    playName[i].SetState(9);
                    player[i].SetState(9);
                    arrayRole[i] = -1;
                }
                break;
            case "next button":
                if (index >= 4)
                {
                    ui.BringIn("select ziyou map panel");
                    for (int i = 0; i < Loading.roleIndex.Length; i++)
                    {
                        Loading.roleIndex[i] = arrayRole[i];
                        playName[i].SetState(9);
                        player[i].SetState(9);
                        index = 0;
                        arrayRole[i] = -1;
                    }
                }
                break;
            case "select button":
                if (index < 4)
                {
                    // others counts the slots that do not hold indexRenwu, and only a character
                    // absent from all four slots reaches 4. With arrayRole {3,-1,-1,-1} and
                    // indexRenwu 3 the count is 3, so the duplicate is refused.
                    int others = 0;
                    for (int kk = 0; kk < arrayRole.Length; kk++)
                    {
                        if (arrayRole[kk] != indexRenwu)
                        {
                            others++;
                        }
                    }
                    if (others == 4)
                    {
                        playName[index].SetState(indexRenwu);
                        player[index].SetState(indexRenwu);
                        arrayRole[index] = indexRenwu;
                        index++;
                    }
                }
                break;
        }
    }
}
