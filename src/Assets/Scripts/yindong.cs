/*
 * Runs the turn loop of a four-piece board game on a tile grid, where role[0] is steered by the
 * player through on-screen buttons and the other roles decide for themselves. initActor builds one
 * sprite per non-empty cell of the mapNum grid and records which sprite index belongs to which
 * cell, and sjRoleXY then drops each piece on a random tile. Update works as a frame-driven state
 * machine over shared flags: ClickSZ rolls and sets isClick, the end of the dice animation sets
 * isRun, each frame tweens the piece toward the next tile that Fx allows, and after run steps
 * gzShijian resolves the landing tile with isSel set. A tile settled at once passes the turn
 * inside gzShijian; one that opens a panel waits for listener to set isOver, and Update then
 * advances indexPlayer and, when it wraps to 0, the round, the interest and the seal countdowns.
 * Moshixianzhi and bijiaoMoney are checked every frame to decide whether the game has ended and
 * who won.
 */
using UnityEngine;
using System;

public class yindong : MonoBehaviour
{

    /// <summary>
    /// Scratch vector shared by initActor, Update and UsePropTX: each caller Sets it and then
    /// copies it into a transform straight away, so its value only means something on the line
    /// right after a Set.
    /// </summary>
    public Vector3 AirVector3 = new Vector3();
    public float smoothTime = 0.3f;
    private Vector3 velocity = Vector3.zero;
    /// <summary>
    /// Movement speed in world units per second, multiplied by low and Time.deltaTime in the tween.
    /// At 60 fps with low = 1 that is about 1.83 units per frame, so a 105-unit horizontal step
    /// takes roughly 57 frames.
    /// </summary>
    private float speed = 110;
    private float low = 1;


    /// <summary>
    /// Assigned to the live instance in Start, so this static field is only usable once Start has
    /// run.
    /// </summary>
    public static yindong yind;
    public UIPanelManager UIman;
    public UIPanel TiMuPanel;
    public UIPanel fxtishi;
    public UIPanel bank;
    public UIPanel prison;
    public SpriteText prisonLable;
    public UIPanel shop;
    public UIPanel question;
    public UIPanel cunkuan;
    public UIPanel qukuan;
    public UIPanel shenji;
    public UIPanel tishi;
    public SpriteText tishiLable;
    /// <summary>
    /// While true, Update only shows the current dialogue line and skips all turn logic; jqMonitor
    /// clears it after the last line.
    /// </summary>
    public static bool isJq;

    /// <summary>
    /// Always a fraction from Range(5, 21) / 1000, so between 0.005 and 0.020; lilv shows it
    /// multiplied by 100, giving 0.5 to 2.
    /// </summary>
    public static float Interest_rate = 0;//存款利率
    public UIStateToggleBtn tishiTupian;
    public SpriteText cunkuanlabel;
    public SpriteText qukuanlabel;


    public GameObject[] Actors;
    public UIButton[] sz;
    public PackedSprite[] player;
    public PackedSprite szdh;
    public PackedSprite shenjidh;
    public UIStateToggleBtn szbut;
    public UIStateToggleBtn[] Fxsz;
    public UIStateToggleBtn[] xtx;
    public UIStateToggleBtn dtx;
    public UIPanel Store;
    public store storesl;

    public GameObject[] map;
    private UIStateToggleBtn[] dipi;
    private GameObject[] shangdiantu;
    private GameObject[] CSW;
    private UIStateToggleBtn[] biaojiTX;

    public UIStateToggleBtn JqRole;
    public UIButton JqButton;
    public SpriteText JqLabel;
    /// <summary>
    /// Row b holds the grid row and column of CSW[b], filled in initActor and read by biaojixiaoshi
    /// to hide the marker under a piece.
    /// </summary>
    private int[,] arrayCSW;

    //roles[0]默认为玩家，其余角色为ai
    public static Role[] role;
    public GameMenu gamemenu;

    /// <summary>
    /// Amount chosen in the deposit or withdraw panel, moved in steps of 1000 and clamped by the
    /// panel buttons; reset to 0 after each confirmed deposit or withdrawal.
    /// </summary>
    private int cunkuanshu = 0;

    public static bool isOpen = false;
    /// <summary>
    /// Index of the line being shown inside dialogue sequence JqInit; jqMonitor advances it and
    /// sets it back to 0 when the sequence ends.
    /// </summary>
    private int dqJq = 0;

    /// <summary>
    /// Which neighbours of the current tile may be entered next. Fx sets them, and the direction
    /// buttons or the random choice clear all but one before the piece steps.
    /// </summary>
    private bool isUp = false;
    private bool isDown = false;
    private bool isRight = false;
    private bool isLeft = false;

    /// <summary>
    /// Count of open directions found this frame; it is reset to 0 after each use, so it only
    /// reflects the current frame.
    /// </summary>
    private int fxs = 0;
    /// <summary>
    /// Tiles already walked in the current move; the move ends when it reaches run.
    /// </summary>
    private int cishu = 0;

    /// <summary>
    /// True from the moment a piece stops until its landing event is finished, and it blocks
    /// rolling and prop use. Prop 8 also sets it so the store panel holds the turn.
    /// </summary>
    public bool isSel = false;
    private int randomChushen;
    /// <summary>
    /// Guards the once-per-move call to ZhuProp at the start of a move; it is cleared when the move
    /// ends and when the turn passes.
    /// </summary>
    private bool isInitXY = false;
    /// <summary>
    /// Set once the random direction for an AI piece at a fork has been accepted, and cleared when
    /// a step finishes.
    /// </summary>
    private bool isQuerenFx = false;
    private int randomFx;
    /// <summary>
    /// Current mover's grid row (x) and column (y), the indices used in DFGCmapSz[x, y]; moving
    /// down adds 1 to x and moving right adds 1 to y. They are copied from role[indexPlayer] when a
    /// turn starts and back into it when a move ends.
    /// </summary>
    public int x;
    public int y;
    public static int JqInit = 0;
    /// <summary>
    /// Tile the piece is walking to in the current step; null means no step is in progress and a
    /// new direction must be picked.
    /// </summary>
    private GameObject yd;
    public Material spriteMgrMaterial;

    public SpriteText lilv;


    //shenji
    public static int sjType = -1;
    public PackedSprite PropTx;
    public UIStateToggleBtn PropTu;
    public GameObject waiPropMark;
    /// <summary>
    /// Count of forced occupations still available. When above 0 it takes priority over every card
    /// on an opponent's tile, and each use hands the tile to role[0].
    /// </summary>
    public int DCDH = 0;
    /// <summary>
    /// Records whether the pending extra effect shown in the tishi panel comes from the wenshen
    /// table (true) or the caishen table (false); sjWs and sjCs hold the drawn index for tishi0 to
    /// apply.
    /// </summary>
    public bool isEWwenshen = false;
    public int sjWs = 0;
    public int sjCs = 0;
    public SpriteText wenshenXSText;
    public SpriteText gouluText;

    /// <summary>
    /// Starts at 1 and grows each time the turn passes back to indexPlayer 0. Moshixianzhi ends the
    /// game once it passes 120, and the Rounds == 11 check in Update depends on it.
    /// </summary>
    public static int Rounds = 1;

    /// <summary>
    /// isRun is true while the piece walks its roll; isOver asks the isSel branch of Update to pass
    /// the turn on the next frame.
    /// </summary>
    public static bool isRun = false;
    public static bool isOver = false;

    /// <summary>
    /// Last die value, 1 to 6, set by ClickSZ and compared with cishu to know when the walk ends.
    /// </summary>
    public static int run = 0;
    public static int indexPlayer = 0;
    /// <summary>
    /// For the AI, marks that AiUseProp already ran this turn. For the human, it is set by the prop
    /// buttons and makes Update roll automatically once the prop effect animation ends.
    /// </summary>
    public bool isUseProp = false;
    /// <summary>
    /// Set when a roll is made; when the dice animation finishes, Update turns it into isRun = true
    /// so the piece only starts after the animation.
    /// </summary>
    public bool isClick = false;
    /// <summary>
    /// True while the direction prompt is shown at a fork. The prop buttons refuse to work while it
    /// is set, and the direction buttons clear it.
    /// </summary>
    public static bool isTishi = false;
    /// <summary>
    /// Ensures Fx is evaluated only once per tile; cleared when the piece reaches the next tile.
    /// </summary>
    public static bool isPd = false;
    public static string shijianStr = string.Empty;

    /// <summary>
    /// Set when a winner is found or the activation check trips. While true, Update runs no turn
    /// logic at all, apart from the Android pause and periodic collection.
    /// </summary>
    public static bool isGameEnd = false;
    /// <summary>
    /// Why the game ended, as set by Moshixianzhi: 0 money target reached, 1 round limit passed, 2
    /// clock reached "20:00", 3 a role's isGameOver flags.
    /// </summary>
    public int EndType = -1;
    /// <summary>
    /// One-shot toll modifiers: isDoubleMoney doubles the toll and isBaoxian halves what the payer
    /// gives. Both are cleared after every toll and after each AI land visit.
    /// </summary>
    public static bool isDoubleMoney = false;

    public static bool isBaoxian = false;
    public SpriteText shenjiText;

    /// <summary>
    /// Hides the dice animation so the first frame shows the dice button, and publishes this
    /// instance through yind.
    /// </summary>
    void Start()
    {

        szdh.Hide(true);
        yind = this;

    }

    /// <summary>
    /// Index-aligned with wenshenText: gzShijian draws r from 0 to 9, charges wenshen[r] and shows
    /// wenshenText[r], and wenshenEW adds the extra effect for some r.
    /// </summary>
    public static int[] wenshen = new int[] { 2000, 3000, 1500, 1000, 5000, 1500, 0, 3500, 3000, 4000 };
    public static string[] wenshenText = new string[] {
    "酒后驾车被交警扣留1回合,并支付2000元罚单.",
    "股市波动,亏损3000元.",
    "收到空头支票,损失1500元.",
    "乘坐公交车时,不幸遭遇扒手,损失1000元及随即道具卡片一张.",
    "受次贷危机影响,企业资金亏损5000元.",
    "股票停牌,损失1500元.",
    "路边拾得钱包欲占为己有,不巧被城管发现,进行思想教育,停留1回合.",
    "乘坐油轮旅行,遭遇索马里海盗打劫，损失3500元.",
    "涉嫌偷税漏税被查出,缴纳3000元罚款.",
    "遭遇保险员的疯狂推销,支付4000元购得保险卡一张.",
    };
    public static int sjWenshen = 0;
    /// <summary>
    /// Index-aligned with caishenText. The amount caishen[r] is paid out of Role.Bank_Money, and
    /// caishenEW grants the extra props for some r.
    /// </summary>
    public static int[] caishen = new int[] { 2500, 5000, 3500, 1000, 1500, 1000, 7500, 2000, 2000, 0 };
    public static string[] caishenText = new string[] {
    "财神降临,意外获得2500元,并获得赏金卡一张.",
    "购买教育基金,获利5000元.",
    "投资股票盈利,获得3500元.",
    "购买失业保险,获利1000元,并获得保险卡一张.",
    "购买养老基金,获利1500元.",
    "建立家庭储备金,奖励1000元.",
    "购买福利彩票,竟意外中奖,获得7500元.",
    "年底单位分红,喜得2000元,并获得购物卡一张.",
    "参加马拉松比赛获得季军,喜得2000元奖金,并获得神行卡一张.",
    "参加商场抽奖,随即获得特殊道具卡片一张.",
    };
    public static int sjCaishen = 0;

    /// <summary>
    /// Three parallel tables indexed by the same r from 0 to 4: prisoncf is the fine, prisoncd the
    /// number of rounds passed to SetPrison, prisonText the message. For example, r = 1 fines 3000
    /// and jails for 3 rounds.
    /// </summary>
    public static int[] prisoncf = new int[] { 1000, 3000, 3500, 1500, 2000 };
    public static int[] prisoncd = new int[] { 2, 3, 2, 1, 1 };
    public static string[] prisonText = new string[] {
    "趴在女澡堂外,偷看美女洗澡,被警察抓住.拘留2回合,缴纳1000元罚款.",
    "酒后驾车肇事逃逸,被抓捕归案.拘留3个回合,并缴纳3000元罚款.",
    "擅自挪用公司财产,被警方查获.拘留2个回合,并缴纳3500元罚款.",
    "参与打架斗事件,拘留1个回合,并缴纳1500元医药费.",
    "参加马拉松比赛服用禁药被查出,扣留1个回合,并缴纳2000元罚款.",
    };
    public static int sjPrison = 0;

    /// <summary>
    /// Only ACTOR_ZHUJUE builds anything: it loads prefab "ActorPrefab/role" + (roleIndex + 1), so
    /// roleIndex 0 loads role1, parents it under parent and stores its PackedSprite in
    /// player[index]. Any other type leaves player[index] as it was.
    /// </summary>
    public void createActor(int index, ACTORTYPE actorType, int roleIndex, GameObject parent)
    {
        GameObject actor;
        switch (actorType)
        {
            case ACTORTYPE.ACTOR_ZHUJUE: actor = (GameObject)Instantiate(Resources.Load("ActorPrefab/role" + (roleIndex + 1)), Vector3.zero, Quaternion.identity); actor.transform.parent = parent.transform; player[index] = actor.GetComponent<PackedSprite>(); break;
            default: break;
        }
    }
    /// <summary>
    /// Builds the board once per game. It picks the opening rate, sizes the sprite arrays from
    /// tile-type counts, instantiates one tile per non-empty grid cell plus the decoration each
    /// type needs, wires the button listeners, and syncs land level and owner sprites from Role's
    /// static tables. role[0..3] must already exist, because their Update is called here.
    /// </summary>
    public void initActor()
    {
        Interest_rate = UnityEngine.Random.Range(5, 21) / 1000.0f;
        lilv.Text = (Interest_rate * 100).ToString();
        JqRole.controlIsEnabled = false;
        dtx.controlIsEnabled = false;
        dtx.SetState(3);

        // Type 1 tiles each get a level sprite (dipi) and an owner marker (biaojiTX). Types 3, 6
        // and 7 share shangdiantu, and types 2, 4 and 5 share CSW and arrayCSW, so each array's
        // size is the sum of the counts of its types.
        dipi = new UIStateToggleBtn[mapNum.GetMapTypeNum(1)];
        biaojiTX = new UIStateToggleBtn[mapNum.GetMapTypeNum(1)];
        map = new GameObject[mapNum.GetMapNum()];
        shangdiantu = new GameObject[mapNum.GetMapTypeNum(3) + mapNum.GetMapTypeNum(6) + mapNum.GetMapTypeNum(7)];
        CSW = new GameObject[mapNum.GetMapTypeNum(2) + mapNum.GetMapTypeNum(4) + mapNum.GetMapTypeNum(5)];
        arrayCSW = new int[mapNum.GetMapTypeNum(2) + mapNum.GetMapTypeNum(4) + mapNum.GetMapTypeNum(5), 2];

        int b = 0;
        int i = 0;
        int k = 0;
        int l = 0;

        storesl = GameObject.Find("/UICamera/inGameManager/Store panel").GetComponentInChildren<store>();

        // Tiles are created at the qishiMark position and then moved into place, so this mark
        // anchors where the grid appears on screen.
        Vector3 qishi = GameObject.Find("UICamera/Mark/qishiMark").transform.position;
        GameObject spriterole = Resources.Load("ActorPrefab/gz") as GameObject;
        GameObject spritedipi = Resources.Load("ActorPrefab/dipi") as GameObject;
        GameObject spritebiaojian = Resources.Load("ActorPrefab/biaojiTX") as GameObject;
        GameObject spritewenhao = Resources.Load("ActorPrefab/wenhao") as GameObject;
        GameObject spritesdian = Resources.Load("ActorPrefab/shangdian") as GameObject;
        GameObject spritesss = Resources.Load("ActorPrefab/shuaishen") as GameObject;
        GameObject spritescs = Resources.Load("ActorPrefab/chaishen") as GameObject;
        GameObject spriteyh = Resources.Load("ActorPrefab/bank") as GameObject;
        GameObject spritejy = Resources.Load("ActorPrefab/jianyu") as GameObject;

        // Row-major scan over the grid: o is the row, p the column. l, k, b and i count tiles,
        // land plots, CSW markers and shop-like buildings in scan order, so each index matches the
        // order the cells are met.
        for (int o = 0; o < mapNum.mapGao; o++)
        {
            for (int p = 0; p < mapNum.mapKuan; p++)
            {
                // -1 marks an empty cell: it gets no sprite and its DFGCmapSz entry is set to -1,
                // which Fx and the walk rely on to refuse that cell.
                if (mapNum.DFGCmapGZ[o, p] != -1)
                {

                    float jiange = 105f;
                    float jiange2 = 51f;
                    float jiange3 = -3;

                    // Maps the grid cell to its index in map, so later code can go from (x, y) to
                    // the tile GameObject via map[DFGCmapSz[x, y]].
                    mapNum.DFGCmapSz[o, p] = l;
                    map[l] = (GameObject)Instantiate(spriterole, qishi, Quaternion.identity);
                    map[l].transform.parent = GameObject.Find("/JuqingManager/DFGC/mapgz").transform;
                    SpriteManager SM = map[l].transform.parent.GetComponent<SpriteManager>();
                    map[l].GetComponentInChildren<UIStateToggleBtn>().manager = SM;
                    SM.AddSprite(map[l]);
                    // Each tile is offset from map[0], the first tile made: 105 units right per
                    // column, 51 down per row, and 3 units of z per row so lower rows draw in
                    // front. For example, cell (2, 3) lands 315 right, 102 down and 6 nearer than
                    // map[0].
                    AirVector3.Set(map[0].transform.position.x + p * jiange, map[0].transform.position.y - o * jiange2, map[0].transform.position.z + o * jiange3);
                    map[l].transform.position = AirVector3;
                    map[l].GetComponentInChildren<UIStateToggleBtn>().controlIsEnabled = false;
                    // The tile button's state is the tile type itself, so the cell value selects
                    // the tile's picture; the button is disabled so tiles cannot be clicked.
                    map[l].GetComponentInChildren<UIStateToggleBtn>().SetState(mapNum.DFGCmapGZ[o, p]);
                    map[l].GetComponentInChildren<UIStateToggleBtn>().Managed = true;
                    l++;
                    // Adds the overlay for the tile type. Land gets a level sprite 55 units up and
                    // an owner marker 80 up; types 2, 4 and 5 get a marker 33 up; types 3, 6 and 7
                    // get a building 55 up. Markers sit 1 unit nearer the camera than their tile.
                    switch (mapNum.DFGCmapGZ[o, p])
                    {
                        case 1:
                            {
                                GameObject g = (GameObject)Instantiate(spritedipi, qishi, Quaternion.identity);
                                dipi[k] = g.GetComponentInChildren<UIStateToggleBtn>();
                                dipi[k].transform.parent = GameObject.Find("/JuqingManager/DFGC/dipi").transform;
                                dipi[k].controlIsEnabled = false;
                                AirVector3.Set(map[0].transform.position.x + p * jiange, map[0].transform.position.y + 55f - o * jiange2, map[0].transform.position.z + o * jiange3);
                                dipi[k].transform.position = AirVector3;
                                // DFGCmapDP maps the grid cell to its index in dipi, which is how
                                // PlaySJdh and the isSel branch of Update find the sprite for the
                                // plot at (x, y).
                                mapNum.DFGCmapDP[o, p] = k;
                                GameObject a = (GameObject)Instantiate(spritebiaojian, qishi, Quaternion.identity);
                                biaojiTX[k] = a.GetComponentInChildren<UIStateToggleBtn>();
                                biaojiTX[k].transform.parent = GameObject.Find("/JuqingManager/DFGC/biaojiTX").transform;
                                biaojiTX[k].controlIsEnabled = false;
                                biaojiTX[k].transform.position = new Vector3(map[0].transform.position.x + p * jiange, map[0].transform.position.y + 80f - o * jiange2, map[0].transform.position.z - 1 + o * jiange3);
                                k++;
                                break;
                            }
                        case 2:
                            {
                                CSW[b] = (GameObject)Instantiate(spritewenhao, qishi, Quaternion.identity);
                                CSW[b].transform.parent = GameObject.Find("JuqingManager/DFGC/wenhao").transform;
                                AirVector3.Set(map[0].transform.position.x + p * jiange, map[0].transform.position.y + 33f - o * jiange2, map[0].transform.position.z - 1 + o * jiange3);
                                CSW[b].transform.position = AirVector3;
                                // Stores the marker's cell so biaojixiaoshi can hide the marker
                                // while a piece stands on it.
                                arrayCSW[b, 0] = o;
                                arrayCSW[b, 1] = p;
                                b++;
                                break;
                            }
                        case 3:
                            {
                                shangdiantu[i] = (GameObject)Instantiate(spritesdian, Vector3.zero, Quaternion.identity);
                                shangdiantu[i].transform.parent = GameObject.Find("JuqingManager/DFGC/shangdian").transform;
                                AirVector3.Set(map[0].transform.position.x + p * jiange, map[0].transform.position.y + 55f - o * jiange2, map[0].transform.position.z + o * jiange3);
                                shangdiantu[i].transform.position = AirVector3;
                                i++;
                                break;
                            }
                        case 4:
                            {
                                CSW[b] = (GameObject)Instantiate(spritesss, qishi, Quaternion.identity);
                                CSW[b].transform.parent = GameObject.Find("JuqingManager/DFGC/shuaishen").transform;
                                AirVector3.Set(map[0].transform.position.x + p * jiange, map[0].transform.position.y + 33f - o * jiange2, map[0].transform.position.z - 1 + o * jiange3);
                                CSW[b].transform.position = AirVector3;
                                arrayCSW[b, 0] = o;
                                arrayCSW[b, 1] = p;
                                b++;
                                break;
                            }
                        case 5:
                            {
                                CSW[b] = (GameObject)Instantiate(spritescs, qishi, Quaternion.identity);
                                CSW[b].transform.parent = GameObject.Find("JuqingManager/DFGC/chaishen").transform;
                                AirVector3.Set(map[0].transform.position.x + p * jiange, map[0].transform.position.y + 33f - o * jiange2, map[0].transform.position.z - 1 + o * jiange3);
                                CSW[b].transform.position = AirVector3;
                                arrayCSW[b, 0] = o;
                                arrayCSW[b, 1] = p;
                                b++;
                                break;
                            }
                        case 6:
                            {
                                shangdiantu[i] = (GameObject)Instantiate(spriteyh, Vector3.zero, Quaternion.identity);
                                shangdiantu[i].transform.parent = GameObject.Find("JuqingManager/DFGC/bank").transform;
                                AirVector3.Set(map[0].transform.position.x + p * jiange, map[0].transform.position.y + 55f - o * jiange2, map[0].transform.position.z + o * jiange3);
                                shangdiantu[i].transform.position = AirVector3;
                                i++;
                                break;
                            }
                        case 7:
                            {
                                shangdiantu[i] = (GameObject)Instantiate(spritejy, Vector3.zero, Quaternion.identity);
                                shangdiantu[i].transform.parent = GameObject.Find("JuqingManager/DFGC/jianyu").transform;
                                AirVector3.Set(map[0].transform.position.x + p * jiange, map[0].transform.position.y + 55f - o * jiange2, map[0].transform.position.z + o * jiange3);
                                shangdiantu[i].transform.position = AirVector3;
                                i++;
                                break;
                            }
                    }
                }
                else
                {
                    mapNum.DFGCmapSz[o, p] = -1; //表示空
                }
            }
        }

        spriterole = null;
        UnityEngine.Object.Destroy(spriterole);
        spritedipi = null;
        UnityEngine.Object.Destroy(spritedipi);
        spritebiaojian = null;
        UnityEngine.Object.Destroy(spritebiaojian);
        spritewenhao = null;
        UnityEngine.Object.Destroy(spritewenhao);
        spritesdian = null;
        UnityEngine.Object.Destroy(spritesdian);
        spritesss = null;
        UnityEngine.Object.Destroy(spritesss);
        spritescs = null;
        UnityEngine.Object.Destroy(spritescs);
        spriteyh = null;
        UnityEngine.Object.Destroy(spriteyh);
        spritejy = null;
        UnityEngine.Object.Destroy(spritejy);

        // Every dice, prop and direction button shares one handler, listener, which tells them
        // apart by the object name; the dialogue button gets jqMonitor instead.
        foreach (UIButton szButton in sz)
            szButton.SetValueChangedDelegate(listener);
        foreach (UIButton propButton in Role.Prop)
            propButton.SetValueChangedDelegate(listener);
        foreach (UIStateToggleBtn fxButton in Fxsz)
            fxButton.SetValueChangedDelegate(listener);
        JqButton.SetValueChangedDelegate(jqMonitor);


        yd = null;
        // Refreshes each role's state before the board sprites are synced; the loop is fixed at
        // four roles.
        for (int r = 0; r < 4; r++)
        {
            role[r].Update();
        }


        // Walks the grid in the same row-major order as the build loop, so tmp visits land plots
        // in the same order as k did and dipi[tmp] is the sprite for this cell.
        int tmp = 0;
        for (int row = 0; row < mapNum.DFGCmapSz.GetLength(0); row++)
        {
            for (int j = 0; j < mapNum.DFGCmapSz.GetLength(1); j++)
            {
                if (mapNum.DFGCmapGZ[row, j] == 1)
                {
                    dipi[tmp].SetState(Role.dipiLevel[row, j]);
                    int tix;
                    // dipiPlayer holds the owner's role index plus 1, with 0 meaning unowned.
                    // Unowned plots show marker state 9; owned plots show the owner's roleIndex.
                    // For example, dipiPlayer 3 shows role[2].roleIndex.
                    if (Role.dipiPlayer[row, j] == 0)
                        tix = 9;
                    else
                        tix = role[Role.dipiPlayer[row, j] - 1].roleIndex;
                    biaojiTX[tmp].SetState(tix);
                    tmp++;
                }
            }
        }


    }

    /// <summary>
    /// Places each of the four pieces on a random tile and recovers its grid row and column by
    /// searching DFGCmapSz for the chosen tile index. Player 0's position is also loaded into x and
    /// y because its turn comes first. Several pieces can draw the same tile. It needs map and
    /// player filled by initActor and createActor.
    /// </summary>
    public void sjRoleXY()
    {
        for (int i = 0; i < 4; i++)
        {
            randomChushen = UnityEngine.Random.Range(0, mapNum.GetMapNum());
            // Pieces stand 40 units above their tile's centre and 2 units nearer the camera, the
            // same offset the walk tween aims for.
            player[i].transform.position = new Vector3(map[randomChushen].transform.position.x, map[randomChushen].transform.position.y + 40, map[randomChushen].transform.position.z - 2);
            for (int k = 0; k < mapNum.DFGCmapSz.GetLength(0); k++)
            {
                for (int j = 0; j < mapNum.DFGCmapSz.GetLength(1); j++)
                {
                    if (mapNum.DFGCmapSz[k, j] == randomChushen)
                    {
                        role[i].x = k;
                        role[i].y = j;
                        if (i == 0)
                        {
                            x = k;
                            y = j;
                        }

                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the winning role index, or -1 while the game goes on, and sets EndType to match.
    /// Later checks overwrite earlier ones, so passing the round limit outranks the money target,
    /// and a role's isGameOver flags outrank both.
    /// </summary>
    private int Moshixianzhi(int moshi)
    {
        int sfsb = -1;
        // The round limit is 120; this local shadows the field cishu, which counts walked steps.
        int cishu = 120;
        switch (moshi)
        {
            // In mode 0 the current mover wins outright with a total of 300000 or more. In modes 1
            // and 2 the winner is the richest role, chosen by bijiaoMoney.
            case 0: { if (role[indexPlayer].GetPlayerZongMoney() >= 300000) { sfsb = indexPlayer; EndType = 0; } if (Rounds > cishu) { sfsb = bijiaoMoney(); EndType = 1; } } break;
            case 1: { if (shijianStr == "20:00") { sfsb = bijiaoMoney(); EndType = 2; } if (Rounds > cishu) { sfsb = bijiaoMoney(); EndType = 1; } } break;
            case 2: { if (Rounds > cishu) { sfsb = bijiaoMoney(); EndType = 1; } } break;
        }
        // The game ends with EndType 3 if the player's piece is out, or if the player remains
        // while all three others are out; either way the richest role is named winner.
        if (role[0].isGameOver) { sfsb = bijiaoMoney(); EndType = 3; }
        if (!role[0].isGameOver && role[1].isGameOver && role[2].isGameOver && role[3].isGameOver) { sfsb = bijiaoMoney(); EndType = 3; }
        return sfsb;

    }
    /// <summary>
    /// Returns the index of the role with the largest GetPlayerZongMoney. The comparison is strict,
    /// so ties go to the lowest index: totals {5000, 8000, 8000, 3000} give 1.
    /// </summary>
    private int bijiaoMoney()
    {
        int[] AZZC = new int[role.Length];
        for (int i = 0; i < role.Length; i++)
        {
            AZZC[i] = role[i].GetPlayerZongMoney();
        }
        int t = AZZC[0];
        int z = 0;
        for (int i = 0; i < AZZC.Length; i++)
        {
            if (t < AZZC[i])
            {
                t = AZZC[i];
                z = i;
            }
        }
        return z;
    }
    public void jqMonitor(IUIObject obj)
    {
        if (dqJq < duihuaText.duihuacd[JqInit])
        {
            dqJq++;
        }
        else
        {
            Tishi.ts.brGameStart();
            isJq = false;
            dqJq = 0;
        }
    }

    /// <summary>
    /// Receives the activation result. "ok" stores jihuo = 1, which stops the round-11 check in
    /// Update, clears isGameEnd and brings the menu back. Any other result goes back to the main
    /// menu.
    /// </summary>
    public void CheckActivate(string result)
    {
        if (result == "ok")
        {
            PlayerPrefs.SetInt("jihuo", 1);
            isGameEnd = false;
            gamemenu.GameMenuBringin();
        }
        else
        {
            GameMenu.gm.toMain();
        }
        Debug.Log("isGameEnd == " + isGameEnd + "   isJq == " + isJq);
    }

    /// <summary>
    /// Runs once per frame: Android back-key pause, periodic collection, then either dialogue
    /// display or the turn state machine. The turn phases are: rolling (isClick), walking (isRun),
    /// landing (isSel), and passing the turn (isOver).
    /// </summary>
    void Update()
    {


        // The back key freezes time and animations only when running at normal speed, but GameQuit
        // is called on every press while the UI camera exists.
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            if (GameObject.Find("UICamera") != null)
            {
                if (Time.timeScale == 1)
                {
                    Time.timeScale = 0;
                    PlayPanelControl.ppc.isOpen = false;

                    for (int i = 0; i < player.Length; i++)
                    {
                        player[i].PauseAnim();
                    }
                }
                gamemenu.GameQuit();
            }
        }
        // Forces a full garbage collection every 50th frame and logs the two gating flags.
        if (Time.frameCount % 50 == 0)
        {
            System.GC.Collect();
            Debug.Log("isGameEnd == " + isGameEnd + "   isJq == " + isJq);
        }

        if (isJq)
        {

            int mdh = duihuaText.duihuaNum[JqInit, dqJq];
            string mrd = duihuaText.roleName[mdh] + ":" + duihuaText.dhText[JqInit, dqJq];
            // duihuaNum gives the speaker of the line. Speakers 7 and 8 get wider portrait
            // buttons, and every other speaker gets 90.
            if (mdh == 7)
            {
                JqRole.width = 105.0f;
            }
            else if (mdh == 8)
            {
                JqRole.width = 130.0f;
            }
            else
            {
                JqRole.width = 90;
            }
            JqRole.SetState(mdh);
            JqLabel.Text = mrd;
        }
        else
        {
            if (!isGameEnd)
            {

                // Turn logic only runs while the first UI camera is enabled, so any screen that
                // disables it freezes the game without changing any flag.
                if (UIManager.instance.uiCameras[0].camera.enabled)
                {
                    lilv.Text = (Interest_rate * 100).ToString();
                    Debug.Log("role[indexPlayer] == " + role[indexPlayer]);
                    dtx.SetState(role[indexPlayer].roleIndex);
                    for (int i = 0; i < 4; i++)
                    {
                        role[i].Update();
                    }
                    int tmp = 0;
                    for (int i = 0; i < mapNum.DFGCmapSz.GetLength(0); i++)
                    {
                        for (int j = 0; j < mapNum.DFGCmapSz.GetLength(1); j++)
                        {
                            if (mapNum.DFGCmapGZ[i, j] == 1)
                            {
                                dipi[tmp].SetState(Role.dipiLevel[i, j]);
                                int tix;
                                if (Role.dipiPlayer[i, j] == 0)
                                    tix = 9;
                                else
                                    tix = role[Role.dipiPlayer[i, j] - 1].roleIndex;
                                biaojiTX[tmp].SetState(tix);
                                tmp++;
                            }
                        }
                    }
                    // Refreshes which tile markers are hidden under pieces before the end-of-game
                    // check runs.
                    biaojixiaoshi();
                    // Moshixianzhi is called twice, once to test and once for the winner; nothing
                    // between the calls changes its inputs, so both return the same index.
                    if (Moshixianzhi(Loading.chushiMosi) > -1)
                    {
                        int sb = Moshixianzhi(Loading.chushiMosi);
                        isGameEnd = true;
                        // Index 0 is the player, so case 0 plays the victory sound and messages
                        // and cases 1 to 3 the defeat ones. In both cases the winner's sprite
                        // plays "victory" and every other sprite "failure".
                        switch (sb)
                        {
                            case 0:
                                {
                                    MusicManager.MM.PlayAudio(MusicManager.MM.Victory);
                                    if (EndType == 1)
                                    {
                                        Tishi.ts.brHuiheying();
                                    }
                                    else if (EndType == 2)
                                    {
                                        Tishi.ts.brTimeying();
                                    }
                                    else
                                    {
                                        Tishi.ts.brYing();
                                    }
                                    for (int i = 0; i < player.Length; i++)
                                    {
                                        if (i == sb)
                                        {
                                            player[i].PlayAnim("victory");
                                        }
                                        else
                                        {
                                            player[i].PlayAnim("failure");
                                        }
                                    }

                                } break;
                            case 1:
                            case 2:
                            case 3:
                                {
                                    MusicManager.MM.PlayAudio(MusicManager.MM.Failure);
                                    if (EndType == 1)
                                    {
                                        Tishi.ts.brHuiheShu();
                                    }
                                    else if (EndType == 2)
                                    {
                                        Tishi.ts.brTimeShu();
                                    }
                                    else
                                    {
                                        Tishi.ts.brShu();
                                    }
                                    for (int i = 0; i < player.Length; i++)
                                    {
                                        if (i == sb)
                                        {
                                            player[i].PlayAnim("victory");
                                        }
                                        else
                                        {
                                            player[i].PlayAnim("failure");
                                        }
                                    }
                                } break;
                        }
                    }
                    // Idle between moves: no walk in progress and no landing being resolved, so
                    // this is where a new roll is started.
                    if (!isRun && !isSel)
                    {
                        // In round 11, without a stored jihuo flag, the game pauses, brings up the
                        // menu, sets isGameEnd and shows tip 2, returning before any roll. Only
                        // CheckActivate with "ok" clears this state.
                        if (Rounds == 11 && PlayerPrefs.GetInt("jihuo", 0) == 0)
                        {
                            if (Time.timeScale == 1)
                            {
                                Time.timeScale = 0;
                                gamemenu.GameMenuBringin();
                                PlayPanelControl.ppc.isOpen = false;
                                for (int i = 0; i < player.Length; i++)
                                {
                                    player[i].PauseAnim();
                                }
                            }
                            isGameEnd = true;
                            yykaddpropTip.ts.bringTipProp(2);
                            return;
                        }
                        // An AI turn uses at most one card, guarded by isUseProp, then waits for
                        // the prop effect animation and for the dice sprite to be hidden before
                        // rolling, so the roll never overlaps the card effect.
                        if (role[indexPlayer].isAi)
                        {
                            if (!isUseProp)
                            {
                                AiUseProp();
                                isUseProp = true;
                            }
                            if (!PropTx.IsAnimating())
                            {
                                if (szdh.IsHidden())
                                {
                                    ReSetPropTx();
                                    ClickSZ();
                                }
                            }
                        }
                        else
                        {
                            // A human turn only rolls automatically after a prop button set
                            // isUseProp; otherwise the player must press the dice button, which
                            // listener handles.
                            if (!PropTx.IsAnimating())
                            {
                                if (isUseProp)
                                {
                                    if (szdh.IsHidden())
                                    {
                                        ReSetPropTx();
                                        ClickSZ();
                                    }
                                }
                            }
                        }
                    }
                }
                // When the dice animation stops, both dice sprites swap back. If a roll was
                // requested, isRun starts the walk; without one, only the sprites are reset.
                if (!szdh.IsHidden() && !szdh.IsAnimating())
                {
                    if (isClick)
                    {
                        szdh.Hide(true);
                        szbut.Hide(false);
                        isRun = true;
                        isClick = false;

                    }
                    else
                    {
                        szdh.Hide(true);
                        szbut.Hide(false);
                    }
                }
                // The walk phase needs a created player sprite and no landing in progress.
                if (isRun && player[0] != null && !isSel)
                {
                    // ZhuProp runs once per move, before the first step, with the mover's current
                    // x and y.
                    if (!isInitXY)
                    {


                        role[indexPlayer].ZhuProp(x, y, role, indexPlayer);
                        isInitXY = true;

                    }
                    // A jailed or eliminated mover does not walk. The jail flag is cleared,
                    // Prisonhh goes down by one, and isSel with isOver set makes the isSel branch
                    // pass the turn on the next frame.
                    if (role[indexPlayer].isPrison || role[indexPlayer].isGameOver)
                    {
                        if (role[indexPlayer].isGameOver)
                        {
                            player[indexPlayer].PlayAnim("failure");

                        }
                        role[indexPlayer].isPrison = false;
                        role[indexPlayer].Prisonhh--;
                        isSel = true;
                        isOver = true;
                        isRun = false;
                        return;
                    }
                    // Steps continue while fewer than run tiles have been walked; each finished
                    // tween adds one to cishu.
                    if (cishu < run)
                    {
                        // A new step starts only when no tween is in progress. All four direction
                        // buttons are first set to state 1, then each open direction is lit with
                        // state 0 so the player can see which exits are allowed.
                        if (yd == null)
                        {

                            for (int i = 0; i < Fxsz.Length; i++)
                            {
                                Fxsz[i].SetState(1);
                            }


                            // Fx runs once per tile. Re-running it every frame would set back the
                            // direction flags the player or the AI has just cleared at a fork.
                            if (!isPd)
                            {
                                Fx();
                                isPd = true;
                            }

                            if (isRight)
                            {
                                fxs++;
                                Fxsz[3].SetState(0);
                            }

                            if (isDown)
                            {
                                fxs++;
                                Fxsz[1].SetState(0);
                            }

                            if (isUp)
                            {
                                fxs++;
                                Fxsz[0].SetState(0);
                            }

                            if (isLeft)
                            {
                                fxs++;
                                Fxsz[2].SetState(0);
                            }
                            // With two or more exits the move waits. An AI piece picks random
                            // directions until one is open and clears the rest; a human gets the
                            // prompt above its piece and listener clears the others. On the next
                            // frame only one flag is left, fxs is 1, and the step is taken.
                            if (fxs >= 2)
                            {
                                if (role[indexPlayer].isAi)
                                {
                                    // Loops until the random pick hits an open direction; each
                                    // case only accepts its direction if its flag is set.
                                    while (!isQuerenFx)
                                    {
                                        randomFx = UnityEngine.Random.Range(0, 4);
                                        switch (randomFx)
                                        {
                                            case 0: if (isRight) { isDown = false; isUp = false; isLeft = false; isQuerenFx = true; } break;
                                            case 1: if (isDown) { isRight = false; isUp = false; isLeft = false; isQuerenFx = true; } break;
                                            case 2: if (isUp) { isRight = false; isDown = false; isLeft = false; isQuerenFx = true; } break;
                                            case 3: if (isLeft) { isRight = false; isDown = false; isUp = false; isQuerenFx = true; } break;

                                        }
                                    }
                                }
                                else
                                {
                                    // Shows the prompt once per fork, 55 units above the player's
                                    // piece and 15 nearer the camera; listener moves it away again
                                    // when a direction is chosen.
                                    if (!isTishi)
                                    {
                                        AirVector3.Set(player[0].transform.position.x, player[0].transform.position.y + 55, player[0].transform.position.z - 15);
                                        fxtishi.transform.position = AirVector3;
                                        isTishi = true;
                                    }

                                }
                                fxs = 0;
                            }
                            else
                            {
                                // One exit left: the step goes that way, checked in the order
                                // down, right, up, left. lastFx records it as 0, 1, 2 or 3 so that
                                // Fx on the next tile rules out walking straight back.
                                if (isDown)
                                {
                                    x++;
                                    // The next cell is always inside the grid and not empty here,
                                    // because Fx only opens a direction after checking both.
                                    yd = map[mapNum.DFGCmapSz[x, y]];
                                    player[indexPlayer].StopAnim();
                                    player[indexPlayer].PlayAnim("down");
                                    role[indexPlayer].lastFx = 0;
                                }
                                else if (isRight)
                                {

                                    y++;
                                    yd = map[mapNum.DFGCmapSz[x, y]];
                                    player[indexPlayer].StopAnim();
                                    player[indexPlayer].PlayAnim("right");
                                    role[indexPlayer].lastFx = 1;
                                }
                                else if (isUp)
                                {
                                    x--;
                                    yd = map[mapNum.DFGCmapSz[x, y]];
                                    player[indexPlayer].StopAnim();
                                    player[indexPlayer].PlayAnim("up");
                                    role[indexPlayer].lastFx = 2;
                                }
                                else if (isLeft)
                                {
                                    y--;
                                    yd = map[mapNum.DFGCmapSz[x, y]];
                                    player[indexPlayer].StopAnim();
                                    player[indexPlayer].PlayAnim("left");
                                    role[indexPlayer].lastFx = 3;
                                }
                                fxs = 0;
                            }

                        }
                    }
                    else
                    {
                        // Walk finished: the piece goes to standby, its grid position is written
                        // back to role, and gzShijian resolves the tile with isSel already set, so
                        // a tile that needs no panel can pass the turn straight away.
                        isRun = false;
                        isSel = true;
                        cishu = 0;
                        player[indexPlayer].StopAnim();
                        player[indexPlayer].PlayAnim("standby");
                        role[indexPlayer].x = x;
                        role[indexPlayer].y = y;
                        gzShijian();
                        isInitXY = false;

                    }

                }
                else if (isSel)
                {
                    // PlaySJdh hides the plot sprite while the build animation plays. Once that
                    // animation stops, the sprite is shown again and PlayisFalse sets isOver half
                    // a second later, which is how a build ends the turn.
                    if (dipi[mapNum.DFGCmapDP[x, y]].IsHidden() && !shenjidh.IsAnimating())
                    {
                        dipi[mapNum.DFGCmapDP[x, y]].Hide(false);
                        shenjidh.Hide(true);
                        Invoke("PlayisFalse", 0.5f);

                    }
                    // Passes the turn to the next of the four roles and clears every per-turn
                    // flag. The new mover's position is loaded into x and y. gzShijian repeats
                    // these same steps for tiles that finish at once, so both places must change
                    // together.
                    if (isOver)
                    {
                        indexPlayer = (indexPlayer + 1) % 4;
                        isSel = false;
                        isOver = false;
                        isInitXY = false;
                        isUseProp = false;
                        x = role[indexPlayer].x;
                        y = role[indexPlayer].y;
                        // The turn order wrapping back to player 0 marks a new round.
                        if (indexPlayer == 0)
                        {
                            Rounds++;
                            Tishi.ts.brChushou();

                            // Every fifth round draws a new rate. Interest is then paid to every
                            // role at the current rate, and every positive dipiFeng counter drops
                            // by one, so a plot with value 3 is free again after three rounds.
                            if (Rounds % 5 == 0)
                            {
                                Interest_rate = UnityEngine.Random.Range(5, 21) / 1000.0f;
                                TishiMark.instance.CreateTiShi("利率调整至" + Interest_rate * 100 + "%.");
                            }
                            for (int i = 0; i < role.Length; i++)
                            {
                                role[i].jiaLixi(Interest_rate);
                            }
                            for (int i = 0; i < Role.dipiFeng.GetLength(0); i++)
                            {
                                for (int j = 0; j < Role.dipiFeng.GetLength(1); j++)
                                {
                                    if (Role.dipiFeng[i, j] > 0)
                                    {
                                        Role.dipiFeng[i, j]--;
                                    }
                                }
                            }
                        }
                    }
                }
                // Moves the piece toward yd by at most speed * low * deltaTime, using Mathf.Min so
                // it never overshoots. The rotation is saved before LookAt and restored after, so
                // the sprite only faces the target for the Translate and never shows turned.
                if (isRun && yd != null)
                {
                    MusicManager.MM.PlayAudio(MusicManager.MM.Mobile);
                    Vector3 start = player[indexPlayer].transform.position;
                    AirVector3.Set(yd.transform.position.x, yd.transform.position.y + 40, yd.transform.position.z - 2);
                    Vector3 target = AirVector3;
                    Quaternion rotation = player[indexPlayer].transform.rotation;
                    player[indexPlayer].transform.LookAt(target);
                    float distance = Vector3.Distance(start, target);
                    player[indexPlayer].transform.Translate(Vector3.forward * Mathf.Min(distance, speed * low * Time.deltaTime));
                    player[indexPlayer].transform.rotation = rotation;
                    // Arrival counts within 0.5 units (squared distance below 0.25). It clears the
                    // target and the per-tile flags and counts the step, so the next frame runs Fx
                    // for the new tile.
                    if ((target - player[indexPlayer].transform.position).sqrMagnitude < 0.25f)
                    {

                        MusicManager.MM.Mobile.Stop();
                        yd = null;
                        cishu++;
                        isPd = false;
                        fxs = 0;
                        isQuerenFx = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Invoked half a second after a build animation ends, so the turn only passes once the rebuilt
    /// plot is back on screen.
    /// </summary>
    private void PlayisFalse()
    {
        isOver = true;
    }
    /// <summary>
    /// Rolls the die and starts the dice animation; isRun is not set here but when Update sees the
    /// animation end with isClick set.
    /// </summary>
    private void ClickSZ()
    {
        isClick = true;
        MusicManager.MM.PlayAudio(MusicManager.MM.Casting);
        // Range with integer arguments excludes the upper bound, so run is 1 to 6, and button
        // state run - 1 shows faces 0 to 5.
        run = UnityEngine.Random.Range(1, 7);
        szbut.SetState(run - 1);
        string s = indexPlayer == 0 ? "你" : role[indexPlayer].roleName;
        TishiMark.instance.CreateTiShi(s + "掷出了" + run + "点");
        szdh.enabled = true;
        szdh.Hide(false);
        szbut.Hide(true);
        szdh.PlayAnim("SzAnimation");
    }
    #region
    /// <summary>
    /// Single handler for every registered button, chosen by GameObject name. Each panel action is
    /// guarded by isSel, so panel buttons pressed outside a landing do nothing.
    /// </summary>
    private void listener(IUIObject uiobj)
    {
        switch (uiobj.name)
        {
            // Rolling is refused during dialogue, while walking, while a landing is being
            // resolved, and while the dice animation is still visible, so one press cannot start
            // two rolls.
            case "SZbutton":
                {
                    if (!isJq && !isRun && !isSel)
                    {
                        if (!szdh.IsHidden())
                        {
                            return;
                        }
                        ClickSZ();
                    }
                    break;
                }
            // A direction button only counts if that exit is open. It clears the other flags so
            // the next frame finds one exit and steps, and parks the prompt at role[0].waimark.
            case "up button": if (isRun && isUp && !isSel) { isLeft = false; isRight = false; isDown = false; isTishi = false; fxtishi.transform.position = role[0].waimark.transform.position; }; break;
            case "down button": if (isRun && isDown && !isSel) { isLeft = false; isRight = false; isUp = false; isTishi = false; fxtishi.transform.position = role[0].waimark.transform.position; }; break;
            // Freezes time and every piece animation before opening the menu; pressing again while
            // paused does nothing.
            case "caidan button":
            {
                if (Time.timeScale == 1)
                {
                    Time.timeScale = 0;
                    gamemenu.GameMenuBringin();
                    PlayPanelControl.ppc.isOpen = false;
                    for (int i = 0; i < player.Length; i++)
                    {
                        player[i].PauseAnim();
                    }
                }
            }; break;
            case "left button": if (isRun && isLeft && !isSel) { isDown = false; isUp = false; isRight = false; isTishi = false; fxtishi.transform.position = role[0].waimark.transform.position; }; break;
            case "right button": if (isRun && isRight && !isSel) { isDown = false; isUp = false; isLeft = false; isTishi = false; fxtishi.transform.position = role[0].waimark.transform.position; }; break;
            // Confirm button of the shenji panel. Its meaning comes from sjType set by gzShijian:
            // 0 builds or upgrades, 1 is an action on an opponent's plot, 2 is a store purchase.
            // sjType goes back to -1 afterwards.
            case "shenji0 button":
                {
                    if (isSel)
                    {
                        switch (sjType)
                        {
                            // Upgrading raises the level by one and charges dipiGMMoney[new level
                            // - 1] into Bank_Money; from level 0 the cost is dipiGMMoney[0]. The
                            // turn ends through the build animation that PlaySJdh starts, not
                            // through isOver.
                            case 0:
                                {
                                    Role.dipiPlayer[x, y] = indexPlayer + 1;
                                    Role.dipiLevel[x, y]++;
                                    role[indexPlayer].jianqian(Role.dipiGMMoney[Role.dipiLevel[x, y] - 1]);
                                    Role.Bank_Money += Role.dipiGMMoney[Role.dipiLevel[x, y] - 1];
                                    PlaySJdh();
                                    UIman.Dismiss();
                                }; break;
                            case 1:
                                {
                                    // sjq is the total build cost of every level on the plot: a
                                    // level-2 plot costs dipiGMMoney[0] + dipiGMMoney[1]. It must
                                    // be lower than the mover's money for goudiKa to be offered.
                                    int sjq = 0;
                                    for (int i = 0; i < Role.dipiLevel[x, y]; i++)
                                    {
                                        sjq += Role.dipiGMMoney[i];
                                    }
                                    if (DCDH > 0)
                                    {
                                        // A forced occupation gives the plot to dipiPlayer 1,
                                        // which is role[0], and raises an unbuilt plot to level 1.
                                        Role.dipiPlayer[x, y] = 1;
                                        if (Role.dipiLevel[x, y] == 0) Role.dipiLevel[x, y] = 1;

                                        DCDH--;
                                        isOver = true;
                                        UIman.Dismiss();
                                    }
                                    else if (role[indexPlayer].arrayLProp[6] > 0 && role[indexPlayer].GetMoney() > sjq)
                                    {
                                        role[indexPlayer].goudiKa(x, y, role, indexPlayer);
                                        role[indexPlayer].arrayLProp[6]--;
                                        role[indexPlayer].arrayPropPl();
                                        TishiMark.instance.CreateTiShi("你使用了购地卡.");
                                        isOver = true;
                                        UIman.Dismiss();
                                    }
                                    else if (role[indexPlayer].arrayLProp[5] > 0)
                                    {

                                        // Against a feidanKa, an owner holding card 9 answers with
                                        // jiahuoKa and one holding card 4 with fuchouKa. Only when
                                        // neither applies does feidanKa hit and the plot's
                                        // dipiFeng counter reset to 0.
                                        if (role[Role.dipiPlayer[x, y] - 1].arrayLProp[9] > 0)
                                        {
                                            role[indexPlayer].jiahuoKa(role, indexPlayer, Role.dipiPlayer[x, y] - 1, 0);
                                        }
                                        else if (role[Role.dipiPlayer[x, y] - 1].arrayLProp[4] > 0)
                                        {
                                            role[indexPlayer].fuchouKa(Role.dipiPlayer[x, y] - 1, indexPlayer, 0);
                                        }
                                        else
                                        {
                                            TishiMark.instance.CreateTiShi("你使用了飞弹卡.");
                                            role[indexPlayer].feidanKa(x, y);
                                            Role.dipiFeng[x, y] = 0;
                                        }
                                        // If the plot still has a level after the card, the mover
                                        // pays the toll; a plot knocked down to level 0 just ends
                                        // the turn.
                                        if (Role.dipiLevel[x, y] != 0)
                                        {
                                            Guolufei();
                                        }
                                        else
                                        {
                                            isOver = true;
                                        }

                                        role[indexPlayer].arrayLProp[5]--;
                                        role[indexPlayer].arrayPropPl();
                                        UIman.Dismiss();

                                    }
                                    else if (role[indexPlayer].arrayLProp[3] > 0)
                                    {
                                        if (role[Role.dipiPlayer[x, y] - 1].arrayLProp[9] > 0)
                                        {
                                            role[indexPlayer].jiahuoKa(role, indexPlayer, Role.dipiPlayer[x, y] - 1, 1);
                                        }
                                        else if (role[Role.dipiPlayer[x, y] - 1].arrayLProp[4] > 0)
                                        {
                                            role[indexPlayer].fuchouKa(Role.dipiPlayer[x, y] - 1, indexPlayer, 1);
                                        }
                                        else
                                        {
                                            TishiMark.instance.CreateTiShi("你使用了拆屋卡.");
                                            role[indexPlayer].chaiwuKa(x, y);
                                        }
                                        if (Role.dipiLevel[x, y] != 0)
                                        {
                                            Guolufei();
                                        }
                                        else
                                        {
                                            isOver = true;
                                        }

                                        role[indexPlayer].arrayLProp[3]--;
                                        role[indexPlayer].arrayPropPl();
                                        UIman.Dismiss();

                                    }
                                };
                                break;
                            // Buys the card chosen in the store through store.dianjiButtonNum and
                            // dismisses only the confirm panel, so the store stays open.
                            case 2:
                                {
                                    MusicManager.MM.PlayAudio(MusicManager.MM.Buy);
                                    storesl.addPropsj(indexPlayer, store.dianjiButtonNum);
                                    shenji.Dismiss();
                                } break;
                        }
                        sjType = -1;

                    }
                }; break;
            // Applies the deferred extra effect of the event the player just read, from wenshen or
            // caishen according to isEWwenshen, then ends the turn.
            case "tishi0 button": if (isSel)
                {
                    if (isEWwenshen) wenshenEW(sjWs);
                    else caishenEW(sjCs);
                    UIman.Dismiss();
                    isOver = true;
                }; break;
            case "shenji1 button":
                {
                    if (isSel)
                    {
                        switch (sjType)
                        {
                            case 0: UIman.Dismiss(); isOver = true; break;
                            // Declining an action on an opponent's plot means paying the normal
                            // toll through Guolufei.
                            case 1: UIman.Dismiss(); Guolufei(); break;
                            case 2: shenji.Dismiss(); break;
                        }
                        sjType = -1;

                    }
                }; break;
            // Both bank choices open their panels showing the amount left in cunkuanshu, which is
            // 0 after any completed transaction.
            case "bank0 button": if (isSel) { UIman.BringIn("cunkuan panel"); cunkuanlabel.Text = cunkuanshu.ToString(); }; break;
            case "bank1 button": if (isSel) { UIman.BringIn("qukuan panel"); qukuanlabel.Text = cunkuanshu.ToString(); }; break;
            case "bank2 button": if (isSel) { UIman.Dismiss(); isOver = true; }; break;
            case "cunkuan0 button": if (isSel) { role[indexPlayer].cunkuan(cunkuanshu); UIman.Dismiss(); cunkuanshu = 0; isOver = true; } break;
            // Steps down by 1000 and stops at 0.
            case "cunkuan1 button": if (isSel) { cunkuanshu -= 1000; if (cunkuanshu < 0) { cunkuanshu = 0; } cunkuanlabel.Text = cunkuanshu.ToString(); } break;
            // Steps up by 1000 and stops at the cash on hand. With 2500 on hand, clicks give 1000,
            // 2000 and then 2500.
            case "cunkuan2 button": if (isSel) { cunkuanshu += 1000; if (cunkuanshu > role[indexPlayer].GetMoney()) { cunkuanshu = role[indexPlayer].GetMoney(); } cunkuanlabel.Text = cunkuanshu.ToString(); } break;
            case "qukuan0 button": if (isSel) { role[indexPlayer].qukuan(cunkuanshu); UIman.Dismiss(); cunkuanshu = 0; isOver = true; } break;
            case "qukuan1 button": if (isSel) { cunkuanshu -= 1000; if (cunkuanshu < 0) { cunkuanshu = 0; } qukuanlabel.Text = cunkuanshu.ToString(); } break;
            // Withdrawal is clamped to GetDeposit instead of cash on hand.
            case "qukuan2 button": if (isSel) { cunkuanshu += 1000; if (cunkuanshu > role[indexPlayer].GetDeposit()) { cunkuanshu = role[indexPlayer].GetDeposit(); } qukuanlabel.Text = cunkuanshu.ToString(); } break;
            // Pays the fine drawn in gzShijian for sjPrison and then jails for prisoncd[sjPrison]
            // rounds. If cash is short, ForceQuqian is used and Bank_Money is not credited, unlike
            // the normal path.
            case "prison0 button":
                if (isSel)
                {
                    if (prisoncf[sjPrison] > role[indexPlayer].GetMoney())
                    {
                        role[indexPlayer].ForceQuqian(prisoncf[sjPrison], indexPlayer);
                    }
                    else
                    {
                        role[indexPlayer].jianqian(prisoncf[sjPrison]);
                        Role.Bank_Money += prisoncf[sjPrison];
                    }
                    role[indexPlayer].SetPrison(prisoncd[sjPrison]);
                    TishiMark.instance.CreateTiShi("你入狱" + prisoncd[sjPrison] + "回合.");
                    UIman.Dismiss();
                    isOver = true;
                }; break;
            // Uses baoshiKa if card 0 is held; otherwise only a tip is shown and the panel stays
            // open.
            case "prison1 button": if (isSel && role[indexPlayer].arrayLProp[0] > 0) { role[indexPlayer].baoshiKa(); role[indexPlayer].arrayPropPl(); UIman.Dismiss(); isOver = true; } else Tishi.ts.BrBaoshikaTS(); break;
            case "question0 button": if (isSel) { TalkManager.instance.RandomTiMu(TiMuPanel); UIman.BringIn("QuestionPanel"); } break;
            case "question1 button":
                if (isSel)
                {
                    // The shangjin card is refused while one is already active (tip 2) and when
                    // none is held (tip 1).
                    if (role[indexPlayer].arrayLProp[10] > 0 && !role[indexPlayer].isShangjin)
                    {
                        role[indexPlayer].shangjinKa();
                        role[indexPlayer].arrayLProp[10]--;
                        role[indexPlayer].arrayPropPl();
                        Tishi.ts.brShangjinTS(0);
                    }
                    else if (role[indexPlayer].isShangjin)
                    {
                        Tishi.ts.brShangjinTS(2);
                    }
                    else
                    {
                        Tishi.ts.brShangjinTS(1);
                    }
                }; break;
            case "shop0 button": if (isSel) { UIman.BringIn("Store panel"); } break;
            case "shop1 button": if (isSel) { UIman.Dismiss(); isOver = true; } break;
            // Each press flips role[0].isYe and calls ResetProp for the new value.
            case "ye0":
                {
                    if (!role[0].isYe)
                    {
                        role[0].isYe = true;
                        role[0].ResetProp();

                    }
                    else
                    {
                        role[0].isYe = false;
                        role[0].ResetProp();
                    }

                }; break;

            // Every prop button below is refused during the fork prompt, on an AI turn and while
            // walking. Each one uses a card, shows its effect at the piece, and sets isUseProp so
            // Update rolls once the effect animation ends.
            case "prop11":
                {
                    if (isTishi || indexPlayer != 0 || isRun)
                    {
                        return;
                    }
                    role[indexPlayer].arrayHHProp[Role.PROP_shenxing] = 1;
                    role[indexPlayer].arrayLProp[11]--;
                    role[indexPlayer].arrayPropPl();
                    TishiMark.instance.CreateTiShi("你使用了神行卡.");
                    isUseProp = true;
                    UsePropTX(indexPlayer, 11);
                }
                break;
            case "prop12":
                {
                    if (isTishi || indexPlayer != 0 || isRun)
                    {
                        return;
                    }
                    role[indexPlayer].arrayHHProp[Role.PROP_wubu] = 1;
                    role[indexPlayer].arrayLProp[12]--;
                    role[indexPlayer].arrayPropPl();
                    TishiMark.instance.CreateTiShi("你使用了五步卡.");
                    isUseProp = true;
                    UsePropTX(indexPlayer, 12);
                }
                break;
            case "prop13":
                {
                    if (isTishi || indexPlayer != 0 || isRun)
                    {
                        return;
                    }
                    // zhangjia is set to 6 on every other role.
                    for (int i = 0; i < 4; i++)
                    {
                        if (i != indexPlayer)
                        {
                            role[i].arrayHHProp[Role.PROP_zhangjia] = 6;
                        }
                    }
                    role[indexPlayer].arrayLProp[13]--;

                    role[indexPlayer].arrayPropPl();
                    role[indexPlayer].SetPrison(1);
                    TishiMark.instance.CreateTiShi("你使用了涨价卡.");
                    isUseProp = true;
                    UsePropTX(indexPlayer, 13);
                }
                break;
            case "prop7":
                {
                    if (isTishi || indexPlayer != 0 || isRun)
                    {
                        return;
                    }
                    TishiMark.instance.CreateTiShi("你使用了乌龟卡.");
                    for (int i = 0; i < 4; i++)
                    {
                        if (i != indexPlayer)
                        {
                            // Each opponent is handled on its own: card 9 answers with jiahuoKa;
                            // card 4 answers with fuchouKa but still receives the wugui effect for
                            // 3; any other opponent gets wugui 3 and the round it started in
                            // WuguiRounds.
                            if (role[i].arrayLProp[9] > 0)
                            {
                                role[indexPlayer].jiahuoKa(role, indexPlayer, i, 2);
                            }
                            else if (role[i].arrayLProp[4] > 0)
                            {
                                role[indexPlayer].fuchouKa(i, indexPlayer, 2);
                                role[i].arrayHHProp[Role.PROP_wugui] = 3;
                                role[i].WuguiRounds = Rounds;
                            }
                            else
                            {
                                role[i].arrayHHProp[Role.PROP_wugui] = 3;
                                role[i].WuguiRounds = Rounds;
                            }

                        }
                    }
                    role[indexPlayer].arrayLProp[7]--;

                    role[indexPlayer].arrayPropPl();
                    role[indexPlayer].SetPrison(1);
                    UsePropTX(indexPlayer, 7);
                    isUseProp = true;
                }
                break;
            case "prop14":
                {
                    if (isTishi || indexPlayer != 0 || isRun)
                    {
                        return;
                    }
                    role[indexPlayer].arrayHHProp[Role.PROP_zhuanxiang] = 1;
                    role[indexPlayer].arrayLProp[14]--;
                    role[indexPlayer].arrayPropPl();
                    TishiMark.instance.CreateTiShi("你使用了转向卡.");
                    isUseProp = true;
                    UsePropTX(indexPlayer, 14);
                }
                break;
            case "prop2":
                {
                    if (isTishi || indexPlayer != 0 || isRun)
                    {
                        return;
                    }
                    role[indexPlayer].arrayHHProp[Role.PROP_chafeng] = 1;
                    role[indexPlayer].SetPrison(1);
                    role[indexPlayer].arrayLProp[2]--;
                    role[indexPlayer].arrayPropPl();
                    TishiMark.instance.CreateTiShi("你使用了查封卡.");
                    isUseProp = true;
                    UsePropTX(indexPlayer, 2);
                }
                break;
            case "prop1":
                {
                    if (isTishi || indexPlayer != 0 || isRun)
                    {
                        return;
                    }
                    role[indexPlayer].arrayHHProp[Role.PROP_baoxian] = 6;
                    role[indexPlayer].arrayLProp[1]--;
                    role[indexPlayer].arrayPropPl();
                    TishiMark.instance.CreateTiShi("你使用了保险卡.");
                    isUseProp = true;
                    UsePropTX(indexPlayer, 1);
                }
                break;
            case "prop8":
                {
                    if (isTishi || indexPlayer != 0 || isRun)
                    {
                        return;
                    }
                    role[indexPlayer].arrayLProp[8]--;
                    role[indexPlayer].arrayPropPl();
                    TishiMark.instance.CreateTiShi("你使用了购物卡.");
                    // The shopping card opens the store and sets isSel, so turn logic waits while
                    // the store is open; isUseProp is not set, so no automatic roll follows.
                    UIman.BringIn("Store panel");
                    isSel = true;
                }
                break;
        }
    }
    #endregion
    /// <summary>
    /// Plays at most one card for the AI mover per turn, taking the first rule whose card is held
    /// and whose condition holds, in fixed priority order. One r from 1 to 10 serves every
    /// chance-based rule, and each rule has its own threshold.
    /// </summary>
    private void AiUseProp()
    {
        int money = role[indexPlayer].GetMoney();
        int r = UnityEngine.Random.Range(1, 11);

        // Insurance comes first whenever the AI's cash is under 10000.
        if (role[indexPlayer].arrayLProp[1] > 0 && money < 10000)
        {
            role[indexPlayer].arrayHHProp[Role.PROP_baoxian] = 6;
            role[indexPlayer].arrayLProp[1]--;
            role[indexPlayer].arrayPropPl();
            UsePropTX(indexPlayer, 1);
            TishiMark.instance.CreateTiShi(role[indexPlayer].roleName + "使用了保险卡.");
        }
        else if (role[indexPlayer].arrayLProp[14] > 0 && r < 4)
        {
            // Reached with r below 4, about 30 percent of the time when the card is held. Later
            // rules use r below 7 and below 6 against the same draw.
            role[indexPlayer].arrayHHProp[Role.PROP_zhuanxiang] = 1;
            role[indexPlayer].arrayLProp[14]--;
            role[indexPlayer].arrayPropPl();
            UsePropTX(indexPlayer, 14);
            TishiMark.instance.CreateTiShi(role[indexPlayer].roleName + "使用了转向卡.");
        }
        else if (role[indexPlayer].arrayLProp[2] > 0 && role[indexPlayer].GetChafenkaNum(indexPlayer, x, y) > 2)
        {
            role[indexPlayer].arrayHHProp[Role.PROP_chafeng] = 1;
            role[indexPlayer].SetPrison(1);
            role[indexPlayer].arrayLProp[2]--;
            role[indexPlayer].arrayPropPl();
            UsePropTX(indexPlayer, 2);
            TishiMark.instance.CreateTiShi(role[indexPlayer].roleName + "使用了查封卡.");
        }
        else if (role[indexPlayer].arrayLProp[11] > 0 && r < 7)
        {
            role[indexPlayer].arrayHHProp[Role.PROP_shenxing] = 1;
            role[indexPlayer].arrayLProp[11]--;
            role[indexPlayer].arrayPropPl();
            UsePropTX(indexPlayer, 11);
            TishiMark.instance.CreateTiShi(role[indexPlayer].roleName + "使用了神行卡.");
        }
        else if (role[indexPlayer].arrayLProp[13] > 0 && role[indexPlayer].GetPlayerDipiNum(indexPlayer) > 4)
        {
            for (int i = 0; i < 4; i++)
            {
                if (i != indexPlayer)
                {
                    role[i].arrayHHProp[Role.PROP_zhangjia] = 6;
                }
            }
            role[indexPlayer].arrayLProp[13]--;
            role[indexPlayer].arrayPropPl();
            role[indexPlayer].SetPrison(1);
            UsePropTX(indexPlayer, 13);
            TishiMark.instance.CreateTiShi(role[indexPlayer].roleName + "使用了涨价卡.");
        }
        else if (role[indexPlayer].arrayLProp[12] > 0 && r < 6)
        {
            role[indexPlayer].arrayHHProp[Role.PROP_wubu] = 1;
            role[indexPlayer].arrayLProp[12]--;
            role[indexPlayer].arrayPropPl();
            UsePropTX(indexPlayer, 12);
            TishiMark.instance.CreateTiShi(role[indexPlayer].roleName + "使用了五步卡.");
        }
        else if (role[indexPlayer].arrayLProp[7] > 0)
        {
            TishiMark.instance.CreateTiShi(role[indexPlayer].roleName + "使用了乌龟卡.");
            for (int i = 0; i < 4; i++)
            {
                if (i != indexPlayer)
                {
                    if (role[i].arrayLProp[9] > 0)
                    {
                        role[indexPlayer].jiahuoKa(role, indexPlayer, i, 2);
                    }
                    else if (role[i].arrayLProp[4] > 0)
                    {
                        role[indexPlayer].fuchouKa(i, indexPlayer, 2);
                        role[i].arrayHHProp[Role.PROP_wugui] = 3;
                        role[i].WuguiRounds = Rounds;
                    }
                    else
                    {
                        role[i].arrayHHProp[Role.PROP_wugui] = 3;
                        role[i].WuguiRounds = Rounds;
                    }
                }

            }
            role[indexPlayer].arrayLProp[7]--;
            role[indexPlayer].arrayPropPl();
            role[indexPlayer].SetPrison(1);
            UsePropTX(indexPlayer, 7);
        }

        else if (role[indexPlayer].arrayLProp[8] > 0 && money > 15000 && role[indexPlayer].propNum - role[indexPlayer].arrayLProp[8] == 0)
        {
            // Only reached when the cash is over 15000 and card 8 is the only kind held. Setting
            // isPrison makes Update skip this AI's walk, as for a jailed piece.
            storesl.AIaddProp(indexPlayer, 3);
            role[indexPlayer].arrayLProp[8]--;
            role[indexPlayer].arrayPropPl();
            role[indexPlayer].isPrison = true;
            UsePropTX(indexPlayer, 8);
            TishiMark.instance.CreateTiShi(role[indexPlayer].roleName + "使用了购物卡.");
        }
    }
    /// <summary>
    /// Puts the prop effect sprite 40 units above the user's piece, plays "texiao" and shows the
    /// card's picture by state. Update waits for this animation before rolling.
    /// </summary>
    private void UsePropTX(int index, int propType)
    {
        AirVector3.Set(player[index].transform.position.x, player[index].transform.position.y + 40, player[index].transform.position.z - 1);
        PropTx.transform.position = AirVector3;
        PropTx.PlayAnim("texiao");
        PropTu.SetState(propType);
    }
    /// <summary>
    /// Moves the effect sprite back to waiPropMark; Update does this just before each automatic
    /// roll.
    /// </summary>
    private void ReSetPropTx()
    {
        PropTx.transform.position = waiPropMark.transform.position;
    }
    /// <summary>
    /// Sets the four exit flags for the mover's current cell. An exit is open when the neighbour is
    /// inside the grid and not -1. The direction opposite lastFx is always closed: 0 down closes
    /// up, 1 right closes left, 2 up closes down, 3 left closes right. Any other lastFx opens all
    /// four.
    /// </summary>
    private void Fx()
    {
        if (role[indexPlayer].lastFx == 0)//last==0
        {
            if (y < mapNum.DFGCmapSz.GetLength(1) - 1 && mapNum.DFGCmapSz[x, y + 1] != -1)
            {
                isRight = true;
            }
            else
            {
                isRight = false;
            }
            if (x < mapNum.DFGCmapSz.GetLength(0) - 1 && mapNum.DFGCmapSz[x + 1, y] != -1)
            {
                isDown = true;
            }
            else
            {
                isDown = false;
            }
            if (y > 0 && mapNum.DFGCmapSz[x, y - 1] != -1)
            {
                isLeft = true;
            }
            else
            {
                isLeft = false;
            }
            isUp = false;
        }
        else if (role[indexPlayer].lastFx == 1)//last==1
        {
            if (y < mapNum.DFGCmapSz.GetLength(1) - 1 && mapNum.DFGCmapSz[x, y + 1] != -1)
            {
                isRight = true;
            }
            else
            {
                isRight = false;
            }
            if (x < mapNum.DFGCmapSz.GetLength(0) - 1 && mapNum.DFGCmapSz[x + 1, y] != -1)
            {
                isDown = true;
            }
            else
            {
                isDown = false;
            }
            if (x > 0 && mapNum.DFGCmapSz[x - 1, y] != -1)
            {
                isUp = true;
            }
            else
            {
                isUp = false;
            }
            isLeft = false;
        }
        else if (role[indexPlayer].lastFx == 2)//last==2
        {
            if (y < mapNum.DFGCmapSz.GetLength(1) - 1 && mapNum.DFGCmapSz[x, y + 1] != -1)
            {
                isRight = true;
            }
            else
            {
                isRight = false;
            }
            if (x > 0 && mapNum.DFGCmapSz[x - 1, y] != -1)
            {
                isUp = true;
            }
            else
            {
                isUp = false;
            }
            if (y > 0 && mapNum.DFGCmapSz[x, y - 1] != -1)
            {
                isLeft = true;
            }
            else
            {
                isLeft = false;
            }
            isDown = false;
        }
        else if (role[indexPlayer].lastFx == 3)//last==3
        {
            if (x < mapNum.DFGCmapSz.GetLength(0) - 1 && mapNum.DFGCmapSz[x + 1, y] != -1)
            {
                isDown = true;
            }
            else
            {
                isDown = false;
            }

            if (x > 0 && mapNum.DFGCmapSz[x - 1, y] != -1)
            {
                isUp = true;
            }
            else
            {
                isUp = false;
            }
            if (y > 0 && mapNum.DFGCmapSz[x, y - 1] != -1)
            {
                isLeft = true;
            }
            else
            {
                isLeft = false;
            }
            isRight = false;
        }
        else//last==4
        {
            // For any other lastFx value no direction is excluded, so all four in-grid, non-empty
            // neighbours are open.
            if (y < mapNum.DFGCmapSz.GetLength(1) - 1 && mapNum.DFGCmapSz[x, y + 1] != -1)
            {
                isRight = true;
            }
            else
            {
                isRight = false;
            }
            if (x < mapNum.DFGCmapSz.GetLength(0) - 1 && mapNum.DFGCmapSz[x + 1, y] != -1)
            {
                isDown = true;
            }
            else
            {
                isDown = false;
            }
            if (x > 0 && mapNum.DFGCmapSz[x - 1, y] != -1)
            {
                isUp = true;
            }
            else
            {
                isUp = false;
            }

            if (y > 0 && mapNum.DFGCmapSz[x, y - 1] != -1)
            {
                isLeft = true;
            }
            else
            {
                isLeft = false;
            }
        }
    }

    /// <summary>
    /// Shows every CSW marker, then hides each one whose cell holds a piece. Other pieces are found
    /// from their stored role positions and the mover from the live x and y, because
    /// role[indexPlayer] is only updated when a move ends.
    /// </summary>
    private void biaojixiaoshi()
    {
        foreach (GameObject i in CSW)
        {
            if (i != null)
            {
                i.renderer.enabled = true;
            }
        }
        for (int j = 0; j < role.Length; j++)
        {
            for (int i = 0; i < arrayCSW.GetLength(0); i++)
            {
                if (role[j].x == arrayCSW[i, 0] && role[j].y == arrayCSW[i, 1] && j != indexPlayer)
                {
                    CSW[i].renderer.enabled = false;
                }
            }
        }
        for (int i = 0; i < arrayCSW.GetLength(0); i++)
        {
            if (x == arrayCSW[i, 0] && y == arrayCSW[i, 1])
            {
                CSW[i].renderer.enabled = false;
            }
        }

    }

    /// <summary>
    /// Charges the toll for stopping on an opponent's plot at (x, y). The plot must have level 1 or
    /// more and an owner, because both are used as indices minus 1. A dipiFeng value from 1 to 5
    /// waives the toll and ends the turn; otherwise the base is dipiGLMoney[level - 1], doubled by
    /// isDoubleMoney.
    /// </summary>
    private void Guolufei()
    {
        if (Role.dipiFeng[x, y] > 0 && Role.dipiFeng[x, y] < 6)
        {
            isOver = true;
        }
        else if (role[indexPlayer].isAi)
        {
            // For example, a level-2 plot has base dipiGLMoney[1]; with isDoubleMoney set it
            // becomes twice that.
            int jifei = !isDoubleMoney ? Role.dipiGLMoney[Role.dipiLevel[x, y] - 1] : Role.dipiGLMoney[Role.dipiLevel[x, y] - 1] * 2;
            // With insurance the payer owes half, using integer division, so 2999 becomes 1499. If
            // the payer can afford that half, the payer gives it, Bank_Money gives another half,
            // and the owner receives both halves; otherwise Bank_Money funds the owner's half and
            // ForceQuqian collects from the payer.
            if (isBaoxian)
            {
                if (jifei / 2 > role[indexPlayer].GetMoney())
                {
                    jifei = jifei / 2;
                    Role.Bank_Money -= jifei;
                    role[Role.dipiPlayer[x, y] - 1].jiaqian(jifei);
                    role[indexPlayer].ForceQuqian(Role.dipiPlayer[x, y] - 1, jifei, indexPlayer);
                    Debug.Log("ai扣钱");
                }
                else
                {
                    Debug.Log("ai");
                    jifei = jifei / 2;
                    role[indexPlayer].jianqian(jifei);
                    Role.Bank_Money -= jifei;
                    role[Role.dipiPlayer[x, y] - 1].jiaqian(jifei * 2);
                }

            }
            else
            {
                if (jifei > role[indexPlayer].GetMoney())
                {
                    role[indexPlayer].ForceQuqian(Role.dipiPlayer[x, y] - 1, jifei, indexPlayer);
                    Debug.Log("ai扣钱");
                }
                else
                {
                    Debug.Log("ai");
                    role[indexPlayer].jianqian(jifei);
                    role[Role.dipiPlayer[x, y] - 1].jiaqian(jifei);
                }
            }
        }
        else
        {
            // Same insurance split for the human: NEWjifei is half of the charged amount, and
            // jifei is the full charged amount the owner receives when the payer can afford the
            // half. With base 3000 and no doubling, the player pays 1500, the bank 1500 and the
            // owner gets 3000.
            if (isBaoxian)
            {
                int NEWjifei = !isDoubleMoney ? Role.dipiGLMoney[Role.dipiLevel[x, y] - 1] / 2 : Role.dipiGLMoney[Role.dipiLevel[x, y] - 1];
                int jifei = !isDoubleMoney ? Role.dipiGLMoney[Role.dipiLevel[x, y] - 1] : Role.dipiGLMoney[Role.dipiLevel[x, y] - 1] * 2;
                if (NEWjifei > role[indexPlayer].GetMoney())
                {
                    Role.Bank_Money -= NEWjifei;
                    role[Role.dipiPlayer[x, y] - 1].jiaqian(NEWjifei);
                    role[indexPlayer].ForceQuqian(Role.dipiPlayer[x, y] - 1, NEWjifei, indexPlayer);
                }
                else
                {
                    role[indexPlayer].jianqian(NEWjifei);
                    Role.Bank_Money -= NEWjifei;
                    role[Role.dipiPlayer[x, y] - 1].jiaqian(jifei);
                }
                gouluText.Text = "路过他人建筑,需要交纳" + NEWjifei + "元.";
                Tishi.ts.brGouluTS();
            }
            else
            {
                int jifei = !isDoubleMoney ? Role.dipiGLMoney[Role.dipiLevel[x, y] - 1] : Role.dipiGLMoney[Role.dipiLevel[x, y] - 1] * 2;
                if (jifei > role[indexPlayer].GetMoney())
                {
                    role[indexPlayer].ForceQuqian(Role.dipiPlayer[x, y] - 1, jifei, indexPlayer);
                }
                else
                {
                    role[Role.dipiPlayer[x, y] - 1].jiaqian(jifei);
                    role[indexPlayer].jianqian(jifei);
                }
                gouluText.Text = "路过他人建筑,需要交纳" + jifei + "元.";
                Tishi.ts.brGouluTS();
            }

        }
        // Both one-shot modifiers are cleared after every toll, including a waived one, so they
        // apply to one toll only.
        isDoubleMoney = false;
        isBaoxian = false;
    }

    /// <summary>
    /// Plays the build sound, sets the plot sprite to its new level, hides it and plays the build
    /// animation over it. The isSel branch of Update waits for that animation to stop, shows the
    /// sprite again and ends the turn.
    /// </summary>
    private void PlaySJdh()
    {
        MusicManager.MM.PlayAudio(MusicManager.MM.Build);
        dipi[mapNum.DFGCmapDP[x, y]].SetState(Role.dipiLevel[x, y]);
        dipi[mapNum.DFGCmapDP[x, y]].Hide(true);
        shenjidh.transform.position = dipi[mapNum.DFGCmapDP[x, y]].transform.position;
        shenjidh.Hide(false);
        shenjidh.PlayAnim(0);
    }
    /// <summary>
    /// Extra effects that go with some wenshen draws: indices 0 and 6 jail for 1 round, 3 runs
    /// sjDeleteProp, 9 adds prop 1. Every other index has no extra effect.
    /// </summary>
    public void wenshenEW(int sj)
    {
        switch (sj)
        {
            case 0:
                role[indexPlayer].SetPrison(1);
                TishiMark.instance.CreateTiShi(role[indexPlayer].roleName + "入狱" + 1 + "回合.");
                break;
            case 3:
                role[indexPlayer].sjDeleteProp();
                break;
            case 6:
                role[indexPlayer].SetPrison(1);
                TishiMark.instance.CreateTiShi(role[indexPlayer].roleName + "入狱" + 1 + "回合.");
                break;
            case 9:

                role[indexPlayer].addProp(1);

                break;
        }
    }
    /// <summary>
    /// Extra props that go with some caishen draws: index 0 gives prop 10, 3 prop 1, 7 prop 8, 8
    /// prop 11, and 9 a random one through sjAddProp. Every other index gives nothing extra.
    /// </summary>
    public void caishenEW(int sj)
    {
        switch (sj)
        {
            case 0:
                role[indexPlayer].addProp(10);
                role[indexPlayer].arrayPropPl();
                break;
            case 3:

                role[indexPlayer].addProp(1);
                role[indexPlayer].arrayPropPl();
                break;
            case 7:
                role[indexPlayer].addProp(8);
                role[indexPlayer].arrayPropPl();
                break;

            case 8:

                role[indexPlayer].addProp(11);
                role[indexPlayer].arrayPropPl();
                break;
            case 9:

                role[indexPlayer].sjAddProp();

                break;
        }
    }

    /// <summary>
    /// Resolves the tile the mover stopped on by its type in DFGCmapGZ. Cases that finish at once
    /// set isSel to false and the turn passes at the end of this method. Cases that open a panel
    /// leave isSel true, and a listener action or the build animation ends the turn through isOver.
    /// </summary>
    private void gzShijian()
    {
        switch (mapNum.DFGCmapGZ[x, y])
        {
            case 0://起始
                isSel = false;
                break;
            case 1://地皮
                {
                    // AI land rule: build on an unowned or own plot below level 3 when it stays
                    // above 10000 afterwards. On an opponent's plot it tries goudiKa, then
                    // feidanKa, then chaiwuKa, and otherwise pays the toll.
                    if (role[indexPlayer].isAi)
                    {
                        if (Role.dipiPlayer[x, y] == 0 || Role.dipiPlayer[x, y] == (indexPlayer + 1))
                        {
                            if (Role.dipiLevel[x, y] < 3)
                            {
                                // The AI builds only if its cash minus the next level's price
                                // stays above 10000; with 18000 cash and a price of 5000 it
                                // builds, leaving 13000.
                                if (role[indexPlayer].GetMoney() - Role.dipiGMMoney[Role.dipiLevel[x, y]] > 10000)
                                {
                                    Role.dipiPlayer[x, y] = indexPlayer + 1;
                                    Role.dipiLevel[x, y]++;
                                    role[indexPlayer].jianqian(Role.dipiGMMoney[Role.dipiLevel[x, y] - 1]);
                                    Role.Bank_Money += Role.dipiGMMoney[Role.dipiLevel[x, y] - 1];
                                    PlaySJdh();
                                }
                                else
                                {
                                    isSel = false;
                                }


                                // This break leaves the whole switch, so the opponent logic below
                                // is skipped. After a build isSel stays true and the animation
                                // ends the turn; without a build isSel is false and the turn
                                // passes at once.
                                break;
                            }
                        }


                        // Reached for a maxed own plot, which needs nothing, or for an opponent's
                        // plot.
                        if (Role.dipiPlayer[x, y] == indexPlayer + 1)
                        {
                            isSel = false;
                        }
                        else
                        {
                            int sjq = 0;
                            for (int i = 0; i < Role.dipiLevel[x, y]; i++)
                            {
                                sjq += Role.dipiGMMoney[i];
                            }
                            // goudiKa needs more than 10000 left after paying sjq, the total of
                            // the plot's build costs.
                            if (role[indexPlayer].arrayLProp[6] > 0 && role[indexPlayer].GetMoney() - sjq > 10000)
                            {
                                role[indexPlayer].goudiKa(x, y, role, indexPlayer);
                                role[indexPlayer].arrayLProp[6]--;

                                role[indexPlayer].arrayPropPl();
                            }
                            else if (role[indexPlayer].arrayLProp[5] > 0)
                            {
                                if (role[Role.dipiPlayer[x, y] - 1].arrayLProp[9] > 0)
                                {
                                    role[indexPlayer].jiahuoKa(role, indexPlayer, Role.dipiPlayer[x, y] - 1, 0);
                                }
                                else if (role[Role.dipiPlayer[x, y] - 1].arrayLProp[4] > 0)
                                {
                                    role[indexPlayer].fuchouKa(Role.dipiPlayer[x, y] - 1, indexPlayer, 0);
                                }
                                else
                                {
                                    TishiMark.instance.CreateTiShi(role[indexPlayer].roleName + "使用了飞弹卡.");
                                    role[indexPlayer].feidanKa(x, y);
                                    Role.dipiFeng[x, y] = 0;
                                }
                                if (Role.dipiLevel[x, y] != 0)
                                {
                                    Guolufei();
                                }
                                role[indexPlayer].arrayLProp[5]--;
                                role[indexPlayer].arrayPropPl();
                            }
                            else if (role[indexPlayer].arrayLProp[3] > 0)
                            {
                                if (role[Role.dipiPlayer[x, y] - 1].arrayLProp[9] > 0)
                                {
                                    role[indexPlayer].jiahuoKa(role, indexPlayer, Role.dipiPlayer[x, y] - 1, 1);
                                }
                                else if (role[Role.dipiPlayer[x, y] - 1].arrayLProp[4] > 0)
                                {
                                    role[indexPlayer].fuchouKa(Role.dipiPlayer[x, y] - 1, indexPlayer, 1);
                                }
                                else
                                {
                                    TishiMark.instance.CreateTiShi(role[indexPlayer].roleName + "使用了拆屋卡.");
                                    role[indexPlayer].chaiwuKa(x, y);
                                }
                                if (Role.dipiLevel[x, y] != 0)
                                {
                                    Guolufei();
                                }
                                role[indexPlayer].arrayLProp[3]--;
                                role[indexPlayer].arrayPropPl();

                            }
                            else
                            {
                                // The toll is skipped on a sealed plot, one with dipiFeng from 1
                                // to 5.
                                if (!(Role.dipiFeng[x, y] > 0 && Role.dipiFeng[x, y] < 6))
                                {
                                    if (Role.dipiPlayer[x, y] != 0)
                                    {
                                        Guolufei();
                                    }
                                }
                            }
                            // Every AI opponent-plot path finishes within this call, so the turn
                            // passes and the modifiers are cleared even when no toll was charged.
                            isSel = false;
                            isDoubleMoney = false;
                            isBaoxian = false;
                        }
                    }
                    else
                    {
                        // Human land rule: an affordable build or upgrade on an unowned or own
                        // plot below level 3 opens the confirm panel with sjType 0. An opponent's
                        // plot offers forced occupation or one card in priority order, and
                        // otherwise the toll is charged on the spot.
                        if (Role.dipiPlayer[x, y] == 0 || Role.dipiPlayer[x, y] == (indexPlayer + 1))
                        {
                            if (Role.dipiLevel[x, y] < 3)
                            {
                                // The price shown and checked is dipiGMMoney at the current level,
                                // which is the cost of the next level; cash must be strictly
                                // greater than that price.
                                if (role[indexPlayer].GetMoney() > Role.dipiGMMoney[Role.dipiLevel[x, y]])
                                {
                                    sjType = 0;
                                    shenjiText.Text = "确定升级房屋？需要支付" + Role.dipiGMMoney[Role.dipiLevel[x, y]] + "元.";
                                    MusicManager.MM.PlayAudio(MusicManager.MM.Prompt);
                                    UIman.BringIn("shenji panel");
                                }
                                else
                                {
                                    isSel = false;
                                }
                                break;
                            }
                        }


                        if (Role.dipiPlayer[x, y] == indexPlayer + 1)
                        {
                            isSel = false;
                        }
                        else
                        {
                            int sjq = 0;

                            for (int i = 0; i < Role.dipiLevel[x, y]; i++)
                            {
                                sjq += Role.dipiGMMoney[i];
                            }
                            // Only the first available option is offered: forced occupation, then
                            // goudiKa if cash exceeds sjq, then feidanKa, then chaiwuKa. All of
                            // them use sjType 1, and the confirm branch of listener re-checks them
                            // in the same order.
                            if (DCDH > 0)
                            {
                                sjType = 1;
                                shenjiText.Text = "确定使用强制占领机会么？还剩" + DCDH + ".";
                                MusicManager.MM.PlayAudio(MusicManager.MM.Prompt);
                                UIman.BringIn("shenji panel");
                            }
                            else if (role[indexPlayer].arrayLProp[6] > 0 && role[indexPlayer].GetMoney() > sjq)
                            {
                                sjType = 1;
                                shenjiText.Text = "确认使用购地卡,需要支付" + sjq + "元？";
                                MusicManager.MM.PlayAudio(MusicManager.MM.Prompt);
                                UIman.BringIn("shenji panel");
                            }
                            else if (role[indexPlayer].arrayLProp[5] > 0)
                            {
                                sjType = 1;
                                shenjiText.Text = "确认使用飞弹卡？";
                                MusicManager.MM.PlayAudio(MusicManager.MM.Prompt);
                                UIman.BringIn("shenji panel");
                            }
                            else if (role[indexPlayer].arrayLProp[3] > 0)
                            {
                                sjType = 1;
                                shenjiText.Text = "确认使用拆屋卡？";
                                MusicManager.MM.PlayAudio(MusicManager.MM.Prompt);
                                UIman.BringIn("shenji panel");
                            }
                            else
                            {
                                // A sealed plot costs nothing and ends the turn. Otherwise the
                                // toll is charged here with the same insurance and doubling rules
                                // as Guolufei, and isSel stays true while the toll tip is shown.
                                if (Role.dipiFeng[x, y] > 0 && Role.dipiFeng[x, y] < 6)
                                {
                                    isSel = false;
                                }
                                else  if(isBaoxian)
                                {
                                    int NEWjifei = !isDoubleMoney ? Role.dipiGLMoney[Role.dipiLevel[x, y] - 1] / 2 : Role.dipiGLMoney[Role.dipiLevel[x, y] - 1];
                                    int jifei = !isDoubleMoney ? Role.dipiGLMoney[Role.dipiLevel[x, y] - 1] : Role.dipiGLMoney[Role.dipiLevel[x, y] - 1] * 2;
                                    if (NEWjifei > role[indexPlayer].GetMoney())
                                    {
                                        Role.Bank_Money -= NEWjifei;
                                        role[Role.dipiPlayer[x, y] - 1].jiaqian(NEWjifei);
                                        role[indexPlayer].ForceQuqian(Role.dipiPlayer[x, y] - 1, NEWjifei, indexPlayer);
                                    }
                                    else
                                    {
                                        role[indexPlayer].jianqian(NEWjifei);
                                        Role.Bank_Money -= NEWjifei;
                                        role[Role.dipiPlayer[x, y] - 1].jiaqian(jifei);
                                    }
                                    gouluText.Text = "路过他人建筑,需要交纳" + NEWjifei + "元.";
                                    Tishi.ts.brGouluTS();
                                }
                                else
                                {
                                    int jifei = !isDoubleMoney ? Role.dipiGLMoney[Role.dipiLevel[x, y] - 1] : Role.dipiGLMoney[Role.dipiLevel[x, y] - 1] * 2;
                                    if (jifei > role[indexPlayer].GetMoney())
                                    {
                                        role[indexPlayer].ForceQuqian(Role.dipiPlayer[x, y] - 1, jifei, indexPlayer);
                                    }
                                    else
                                    {
                                        role[Role.dipiPlayer[x, y] - 1].jiaqian(jifei);
                                        role[indexPlayer].jianqian(jifei);
                                    }
                                    gouluText.Text = "路过他人建筑,需要交纳" + jifei + "元.";
                                    Tishi.ts.brGouluTS();
                                }
                                isDoubleMoney = false;
                                isBaoxian = false;
                            }
                        }
                    }
                    break;
                }
            case 2://问号
                {
                    if (role[indexPlayer].isAi)
                    {
                        // The AI uses its shangjin card whenever it has one. With r above 7, 3
                        // draws in 10, it gets a random prop plus 2000, or 4000 while shangjin is
                        // active, paid out of Bank_Money. The shangjin flag is cleared either way.
                        int r = UnityEngine.Random.Range(1, 11);
                        if (role[indexPlayer].arrayLProp[10] > 0)
                        {
                            role[indexPlayer].shangjinKa();
                            role[indexPlayer].arrayLProp[10]--;

                            role[indexPlayer].arrayPropPl();
                        }
                        // r is 1 to 10, so values 8, 9 and 10 pay out.
                        if (r > 7)
                        {
                            int qian = role[indexPlayer].isShangjin ? 4000 : 2000;
                            role[indexPlayer].sjAddProp();
                            role[indexPlayer].jiaqian(qian);
                            Role.Bank_Money -= qian;
                        }
                        role[indexPlayer].isShangjin = false;
                        isSel = false;
                    }
                    else
                    {
                        MusicManager.MM.PlayAudio(MusicManager.MM.Prompt);
                        UIman.BringIn("question panel");
                    }

                    break;
                }
            case 3://商店
                {
                    if (role[indexPlayer].isAi)
                    {
                        if (role[indexPlayer].GetMoney() > 15000)
                        {
                            storesl.AIaddProp(indexPlayer, 3);
                        }
                        isSel = false;
                    }
                    else
                    {
                        MusicManager.MM.PlayAudio(MusicManager.MM.Prompt);
                        UIman.BringIn("shop panel");
                    }
                    break;
                }
            // The draw r from 0 to 9 indexes both wenshen tables. The human is charged at once and
            // shown the text, while the extra effect waits in sjWs for the tishi0 button; the AI
            // is charged and given the extra effect straight away.
            case 4://瘟神格
                {
                    int r = UnityEngine.Random.Range(0, 10);
                    // If cash is short the loss goes through ForceQuqian and Bank_Money is not
                    // credited.
                    if (!role[indexPlayer].isAi)
                    {
                        tishiLable.Text = wenshenText[r];
                        wenshenXSText.Text = wenshenText[r];
                        tishiTupian.width = 60;
                        tishiTupian.SetState(1);
                        MusicManager.MM.PlayAudio(MusicManager.MM.Prompt);
                        UIman.BringIn("tishi panel");
                        if (wenshen[r] > role[indexPlayer].GetMoney())
                        {
                            role[indexPlayer].ForceQuqian(wenshen[r], indexPlayer);
                        }
                        else
                        {
                            role[indexPlayer].jianqian(wenshen[r]);
                            Role.Bank_Money += wenshen[r];
                        }
                        TishiMark.instance.CreateTiShi("你经过瘟神格意外损失" + wenshen[r] + "元.");

                        // Remembering r and the table lets tishi0 apply the extra effect after the
                        // player has read the message.
                        sjWs = r;
                        isEWwenshen = true;

                    }
                    else
                    {
                        if (wenshen[r] > role[indexPlayer].GetMoney())
                        {
                            role[indexPlayer].ForceQuqian(wenshen[r], indexPlayer);
                        }
                        else
                        {
                            role[indexPlayer].jianqian(wenshen[r]);
                            Role.Bank_Money += wenshen[r];
                        }
                        wenshenEW(r);
                        TishiMark.instance.CreateTiShi(role[indexPlayer].roleName + "经过瘟神格意外损失" + wenshen[r] + "元.");
                        isSel = false;
                    }
                    break;
                }
            // Same draw as the wenshen tile, but caishen[r] is added to the mover and taken from
            // Bank_Money. The human's extra props wait in sjCs for tishi0.
            case 5:
                {
                    int r = UnityEngine.Random.Range(0, 10);
                    if (!role[indexPlayer].isAi)
                    {

                        wenshenXSText.Text = caishenText[r];
                        tishiTupian.width = 90;
                        tishiTupian.SetState(0);
                        MusicManager.MM.PlayAudio(MusicManager.MM.Prompt);
                        UIman.BringIn("tishi panel");
                        role[indexPlayer].jiaqian(caishen[r]);
                        Role.Bank_Money -= caishen[r];
                        isEWwenshen = false;
                        sjCs = r;
                        TishiMark.instance.CreateTiShi("你经过财神格意外获得" + caishen[r] + "元.");
                    }
                    else
                    {
                        role[indexPlayer].jiaqian(caishen[r]);
                        Role.Bank_Money -= caishen[r];
                        caishenEW(r);
                        TishiMark.instance.CreateTiShi(role[indexPlayer].roleName + "经过财神格意外获得" + caishen[r] + "元.");
                        isSel = false;
                    }

                    break;
                }
            case 6:
                {
                    if (role[indexPlayer].isAi)
                    {
                        // AI bank strategy compares cash with mon, the starting money of the
                        // current map. With mon 20000: cash 15000 lies between 12000 and 30000, so
                        // it deposits 10 to 30 percent, 3000 for bl 2. Above 30000 it deposits 20
                        // to 40 percent; between 6000 and 12000 it withdraws 30 to 50 percent of
                        // its deposit; below 6000 it withdraws everything.
                        int mon = Role.initMoney[Role.initMap];
                        int bl = 0;
                        int qian = 0;
                        // The bounds are strict, so cash exactly at 0.6, 0.3 or 1.5 times mon
                        // matches no branch and nothing is moved.
                        if (role[indexPlayer].GetMoney() > mon * 0.6 && role[indexPlayer].GetMoney() < mon * 1.5)
                        {
                            bl = UnityEngine.Random.Range(1, 4);
                            qian = role[indexPlayer].GetMoney() * bl / 10;
                            role[indexPlayer].cunkuan(qian);


                        }
                        else if (role[indexPlayer].GetMoney() > mon * 1.5)
                        {
                            bl = UnityEngine.Random.Range(2, 5);
                            qian = role[indexPlayer].GetMoney() * bl / 10;
                            role[indexPlayer].cunkuan(qian);


                        }
                        else if (role[indexPlayer].GetMoney() < mon * 0.6 && role[indexPlayer].GetMoney() > mon * 0.3)
                        {
                            bl = UnityEngine.Random.Range(3, 6);
                            qian = role[indexPlayer].GetDeposit() * bl / 10;
                            role[indexPlayer].qukuan(qian);

                        }
                        else if (role[indexPlayer].GetMoney() < mon * 0.3)
                        {
                            role[indexPlayer].qukuan(role[indexPlayer].GetDeposit());
                        }
                        isSel = false;
                    }
                    else
                    {
                        MusicManager.MM.PlayAudio(MusicManager.MM.Prompt);
                        UIman.BringIn("bank panel");
                    }
                    break;
                }
            // r from 0 to 4 indexes the three prison tables. The human gets the prison panel and
            // pays or uses a card there. The AI uses baoshiKa if it holds card 0; otherwise it
            // pays the fine, through ForceQuqian when short, and is jailed for prisoncd[r] rounds.
            case 7:
                {
                    int r = UnityEngine.Random.Range(0, 5);
                    if (!role[indexPlayer].isAi)
                    {
                        MusicManager.MM.PlayAudio(MusicManager.MM.Prompt);
                        UIman.BringIn("prison panel");
                        prisonLable.Text = prisonText[r];
                        sjPrison = r;
                    }
                    else
                    {
                        if (role[indexPlayer].arrayLProp[0] > 0)
                        {
                            role[indexPlayer].baoshiKa();
                        }
                        else
                        {
                            if (prisoncf[r] > role[indexPlayer].GetMoney())
                            {
                                role[indexPlayer].ForceQuqian(prisoncf[r], indexPlayer);
                            }
                            else
                            {
                                role[indexPlayer].jianqian(prisoncf[r]);
                                Role.Bank_Money += prisoncf[r];
                            }
                            role[indexPlayer].SetPrison(prisoncd[r]);
                            TishiMark.instance.CreateTiShi(role[indexPlayer].roleName + "入狱" + prisoncd[r] + "回合.");
                        }
                        isSel = false;
                    }
                } break;

        }
        // Same turn handover as the isOver branch of Update: next of four players, per-turn flags
        // cleared, position loaded, and on wrapping to player 0 a new round with a possible rate
        // change, interest and seal countdown.
        if (!isSel)
        {
            indexPlayer = (indexPlayer + 1) % 4;
            isSel = false;
            isOver = false;
            isInitXY = false;
            isUseProp = false;
            x = role[indexPlayer].x;
            y = role[indexPlayer].y;
            if (indexPlayer == 0)
            {
                Tishi.ts.brChushou();
                Rounds++;
                if (Rounds % 5 == 0)
                {
                    Interest_rate = UnityEngine.Random.Range(5, 21) / 1000.0f;
                    TishiMark.instance.CreateTiShi("利率调整至" + Interest_rate * 100 + "%.");
                }
                for (int i = 0; i < role.Length; i++)
                {
                    role[i].jiaLixi(Interest_rate);
                }
                for (int i = 0; i < Role.dipiFeng.GetLength(0); i++)
                {
                    for (int j = 0; j < Role.dipiFeng.GetLength(1); j++)
                    {
                        if (Role.dipiFeng[i, j] > 0)
                        {
                            Role.dipiFeng[i, j]--;
                        }
                    }
                }
            }
        }
    }
}
