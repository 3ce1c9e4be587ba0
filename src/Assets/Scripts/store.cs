/*
 * Runs the in-game prop shop. Start makes this instance the static sto, fills the scroll list with
 * the ten fixed props and caches the five random-prop containers. ResetMaiProp then loads maiProp
 * with the ten fixed ids plus one random id, whose container is appended to the list. A
 * goumaiButtonN click checks that prop's availability and role 0's money, stores the prop in
 * dianjiButtonNum and opens the shenji confirmation panel. addPropsj carries out a purchase and
 * marks the prop sold with -1, and AIaddProp buys for a role without the panel. Update mirrors
 * PropNum into the chen toggles every frame.
 */
using UnityEngine;

public class store : MonoBehaviour
{
    /// <summary>
    /// Set to the live instance in Start, so other scripts reach the shop through store.sto.
    /// </summary>
    public static store sto;
    public UIPanelManager UIMan;
    //taobao界面向shop买东西
    public UIPanel stroePanel;
    public UIButton[] stroebutton;
    public UIButton[] chakanbutton;
    //用于保存道具使用状况
    public UIStateToggleBtn[] chen;

    //战胜神州欲购买道具 提示 与实际提示 并不对等
    public UIPanel shenji;

    //道具购买列表 最开始用来存放
    public static string[] PropName = new string[15]
    { 
        "保释卡", "保险卡", "查封卡", "拆屋卡", "复仇卡", "飞弹卡", "购地卡", "龟速卡", "购物卡", 
        "嫁祸卡", "赏金卡", "神行卡", "五步卡", "涨价卡", "转向卡",
    };
    //物品的单价
    public static int[] moneyProp = new int[15]
    { 1500, 2500, 3500, 5000, 3000,  4000, 6000, 3000, 1000, 
        3000, 1000, 2000, 1500, 3000, 1500 
    };
    //随机道具
    public int[] sjProp = new int[5] { 1, 2, 4, 5, 7 };
    //固定道具
    public int[] gdProp = new int[10] { 0, 3, 6, 8, 9, 10, 11, 12, 13, 14 };

    /// <summary>
    /// One flag per prop id, 0 until addPropsj sets it to 1. ResetMaiProp clears it, and Update
    /// copies it into the chen toggles.
    /// </summary>
    public static int[] PropNum;
    //store maiProp 存储store 实物数组
    public static int[] maiProp;

    //更新商店道具数组
    public UIScrollList PropList;

    //随机道具显示列表
    public UIListItemContainer[] item;

    //保存点击购买的按键号针对PropName
    //兼容商神州界面 和 底层添加确定按键
    public static int dianjiButtonNum = -1;

    //神州商店加入道具的提示字符串
    public SpriteText shenjiText;

    public void Start()
    {
        //为store 声明单键
        sto = this;

        PropNum = new int[15];
        // The inspector values of item and stroebutton are replaced here: item becomes five empty
        // slots filled below, and stroebutton becomes every UIButton found under the Store panel.
        item = new UIListItemContainer[5];
        //绑定mainmenu内的神州store内的button全体
        stroebutton = GameObject.Find("UICamera/inGameManager/Store panel").GetComponentsInChildren<UIButton>();
        PropList = GameObject.Find("UICamera/inGameManager/Store panel").GetComponentInChildren<UIScrollList>();

        //将神州store 内的所有实物加入list  按照排列顺序
        for (int i = 0; i < 15; i++)
        {
            // This condition hard-codes the ids in sjProp, so only the ten gdProp props enter the
            // list here; the two arrays split ids 0 to 14 between them, and changing sjProp means
            // changing this test too.
            if (i != 1 && i != 2 && i != 4 && i != 5 && i != 7)
            {
                PropList.AddItem(GameObject.Find("UICamera/inGameManager/Store panel/item Con" + i));
            }
        }
        //将随机删除的道具放回
        for (int i = 0; i < sjProp.Length; i++)
        {
            //存储道具
            item[i] = GameObject.Find("UICamera/inGameManager/Store panel/item" + sjProp[i]).GetComponentInChildren<UIListItemContainer>();
        }

        //maiProp数组范围从神州store里面的道具数组
        maiProp = new int[11];
        // maiProp has eleven slots: ten fixed ids from gdProp and the random one in the last slot.
        // ResetMaiProp uses chen, PropNum, PropList, item and maiProp, so it has to run after all
        // of them are set. Unlike Update, it does not check chen for null.
        ResetMaiProp();
        foreach (var obj in stroebutton)
        {
            obj.SetValueChangedDelegate(listener);
        }
        for (int i = 0; i < chakanbutton.Length; i++)
        {
            chakanbutton[i].SetValueChangedDelegate(listener);
        }
    }

    void Update()
    {
        if (chen != null)
        {
            for (int k = 0; k < chen.Length; k++)
            {

                // k also indexes PropNum, so chen can have at most 15 entries.
                if (chen[k] != null)
                {
                    //根据道具存储情况 将数组数据同步
                    chen[k].SetState(PropNum[k]);
                }
            }
        }
    }
    //用于在战神购物开始前起到初始化的作用,主体时mainmenu的store
    public void ResetMaiProp()
    {
        for (int i = 0; i < chen.Length; i++)
        {
            //主要用来初始化口木
            chen[i].SetState(0);
        }
        // Stops one short so the last slot is left for the random prop.
        for (int i = 0; i < maiProp.Length - 1; i++)
        {
            //调用store 固定道具
            maiProp[i] = gdProp[i];
        }

        for (int i = 0; i < 15; i++)
        {
            PropNum[i] = 0;
        }
        //删除随机道具
        PropList.RemoveItem(10, false);
        //产生一个随机值 [0,4]
        int k = Random.Range(0, 5);
        // k from Random.Range(0, 5) is 0 to 4 and indexes both sjProp and item, so k = 2 puts prop
        // 4 in the last slot and appends its container. The RemoveItem(10) just before drops list
        // entry 10, which after the first reset is the random item the previous reset appended.
        maiProp[maiProp.Length - 1] = sjProp[k];
        PropList.AddItem(item[k]);
    }
    void listener(IUIObject uiobj)
    {
        switch (uiobj.name)
        {
            case "backButton":
                // Closing the shop also runs ResetMaiProp, which rerolls the random prop and
                // clears all sold marks.
                UIMan.Dismiss();
                //点击返回按钮，会清掉随机产生的物品 商店的商品会重置重新排列
                ResetMaiProp();
                yindong.isOver = true;
                break;
            //点购买销毁商店内东西 升级store里面的数组
            case "goumaiButton0":
                // An entry is buyable while its maiProp slot is not -1 and role 0 has strictly
                // more money than the price, so with exactly 1500 prop 0 is refused. Fixed props
                // check the slot holding their own id (prop 3 checks maiProp[1]), while props 1,
                // 2, 4, 5 and 7 all check slot 10.
                if (maiProp[0] > -1 && yindong.role[0].GetMoney() > moneyProp[0])
                {
                    //表示神州
                    yindong.sjType = 2;
                    // This only records the choice and opens the shenji panel; nothing is bought
                    // or charged here.
                    dianjiButtonNum = 0;
                    shenjiText.Text = "确定购买" + PropName[0] + "？需要使用" + moneyProp[0] + "元.";
                    MusicManager.MM.PlayAudio(MusicManager.MM.Prompt);
                    shenji.BringIn();
                }
                break;
            case "goumaiButton1":
                if (maiProp[10] > -1 && yindong.role[0].GetMoney() > moneyProp[1])
                {

                    yindong.sjType = 2;
                    dianjiButtonNum = 1;
                    shenjiText.Text = "确定购买" + PropName[1] + "？需要使用" + moneyProp[1] + "元.";
                    MusicManager.MM.PlayAudio(MusicManager.MM.Prompt);
                    shenji.BringIn();
                }
                break;
            case "goumaiButton2":
                if (maiProp[10] > -1 && yindong.role[0].GetMoney() > moneyProp[2])
                {

                    yindong.sjType = 2;
                    dianjiButtonNum = 2;
                    shenjiText.Text = "确定购买" + PropName[2] + "？需要使用" + moneyProp[2] + "元.";
                    MusicManager.MM.PlayAudio(MusicManager.MM.Prompt);
                    shenji.BringIn();
                }
                break;
            case "goumaiButton3":
                if (maiProp[1] > -1 && yindong.role[0].GetMoney() > moneyProp[3])
                {

                    yindong.sjType = 2;
                    dianjiButtonNum = 3;
                    shenjiText.Text = "确定购买" + PropName[3] + "？需要使用" + moneyProp[3] + "元.";
                    MusicManager.MM.PlayAudio(MusicManager.MM.Prompt);
                    shenji.BringIn();
                }
                break;
            case "goumaiButton4":
                if (maiProp[10] > -1 && yindong.role[0].GetMoney() > moneyProp[4])
                {

                    yindong.sjType = 2;
                    dianjiButtonNum = 4;
                    shenjiText.Text = "确定购买" + PropName[4] + "？需要使用" + moneyProp[4] + "元.";
                    MusicManager.MM.PlayAudio(MusicManager.MM.Prompt);
                    shenji.BringIn();
                }
                break;
            case "goumaiButton5":
                if (maiProp[10] > -1 && yindong.role[0].GetMoney() > moneyProp[5])
                {
                    yindong.sjType = 2;
                    dianjiButtonNum = 5;
                    shenjiText.Text = "确定购买" + PropName[5] + "？需要使用" + moneyProp[5] + "元.";
                    MusicManager.MM.PlayAudio(MusicManager.MM.Prompt);
                    shenji.BringIn();
                }
                break;
            case "goumaiButton6":
                if (maiProp[2] > -1 && yindong.role[0].GetMoney() > moneyProp[6])
                {

                    yindong.sjType = 2;
                    dianjiButtonNum = 6;
                    shenjiText.Text = "确定购买" + PropName[6] + "？需要使用" + moneyProp[6] + "元.";
                    MusicManager.MM.PlayAudio(MusicManager.MM.Prompt);
                    shenji.BringIn();
                }
                break;
            case "goumaiButton7":
                if (maiProp[10] > -1 && yindong.role[0].GetMoney() > moneyProp[7])
                {

                    yindong.sjType = 2;
                    dianjiButtonNum = 7;
                    shenjiText.Text = "确定购买" + PropName[7] + "？需要使用" + moneyProp[7] + "元.";
                    MusicManager.MM.PlayAudio(MusicManager.MM.Prompt);
                    shenji.BringIn();
                }
                break;
            case "goumaiButton8":
                if (maiProp[3] > -1 && yindong.role[0].GetMoney() > moneyProp[8])
                {

                    yindong.sjType = 2;
                    dianjiButtonNum = 8;
                    shenjiText.Text = "确定购买" + PropName[8] + "？需要使用" + moneyProp[8] + "元.";
                    MusicManager.MM.PlayAudio(MusicManager.MM.Prompt);
                    shenji.BringIn();
                }
                break;
            case "goumaiButton9":
                if (maiProp[4] > -1 && yindong.role[0].GetMoney() > moneyProp[9])
                {

                    yindong.sjType = 2;
                    dianjiButtonNum = 9;
                    shenjiText.Text = "确定购买" + PropName[9] + "？需要使用" + moneyProp[9] + "元.";
                    MusicManager.MM.PlayAudio(MusicManager.MM.Prompt);
                    shenji.BringIn();
                }
                break;
            case "goumaiButton10":
                if (maiProp[5] > -1 && yindong.role[0].GetMoney() > moneyProp[10])
                {

                    yindong.sjType = 2;
                    dianjiButtonNum = 10;
                    shenjiText.Text = "确定购买" + PropName[10] + "？需要使用" + moneyProp[10] + "元.";
                    MusicManager.MM.PlayAudio(MusicManager.MM.Prompt);
                    shenji.BringIn();
                }
                break;
            case "goumaiButton11":
                if (maiProp[6] > -1 && yindong.role[0].GetMoney() > moneyProp[11])
                {

                    yindong.sjType = 2;
                    dianjiButtonNum = 11;
                    shenjiText.Text = "确定购买" + PropName[11] + "？需要使用" + moneyProp[11] + "元.";
                    MusicManager.MM.PlayAudio(MusicManager.MM.Prompt);
                    shenji.BringIn();
                }
                break;
            case "goumaiButton12":
                if (maiProp[7] > -1 && yindong.role[0].GetMoney() > moneyProp[12])
                {

                    yindong.sjType = 2;
                    dianjiButtonNum = 12;
                    shenjiText.Text = "确定购买" + PropName[12] + "？需要使用" + moneyProp[12] + "元.";
                    MusicManager.MM.PlayAudio(MusicManager.MM.Prompt);
                    shenji.BringIn();
                }
                break;
            case "goumaiButton13":
                if (maiProp[8] > -1 && yindong.role[0].GetMoney() > moneyProp[13])
                {

                    yindong.sjType = 2;
                    dianjiButtonNum = 13;
                    shenjiText.Text = "确定购买" + PropName[13] + "？需要使用" + moneyProp[13] + "元.";
                    MusicManager.MM.PlayAudio(MusicManager.MM.Prompt);
                    shenji.BringIn();
                }
                break;
            case "goumaiButton14":

                if (maiProp[9] > -1 && yindong.role[0].GetMoney() > moneyProp[14])
                {
                    yindong.sjType = 2;
                    dianjiButtonNum = 14;
                    shenjiText.Text = "确定购买" + PropName[14] + "？需要使用" + moneyProp[14] + "元.";
                    MusicManager.MM.PlayAudio(MusicManager.MM.Prompt);
                    shenji.BringIn();
                }
                break;
            case "chakanButton0":
                // Each view button passes its own number, 0 to 14, to Tishi.
                Tishi.ts.brChakanTS(0);
                break;
            case "chakanButton1":

                Tishi.ts.brChakanTS(1);
                break;
            case "chakanButton2":

                Tishi.ts.brChakanTS(2);
                break;
            case "chakanButton3":

                Tishi.ts.brChakanTS(3);
                break;
            case "chakanButton4":

                Tishi.ts.brChakanTS(4);
                break;
            case "chakanButton5":

                Tishi.ts.brChakanTS(5);
                break;
            case "chakanButton6":

                Tishi.ts.brChakanTS(6);
                break;
            case "chakanButton7":

                Tishi.ts.brChakanTS(7);
                break;
            case "chakanButton8":

                Tishi.ts.brChakanTS(8);
                break;
            case "chakanButton9":

                Tishi.ts.brChakanTS(9);
                break;
            case "chakanButton10":

                Tishi.ts.brChakanTS(10);
                break;
            case "chakanButton11":

                Tishi.ts.brChakanTS(11);
                break;
            case "chakanButton12":

                Tishi.ts.brChakanTS(12);
                break;
            case "chakanButton13":

                Tishi.ts.brChakanTS(13);
                break;
            case "chakanButton14":

                Tishi.ts.brChakanTS(14);
                break;
        }
    }
    /// <summary>
    /// Buys prop propindex for role index. The price is added to Role.Bank_Money and passed to that
    /// role's jianqian after addProp and arrayPropPl. Every maiProp slot equal to propindex becomes
    /// -1, which fails that buy button's check: buying prop 3 clears maiProp[1], and buying the
    /// random prop clears slot 10 for all five random buttons.
    /// </summary>
    public void addPropsj(int index, int propindex)
    {
        Role.Bank_Money += moneyProp[propindex];
        //神州商店里存储的状态 只判断销毁
        PropNum[propindex] = 1;
        yindong.role[index].addProp(propindex);
        yindong.role[index].arrayPropPl();
        yindong.role[index].jianqian(moneyProp[propindex]);

        //shenziStore -1 为销毁
        for (int i = 0; i < maiProp.Length; i++)
        {
            if (maiProp[i] == propindex)
            {
                maiProp[i] = -1;
            }
        }
    }
    //AI超级版
    public void AIaddProp(int index,int suliang)
    {
        // Each of the suliang draws picks a slot from 0 to 9, because the exclusive upper bound
        // leaves out the random slot, so fixed props can repeat and are not marked sold. The
        // random prop is then always bought once as well, its slot is set to -1, and ResetMaiProp
        // rerolls the shop.
        for (int i = 0; i < suliang; i++)
        { 
            int j = Random.Range(0, maiProp.Length - 1);
            //store里面就一个 固定+随机 就只能出现一个的
            yindong.role[index].addProp(maiProp[j]);
            yindong.role[index].arrayPropPl();
            yindong.role[index].jianqian(moneyProp[maiProp[j]]);
            Role.Bank_Money += moneyProp[maiProp[j]];
        }
        yindong.role[index].addProp(maiProp[maiProp.Length-1]);
        yindong.role[index].arrayPropPl();
        yindong.role[index].jianqian(moneyProp[maiProp[maiProp.Length-1]]);
        Role.Bank_Money += moneyProp[maiProp[maiProp.Length - 1]];
        maiProp[maiProp.Length - 1] = -1;
        ResetMaiProp();
    }
}
