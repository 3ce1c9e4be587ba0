// The game's scene, built in code as the Unity scene and prefabs held it: every object that the
// scripts find by name or path, every field that the Inspector filled, and the prefabs that
// Resources.Load asks for. Art is blank.
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Builds the whole scene in code from plain GameObjects and components, setting each script's
    /// public fields where Inspector values would be. Build first calls BuildPrefabs, which
    /// registers with Resources the templates that scripts load by path: the board, card buttons,
    /// role sprites and tile parts. It then makes the music manager, the cameras, the board's UI
    /// and the in-game panels. After those come the question and notice managers, JuqingManager,
    /// the main menu panels and the game menu, linked as they are made. Names such as "up button",
    /// "next button" and "back button" occur under several parents, and Game.Tap taps the first
    /// visible control of the name.
    /// </summary>
    public static class Scene
    {
        /// <summary>
        /// Off-screen spot: Game.Visible treats an object at exactly this position, or one under
        /// it, as not on screen; waiPropMark and fxtishi start here.
        /// </summary>
        public static readonly Vector3 Parked = new Vector3(-5000, -5000, 0);

        // The timed notices cover the whole screen: no control can be tapped while one is shown.
        public static readonly string[] Covering = { "GameStartPanel", "chushouPanel", "huihePanel", "pochangPanel", "shuPanel", "TimePanel", "yingPanel" };

        /// <summary>
        /// The position is set with z 0 before parenting; a null parent leaves a root object.
        /// </summary>
        static GameObject Obj(string name, Transform parent, float x = 0, float y = 0)
        {
            var g = new GameObject(name);
            g.transform.position = new Vector3(x, y, 0);
            if (parent != null) g.transform.parent = parent;
            return g;
        }

        /// <summary>
        /// Each call makes a fresh GameObject holding only that one component.
        /// </summary>
        static T Add<T>(string name, Transform parent) where T : Component, new() { return Obj(name, parent).AddComponent<T>(); }
        static UIButton Button(string name, Transform parent) { return Add<UIButton>(name, parent); }
        static UIStateToggleBtn Toggle(string name, Transform parent) { return Add<UIStateToggleBtn>(name, parent); }
        /// <summary>
        /// Text defaults to empty, and Game.Look skips empty text, so a label prints nothing until
        /// it is set.
        /// </summary>
        static SpriteText Label(string name, Transform parent, string text = "") { var l = Add<SpriteText>(name, parent); l.Text = text; return l; }
        static UIPanel Panel(string name, Transform parent) { return Add<UIPanel>(name, parent); }
        /// <summary>
        /// Array order follows the names, so index i of each wired array is the i-th name given.
        /// </summary>
        static UIButton[] Buttons(Transform parent, params string[] names) { return names.Select(n => Button(n, parent)).ToArray(); }

        /// <summary>
        /// Also hands back the manager's transform, so panels can be parented under it.
        /// </summary>
        static UIPanelManager Manager(string name, Transform parent, out Transform t)
        {
            var m = Add<UIPanelManager>(name, parent);
            t = m.transform;
            return m;
        }

        /// <summary>
        /// Every back button made here is named "back button"; manager and panel stay null unless
        /// given.
        /// </summary>
        static UIBtnChangePanel Back(Transform parent, UIPanelManager manager = null, string panel = null)
        {
            var b = Add<UIBtnChangePanel>("back button", parent);
            b.panelManager = manager;
            b.panel = panel;
            return b;
        }

        /// <summary>
        /// Returns the same object so the caller can add components after registering it.
        /// </summary>
        static GameObject Prefab(string path, GameObject g)
        {
            Resources.Register(path, g);
            return g;
        }

        static GameObject ToggleObject(string name) { return Obj(name, null).AddComponent<UIStateToggleBtn>().gameObject; }

        public static void Build()
        {
            // Prefabs are registered before any scene object is made.
            BuildPrefabs();

            var music = Obj("MusicManager", null).AddComponent<MusicManager>();
            // Each public AudioSource field gets its own child named after the field; Game.Look
            // reports the playing sources by these names.
            foreach (FieldInfo f in typeof(MusicManager).GetFields().Where(f => f.FieldType == typeof(AudioSource)))
                f.SetValue(music, Add<AudioSource>(f.Name, music.transform));

            var uiCamera = Obj("UICamera", null).AddComponent<Camera>();
            // A single camera setting, pointing at the UI camera made just above.
            Obj("UIManager", null).AddComponent<UIManager>().uiCameras = new[] { new UICameraSettings { camera = uiCamera } };
            var mainCamera = Obj("Main Camera", null).AddComponent<Camera>();
            mainCamera.tag = "MainCamera";
            mainCamera.transform.position = new Vector3(0, 0, -109.2925f);
            var look = mainCamera.gameObject.AddComponent<cameraLook>();
            var background = Obj("beijing", null);
            background.AddComponent<beijin>();
            background.AddComponent<UpdateScreen>();

            // The board's UI camera: labels, marks, the in-game panels and the board's controls.
            Transform ui = uiCamera.transform;
            Transform moneyLabels = Obj("moneylabel", ui).transform, depositLabels = Obj("depositlabel", ui).transform, propLabels = Obj("propNumLabel", ui).transform;
            // Three label groups, each with four labels numbered 0 to 3.
            for (int i = 0; i < 4; i++)
            {
                Label("moneyLabel" + i, moneyLabels);
                Label("depositLabel" + i, depositLabels);
                Label("propNumLabel" + i, propLabels);
            }
            Transform mark = Obj("Mark", ui).transform;
            Obj("leftMark", mark, -300, -200);
            // Starts at Parked, so it stays off screen until something moves it.
            GameObject waiPropMark = Obj("waiPropMark", mark, Parked.x, Parked.y);
            Obj("qishiMark", mark, -700, 100);

            UIPanelManager inGame = Manager("inGameManager", ui, out Transform inGameT);
            // Twelve panels under inGameManager; most of the buttons below are parented to them.
            UIPanel storePanel = Panel("Store panel", inGameT), shenji = Panel("shenji panel", inGameT), question = Panel("question panel", inGameT),
                timu = Panel("QuestionPanel", inGameT), dui = Panel("duiPanel", inGameT), cuo = Panel("cuoPanel", inGameT), shop = Panel("shop panel", inGameT),
                tishi = Panel("tishi panel", inGameT), bank = Panel("bank panel", inGameT), cunkuan = Panel("cunkuan panel", inGameT),
                qukuan = Panel("qukuan panel", inGameT), prison = Panel("prison panel", inGameT);
            SpriteText shenjiText = Label("shenjiText", shenji.transform);
            // 21 buttons in a fixed order. SZbutton, caidan button and ye0 on the UI camera take
            // indexes 0 to 2. The buttons of the shenji, question, shop, tishi, bank, cunkuan,
            // qukuan and prison panels follow in that order, so prison1 button is index 20.
            var sz = Buttons(ui, "SZbutton", "caidan button", "ye0").Concat(Buttons(shenji.transform, "shenji0 button", "shenji1 button"))
                .Concat(Buttons(question.transform, "question0 button", "question1 button")).Concat(Buttons(shop.transform, "shop0 button", "shop1 button"))
                .Concat(Buttons(tishi.transform, "tishi0 button")).Concat(Buttons(bank.transform, "bank0 button", "bank1 button", "bank2 button"))
                .Concat(Buttons(cunkuan.transform, "cunkuan0 button", "cunkuan1 button", "cunkuan2 button"))
                .Concat(Buttons(qukuan.transform, "qukuan0 button", "qukuan1 button", "qukuan2 button"))
                .Concat(Buttons(prison.transform, "prison0 button", "prison1 button")).ToArray();

            // The local named store hides the class store, which is why the static PropName and
            // moneyProp below are reached through global::store.
            var store = storePanel.gameObject.AddComponent<store>();
            store.UIMan = inGame;
            store.stroePanel = storePanel;
            store.shenji = shenji;
            store.shenjiText = shenjiText;
            store.chen = new UIStateToggleBtn[15];
            store.chakanbutton = new UIButton[15];
            Add<UIScrollList>("PropList", storePanel.transform);
            Button("backButton", storePanel.transform);
            for (int i = 0; i < 15; i++)
            {
                // Items 1, 2, 4, 5 and 7 are named item plus the number; the rest are named item
                // Con plus the number.
                bool random = new[] { 1, 2, 4, 5, 7 }.Contains(i);
                Transform item = Add<UIListItemContainer>(random ? "item" + i : "item Con" + i, storePanel.transform).transform;
                // Each item's label is the card's name, a space, and its price from moneyProp with
                // a fixed suffix.
                Label("itemName" + i, item, global::store.PropName[i] + " " + global::store.moneyProp[i] + "元");
                Button("goumaiButton" + i, item);
                // chakanbutton[i] and chen[i] line up with item i.
                store.chakanbutton[i] = Button("chakanButton" + i, item);
                store.chen[i] = Toggle("chen" + i, item);
            }

            var talk = Obj("TalkManager", null);
            var talkManager = talk.AddComponent<TalkManager>();
            var questionControl = talk.AddComponent<QuestionPanelControl>();
            var continat = talk.AddComponent<SetContinat>();
            // Template for list rows: a UIListItem with a child label named text. After MakePrefab
            // it serves as both continat.text and talkManager.ExecTextItem.
            GameObject execText = Obj("ExecText", null);
            execText.AddComponent<UIListItem>();
            Label("text", execText.transform);
            Engine.MakePrefab(execText);
            continat.list = Add<UIScrollList>("TimuList", timu.transform);
            continat.SelectedCount = 4;
            continat.text = execText;
            talkManager.question = questionControl;
            // Answer buttons A to D on QuestionPanel, in that order.
            talkManager.Buttons = Buttons(timu.transform, "A", "B", "C", "D");
            talkManager.Text = Label("Text", timu.transform);
            // Left as an empty array.
            talkManager.SelectTexts = new SpriteText[0];
            talkManager.SucessList = Add<UIScrollList>("SucessList", dui.transform);
            talkManager.FaildList = Add<UIScrollList>("FaildList", cuo.transform);
            talkManager.faildText = Label("daan", cuo.transform);
            // Index 0 sits on duiPanel, index 1 on cuoPanel.
            talkManager.isButton = new[] { Button("duiButton", dui.transform), Button("cuoButton", cuo.transform) };
            talkManager.ExecTextItem = execText;
            talkManager.mgr = timu;
            talkManager.duiPanel = dui;
            talkManager.cuoPanel = cuo;

            UIPanelManager tishiManager = Manager("tishiManager", ui, out Transform tishiT);
            UIPanel goulu = Panel("gouluTishi", tishiT), shangjin = Panel("ShangjinkaTishi", tishiT), zgzw = Panel("ZGZW", tishiT);
            // The seven covering panels; their names must stay equal to Scene.Covering.
            foreach (string p in new[] { "GameStartPanel", "chushouPanel", "huihePanel", "pochangPanel", "shuPanel", "TimePanel", "yingPanel" }) Panel(p, tishiT);
            UIPanel jq = Panel("JqDuihua", tishiT);

            UIPanelManager gameMenuManager = Manager("gameMenuManager", ui, out Transform gameMenuT);
            UIPanel menuMain = Panel("GameMenuMain", gameMenuT), save = Panel("SavePanel", gameMenuT), saved = Panel("SaveSuccessPanel", gameMenuT),
                toMain = Panel("ToMainMenuPanel", gameMenuT), quit = Panel("QuitPanel", gameMenuT), gameStore = Panel("GameStorePanel", gameMenuT);

            var fxtishi = Panel("fxtishi", ui);
            // Brought in, then parked: the panel counts as shown, yet Game.Visible hides it and
            // its four direction toggles until something moves it.
            fxtishi.BringIn();
            fxtishi.transform.position = Parked;

            // yindong and a UIPanelManager share JuqingManager. That manager goes to
            // Loading.Juqing, and Board looks the board up under /JuqingManager/DFGC.
            var yd = Obj("JuqingManager", null).AddComponent<yindong>();
            var juqing = yd.gameObject.AddComponent<UIPanelManager>();
            yd.UIman = inGame;
            yd.TiMuPanel = timu;
            yd.fxtishi = fxtishi;
            yd.bank = bank;
            yd.prison = prison;
            yd.prisonLable = Label("prisonLable", prison.transform);
            yd.shop = shop;
            yd.question = question;
            yd.cunkuan = cunkuan;
            yd.qukuan = qukuan;
            yd.shenji = shenji;
            yd.tishi = tishi;
            yd.tishiLable = Label("tishiLable", ui);
            yd.tishiTupian = Toggle("tishiTupian", tishi.transform);
            yd.cunkuanlabel = Label("cunkuanlabel", cunkuan.transform);
            yd.qukuanlabel = Label("qukuanlabel", qukuan.transform);
            // The 21-button array built above.
            yd.sz = sz;
            yd.szdh = Add<PackedSprite>("szdh", ui);
            yd.szdh.animationLength = 1.2f;
            yd.shenjidh = Add<PackedSprite>("shenjidh", ui);
            yd.szbut = Toggle("touzi", ui);
            // Direction toggles in the order up, down, left, right, all under fxtishi.
            yd.Fxsz = new[] { "up button", "down button", "left button", "right button" }.Select(n => Toggle(n, fxtishi.transform)).ToArray();
            yd.xtx = Enumerable.Range(0, 4).Select(i => Toggle("xtx" + i, ui)).ToArray();
            yd.dtx = Toggle("dtx", ui);
            yd.Store = storePanel;
            yd.JqRole = Toggle("JqRole", jq.transform);
            yd.JqButton = Button("JqButton", jq.transform);
            yd.JqLabel = Label("JqLabel", jq.transform);
            yd.lilv = Label("lilv", ui);
            yd.PropTx = Add<PackedSprite>("PropTx", ui);
            yd.PropTu = Toggle("PropTu", ui);
            yd.waiPropMark = waiPropMark;
            yd.wenshenXSText = Label("wenshenXSText", tishi.transform);
            yd.gouluText = Label("gouluText", goulu.transform);
            // The same label that store.shenjiText holds.
            yd.shenjiText = shenjiText;

            var ts = Obj("Tishi", null).AddComponent<Tishi>();
            ts.uiTishi = tishiManager;
            ts.UIman = inGame;
            // Order: SJbut on ShangjinkaTishi, ZGZWbut on ZGZW, GLbut on gouluTishi.
            ts.btn = new[] { Button("SJbut", shangjin.transform), Button("ZGZWbut", zgzw.transform), Button("GLbut", goulu.transform) };
            ts.SJText = Label("SJText", shangjin.transform);

            var mark2 = Obj("TishiMark", null).AddComponent<TishiMark>();
            // point and endPoint sit at y 200 and y 292 under TishiMark.
            mark2.point = Obj("point", mark2.transform, 0, 200).transform;
            mark2.endPoint = Obj("endPoint", mark2.transform, 0, 292).transform;
            // Notice template: a TiShiItem whose text is a SpriteText on the same object;
            // Game.Frame announces each TiShiItem it finds among the root objects.
            var notice = Obj("TiShi", null).AddComponent<TiShiItem>();
            notice.text = notice.gameObject.AddComponent<SpriteText>();
            Engine.MakePrefab(notice.gameObject);
            mark2.obj = notice.gameObject;

            var clock = Obj("PlayPanelControl", null).AddComponent<PlayPanelControl>();
            clock.shijian = Label("shijian", ui);
            Obj("yykaddpropTip", null).AddComponent<yykaddpropTip>();
            Obj("LoadTiMu", null).AddComponent<LoadTiMu>();

            // The main menu and its panels.
            UIPanelManager main = Manager("MainMenuManager", null, out Transform mainT);
            // The main manager starts on MainMenu.
            main.initialPanel = "MainMenu";
            UIPanel mainMenu = Panel("MainMenu", mainT);
            var menu = mainMenu.gameObject.AddComponent<menu>();
            var marquee = Obj("gundongText", mainMenu.transform).AddComponent<gundongText>();
            // Placed under MainMenuManager/MainMenu, the path Game follows to track the marquee's
            // x.
            marquee.MainStr = Label("MainStr", mainMenu.transform, "欢迎来到校园大富翁!");
            marquee.textType = new int[0];
            // The same label also goes to UpdateMainCamera.
            mainCamera.gameObject.AddComponent<UpdateMainCamera>().gundongzimu = marquee.MainStr;
            UIPanelManager um = Manager("menuManager", mainMenu.transform, out Transform umT);
            UIPanel newMenu = Panel("NewMenu", umT), moshi = Panel("mo shi", umT), cont = Panel("Continue", umT);
            menu.ui = main;
            menu.um = um;
            // menu.panel order: NewMenu, mo shi, Continue.
            menu.panel = new[] { newMenu, moshi, cont };
            menu.MenuUP = Toggle("menuUP", newMenu.transform);
            menu.Menubut = Toggle("menu", newMenu.transform);
            menu.MenuDOWN = Toggle("menuDOWN", newMenu.transform);
            // Order: up button, down button, moshi0, moshi1.
            menu.but = Buttons(newMenu.transform, "up button", "down button").Concat(Buttons(moshi.transform, "moshi0", "moshi1")).ToArray();
            menu.backButton0 = Button("backButton0", moshi.transform);
            // Three buttons, cundang0btn to cundang2btn, on the Continue panel.
            menu.cundangBtn = Buttons(cont.transform, "cundang0btn", "cundang1btn", "cundang2btn");
            menu.backButton1 = Button("backButton1", cont.transform);

            UIPanel selectPanel = Panel("Select panel", mainT);
            var select = selectPanel.gameObject.AddComponent<select>();
            select.ui = main;
            select.um = um;
            select.back = Button("back button", selectPanel.transform);
            select.next = Button("next button", selectPanel.transform);
            select.sel = Button("select button", selectPanel.transform);
            select.renwu = Toggle("renwu", selectPanel.transform);
            select.player = Enumerable.Range(0, 4).Select(i => Toggle("player" + i, selectPanel.transform)).ToArray();
            select.playName = Enumerable.Range(0, 4).Select(i => Toggle("playName" + i, selectPanel.transform)).ToArray();
            select.xinyunNLZ = Toggle("xinyunNLZ", selectPanel.transform);
            select.xingdongNLZ = Toggle("xingdongNLZ", selectPanel.transform);
            select.xueshiNLZ = Toggle("xueshiNLZ", selectPanel.transform);
            select.miaosuText = Toggle("miaosuText", selectPanel.transform);
            select.xzk = Obj("xzk", selectPanel.transform).transform;
            // Ten objects named 0 to 9, spaced 80 apart from x -360 to x 360; Game.IsTile treats
            // such digit names as Select tiles when they carry the Select tag.
            for (int i = 0; i < 10; i++) Obj(i.ToString(), selectPanel.transform, -360 + i * 80, 0);

            UIPanel mapPanel = Panel("Select map panel", mainT);
            var selectMap = mapPanel.gameObject.AddComponent<selectmap>();
            selectMap.ui = main;
            selectMap.um = um;
            // A back button with no manager or panel.
            selectMap.back = Back(mapPanel.transform);
            selectMap.nextBtn = Button("next button", mapPanel.transform);
            selectMap.jiantou = Add<PackedSprite>("jiantou", mapPanel.transform);
            // Five toggles, ditu0 to ditu4, beside five buttons, cj1button to cj5button.
            selectMap.cj = Enumerable.Range(0, 5).Select(i => Toggle("ditu" + i, mapPanel.transform)).ToArray();
            selectMap.cjBtn = Buttons(mapPanel.transform, "cj1button", "cj2button", "cj3button", "cj4button", "cj5button");
            selectMap.moneyXS = Toggle("moneyXS", mapPanel.transform);
            selectMap.mosiXS = Toggle("mosiXS", mapPanel.transform);

            UIPanel freeMapPanel = Panel("select ziyou map panel", mainT);
            var freeMap = freeMapPanel.gameObject.AddComponent<selectziyoumap>();
            freeMap.ui = main;
            // Eleven buttons: backbuttton at 0, then nextbutton, the two initMoney and two
            // initMosi buttons, and cj1button to cj5button at indexes 6 to 10.
            freeMap.buts = Buttons(freeMapPanel.transform, "backbuttton", "nextbutton", "initMoneybtn0", "initMoneybtn1", "initMosibtn0", "initMosibtn1",
                "cj1button", "cj2button", "cj3button", "cj4button", "cj5button");
            freeMap.uiTgbtn = new[] { Toggle("initMoney", freeMapPanel.transform), Toggle("initMosi", freeMapPanel.transform) };
            // Plain transforms ditu1 to ditu5 at x 120 to x 600, numbered from 1, unlike the map
            // panel's toggles.
            freeMap.cjTgbtn = Enumerable.Range(1, 5).Select(i => Obj("ditu" + i, freeMapPanel.transform, i * 120, 0).transform).ToArray();
            freeMap.jiantou = Add<PackedSprite>("jiantou", freeMapPanel.transform);

            UIPanel helpPanel = Panel("Help panel", mainT);
            var help = helpPanel.gameObject.AddComponent<help>();
            var gundong = Add<UIScrollList>("Gundong", helpPanel.transform);
            help.ui = main;
            help.back = Back(helpPanel.transform);
            help.helpI = Add<UIListItem>("helpI", gundong.transform);
            help.aboutI = Add<UIListItem>("aboutI", gundong.transform);
            help.helpText = Label("helpText", help.helpI.transform);
            help.aboutText = Label("aboutText", help.aboutI.transform);

            UIPanel topPanel = Panel("Top panel", mainT);
            var top = topPanel.gameObject.AddComponent<top>();
            // Nine labels, top1 to top9.
            top.hang = Enumerable.Range(1, 9).Select(i => Label("top" + i, topPanel.transform)).ToArray();
            // Returns to MainMenu through the main manager.
            top.back = Back(topPanel.transform, main, "MainMenu");

            UIPanel loadingPanel = Panel("Loading", mainT);
            var loading = loadingPanel.gameObject.AddComponent<Loading>();
            loading.ui = main;
            loading.Juqing = juqing;
            // Four toggles, tou0 to tou3.
            loading.tou = Enumerable.Range(0, 4).Select(i => Toggle("tou" + i, loadingPanel.transform)).ToArray();

            // The main menu's questions: quit, no save, buy the free mode.
            var mainTishi = Obj("MainTishi", null).AddComponent<MainTishi>();
            // MainTishi has its own manager, with its three question panels parented under it.
            mainTishi.mtsui = mainTishi.gameObject.AddComponent<UIPanelManager>();
            Transform mt = mainTishi.transform;
            // Five buttons: quitTS button0 and button1, qrTS button0, then buyTS button0 and
            // button1.
            mainTishi.tsBut = Buttons(Panel("Quit Panel", mt).transform, "quitTS button0", "quitTS button1")
                .Concat(Buttons(Panel("wucundangPanel", mt).transform, "qrTS button0"))
                .Concat(Buttons(Panel("Buy Panel", mt).transform, "buyTS button0", "buyTS button1")).ToArray();

            var gm = Obj("GameMenu", null).AddComponent<GameMenu>();
            // Seven buttons on GameMenuMain, from continue button first to GameStore last.
            gm.buttons = Buttons(menuMain.transform, "continue button", "save button", "music button", "help button", "tomain button", "quit button", "GameStore");
            // Ten buttons in order: quit0, quit1, save0, save1, tmm0, tmm1, QRbut, GameStoreProp0,
            // GameStoreProp1, back.
            gm.tsbutton = Buttons(quit.transform, "quit0", "quit1").Concat(Buttons(save.transform, "save0", "save1"))
                .Concat(Buttons(toMain.transform, "tmm0", "tmm1")).Concat(Buttons(saved.transform, "QRbut"))
                .Concat(Buttons(gameStore.transform, "GameStoreProp0", "GameStoreProp1", "back")).ToArray();
            gm.MusicTgo = Toggle("MusicTgo", menuMain.transform);
            gm.spriteBg = Add<SimpleSprite>("spriteBg", menuMain.transform);
            gm.gameMenuMgr = gameMenuManager;
            gm.UIman = inGame;
            gm.helpPanel = helpPanel;
            gm.MainMenu = mainMenu;
            gm.QuitPanel = quit;
            gm.gameMenu = menuMain;
            gm.uimanager = main;
            // audioSP is one of the AudioSources made by the reflection loop.
            gm.bgAudioSource = music.audioSP;
            // These cross-links are set last, once both objects exist.
            yd.gamemenu = gm;
            ts.ui = main;
        }

        static void BuildPrefabs()
        {
            // Board template: a UIPanel with eight part children in this order. Board reads the
            // k-th child of dipi and of biaojiTX once the board is loaded.
            var dfgc = Obj("DFGC", null);
            dfgc.AddComponent<UIPanel>();
            foreach (string part in new[] { "dipi", "biaojiTX", "wenhao", "shangdian", "shuaishen", "chaishen", "bank", "jianyu" }) Obj(part, dfgc.transform);
            Obj("mapgz", dfgc.transform).AddComponent<SpriteManager>();
            Obj("left", dfgc.transform, -400, 0);
            // Five textures, named map0 to map4, and one target transform, bg.
            var bg = dfgc.AddComponent<SetBgTexture>();
            bg.textures = Enumerable.Range(0, 5).Select(i => new Texture2D { name = "map" + i }).ToArray();
            bg.trans = new[] { Obj("bg", dfgc.transform).transform };
            Prefab("DFGC", dfgc);

            // prop0 to prop14 carry UIButton, which Board.Look's card-button list needs. propzi
            // has no UIButton and PropNum starts with a capital P, so neither is listed.
            for (int i = 0; i < 15; i++) Prefab("Prop/PropHe/prop" + i, Obj("prop" + i, null)).AddComponent<UIButton>();
            Prefab("Prop/PropHe/propzi", ToggleObject("propzi"));
            Prefab("Prop/PropHe/PropNum", Obj("PropNum", null)).AddComponent<SpriteText>();
            // Role sprites are numbered 1 to 9.
            for (int i = 1; i <= 9; i++) Prefab("ActorPrefab/role" + i, Obj("role" + i, null)).AddComponent<PackedSprite>();
            // Toggle templates whose names match the board's part children.
            foreach (string tile in new[] { "gz", "dipi", "biaojiTX" }) Prefab("ActorPrefab/" + tile, ToggleObject(tile));
            // Plain templates with no components.
            foreach (string sign in new[] { "wenhao", "shangdian", "shuaishen", "chaishen", "bank", "jianyu" }) Prefab("ActorPrefab/" + sign, Obj(sign, null));
        }
    }
}
