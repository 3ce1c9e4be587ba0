/*
 * Drives the game through the same text commands the host reads (tap NAME, wait SECONDS, back,
 * show) and checks the printed screen changes, static game state, saved prefs and the captured
 * debug log. Each test starts from a new TestGame; a second TestGame opened on the same
 * PlayerPrefs.FilePath acts as a restart, so saves and rankings are checked across runs. PlayTo
 * plays turns on its own by tapping answers in a fixed priority order, and Log captures the
 * billing lines, which always say unpaid. Keys handed to OnStoryBoard, such as "002" or "jihuo",
 * mark a game as already paid for.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// M2-M6, G2, S1-S5, L1: the main menu, the in-game menu, saves, the game store, the trial and the question banks.
public class MenuTests
{
    /// <summary>
    /// Priority order: PlayTo taps the first name in this list that is on screen, so question
    /// answers and dialog buttons are taken before the four direction buttons.
    /// </summary>
    static readonly string[] Answers = { "shenji0 button", "question0 button", "A", "duiButton", "cuoButton", "shop1 button", "tishi0 button",
        "bank2 button", "prison0 button", "GLbut", "SJbut", "ZGZWbut", "left button", "up button", "right button", "down button" };

    // Plays on as the player would, answering what the board asks, until the round is reached.
    static void PlayTo(TestGame g, int round)
    {
        // Stops when the round is reached, when yindong.role turns null (the game was cleared, as
        // when the trial returns to the main menu), or after 3000 steps, so a stuck game fails the
        // test instead of hanging it.
        for (int i = 0; i < 3000 && yindong.role != null && yindong.Rounds < round; i++)
        {
            // Only visible controls count, and a state toggle counts only while its StateNum is 0.
            var shown = Host.Game.VisibleObjects().Where(o => o.GetComponent<ControlBase>() != null
                && (o.GetComponent<UIStateToggleBtn>() == null || o.GetComponent<UIStateToggleBtn>().StateNum == 0)).Select(o => o.name).ToList();
            string tap = Answers.FirstOrDefault(shown.Contains);
            // With nothing to answer, the dice button is tapped only when indexPlayer is 0 and
            // neither isRun nor yind.isSel is set.
            if (tap == null && yindong.indexPlayer == 0 && !yindong.isRun && !yindong.yind.isSel) tap = "SZbutton";
            // While any object named in Host.Scene.Covering is visible, no tap is sent and 0.2
            // seconds pass instead.
            bool covered = Host.Game.VisibleObjects().Any(o => Host.Scene.Covering.Contains(o.name));
            g.Run(tap != null && !covered ? "tap " + tap : "wait 0.2");
        }
    }

    /// <summary>
    /// Points Debug output at a new writer for the rest of the test; lines logged earlier are not
    /// in it, so tests call this just before the taps whose log they check.
    /// </summary>
    static StringWriter Log() { var log = new StringWriter(); Debug.writer = log; return log; }

    [Fact]
    public void MenuWheelTurnsThroughTheSevenEntries()
    {
        var g = new TestGame();
        // The wheel's entries in order: state 6 is skipped. At i = 1 the expected lines are
        // menuUP=state[0]=0, menu=state[1]=1, menuDOWN=state[2]=2; at i = 7 they are 7, 0, 1, back
        // at the start. (i + 6) % 7 is the entry before i without going negative.
        int[] state = { 0, 1, 2, 3, 4, 5, 7 };
        Assert.Contains("menuUP=7\nmenu=0\nmenuDOWN=1", g.Run("show"));
        for (int i = 1; i <= 7; i++)
            Assert.Contains("menuUP=" + state[(i + 6) % 7] + "\nmenu=" + state[i % 7] + "\nmenuDOWN=" + state[(i + 1) % 7], g.Run("tap menuDOWN"));
        // One step up from entry 0 gives 7, with 5 above and 0 below; the down and up buttons then
        // step the wheel just as menuDOWN and menuUP do.
        Assert.Contains("menuUP=5\nmenu=7\nmenuDOWN=0", g.Run("tap menuUP"));
        Assert.Contains("menuUP=7\nmenu=0\nmenuDOWN=1", g.Run("tap down button"));
        Assert.Contains("menuUP=5\nmenu=7\nmenuDOWN=0", g.Run("tap up button"));
    }

    [Fact]
    public void MusicEntryStopsAndStartsTheMusicAndTheGameToggleFollows()
    {
        var g = new TestGame();
        // Two steps up from entry 0 reach entry 5 (0 → 7 → 5), which switches the music; each tap
        // of it flips the music off or on.
        Assert.Contains("music: off", g.Run("tap menuUP", "tap menuUP", "tap menu"));
        Assert.Contains("music: audioSP", g.Run("tap menu"));
        Assert.Contains("music: off", g.Run("tap menu", "wait 1"));
        // Two steps down go 5 → 7 → 0 before the story is started.
        g.Run("tap menuDOWN", "tap menuDOWN");
        g.Run(TestGame.Story);
        Assert.Contains("music: off", g.Run(TestGame.StoryDialogue.Concat(new[] { "show" }).ToArray()));
        Assert.Contains("MusicTgo=1", g.Run("tap caidan button"));
        string on = g.Run("tap music button");
        Assert.Contains("MusicTgo=0", on);
        Assert.Contains("music: audioMap2", on);
    }

    [Fact]
    public void QuitAsksAndEndsTheProgram()
    {
        var g = new TestGame();
        // Entry 7 asks before quitting; button1 closes the panel and the game goes on, button0
        // ends the program.
        Assert.Contains("+ Quit Panel", g.Run("tap menuUP", "tap menu"));
        Assert.Contains("- Quit Panel", g.Run("tap quitTS button1", "wait 1"));
        Assert.False(g.Game.Ended);
        Assert.Contains("+ Quit Panel", g.Run("back"));
        g.Run("tap quitTS button0");
        Assert.True(g.Game.Ended);
    }

    [Fact]
    public void HelpAndAboutShowTheirTexts()
    {
        var g = new TestGame();
        // Three steps down reach entry 3 (help); from there one more step reaches entry 4 (about),
        // whose text replaces the help text.
        string help = g.Run("tap menuDOWN", "tap menuDOWN", "tap menuDOWN", "tap menu");
        Assert.Contains("+ Help panel", help);
        Assert.Contains("Gundong[0]: 游戏介绍:", help);
        Assert.Contains("+ MainMenu", g.Run("tap back button"));
        string about = g.Run("tap menuDOWN", "tap menu");
        Assert.Contains("Gundong[0]: 客服电话：400-000-0000", about);
        Assert.DoesNotContain("游戏介绍", about);
        Assert.Contains("marquee moving", g.Run("tap back button", "wait 1"));
    }

    [Fact]
    public void RankingListsSavedResultsBestFirst()
    {
        var empty = new TestGame();
        // Two steps down reach entry 2, the ranking; with no saved results the panel shows no top
        // lines.
        string none = empty.Run("tap menuDOWN", "tap menuDOWN", "tap menu", "show");
        Assert.Contains("panels: Top panel", none);
        Assert.DoesNotContain("top1:", none);
        var g = TestGame.OnStoryBoard();
        foreach (int money in new[] { 120000, 180000 })
        {
            yindong.role[0].setMoney(money);
            // Worked values: 120000 gives actor 2 and time "00:12", 180000 gives actor 3 and
            // "00:18"; map 2 is expected to show as 地图3.
            GameSave.SavePaiHange(new paihang { actor = money / 60000, map = 2, money = money, time = "00:" + money / 10000 }, 9);
        }
        var again = new TestGame(1, PlayerPrefs.FilePath);
        string top = again.Run("tap menuDOWN", "tap menuDOWN", "tap menu");
        // Sorted by money, highest first, with the rank number ahead of the name; only the two
        // saved results appear.
        Assert.Contains("top1: 1  数学老师  地图3  180000  00:18", top);
        Assert.Contains("top2: 2  教导主任  地图3  120000  00:12", top);
        Assert.DoesNotContain("top3:", top);
        string back = again.Run("tap back button", "wait 1");
        Assert.Contains("+ MainMenu", back);
        Assert.Contains("marquee moving", back);
    }

    [Fact]
    public void FreeModeStaysLockedWhenTheBillingAnswersUnpaid()
    {
        var g = new TestGame();
        // Entry 0 then moshi1 asks to buy before free mode opens.
        Assert.Contains("+ Buy Panel", g.Run("tap menu", "tap moshi1"));
        var log = Log();
        Assert.Contains("- Buy Panel", g.Run("tap buyTS button0"));
        Assert.Contains("billing 04 x1: unpaid", log.ToString());
        // The billing index "04" and the prefs key "004" stay unset after an unpaid answer, so the
        // next tap asks again instead of opening Select panel.
        Assert.Equal(0, PlayerPrefs.GetInt("004", 0));
        string again = g.Run("tap moshi1");
        Assert.Contains("+ Buy Panel", again);
        Assert.DoesNotContain("Select panel", again);
        Assert.Contains("- Buy Panel", g.Run("tap buyTS button1"));
    }

    [Fact]
    public void GameMenuPausesResumesAndToMainClearsTheGame()
    {
        var g = TestGame.OnStoryBoard();
        g.Run("tap SZbutton", "wait 1.2", "tap left button", "wait 0.3", "tap caidan button");
        Transform piece = yindong.yind.player[0].transform;
        Vector3 at = piece.position;
        // Position and clock are taken once the menu is open; after two more seconds they must be
        // unchanged, and after continue they must have moved, which shows the menu pauses both.
        int clock = PlayPanelControl.ppc.timeNum;
        Assert.Contains("panels: GameMenuMain", g.Run("wait 2", "show"));
        Assert.Equal(at, piece.position);
        Assert.Equal(clock, PlayPanelControl.ppc.timeNum);
        Assert.Contains("+ GameMenuMain", g.Run("tap help button", "tap back button"));
        Assert.Contains("+ QuitPanel", g.Run("tap continue button", "wait 2", "back"));
        Assert.NotEqual(at, piece.position);
        Assert.True(PlayPanelControl.ppc.timeNum > clock);
        Assert.Contains("+ GameMenuMain", g.Run("tap quit1", "tap tomain button", "tap tmm1"));
        // Rounds is set to 5 before leaving so that the next story start showing round 1 proves
        // going to the main menu resets it.
        yindong.Rounds = 5;
        Assert.Contains("+ MainMenu", g.Run("tap tomain button", "tap tmm0", "wait 3"));
        Assert.Contains("round 1, turn P0 熙", g.Run(TestGame.Story));
        g.Run(TestGame.StoryDialogue);
        g.Run("tap caidan button", "tap quit button", "tap quit0");
        Assert.True(g.Game.Ended);
    }

    static string[] Screen(TestGame g)
    {
        // Keeps only lines that carry game state (player lines such as P0, land, round, card
        // buttons and labels), without repeats, so two screens can be compared line by line after
        // a restart.
        return g.Run("show").Split('\n').Where(l => l.Length > 1 && l[0] == 'P' && char.IsDigit(l[1]) || l.StartsWith("land") || l.StartsWith("round")
            || l.StartsWith("card buttons") || l.Contains("Label")).Distinct().ToArray();
    }

    [Fact]
    public void SavedGameContinuesAsItWasAfterARestart()
    {
        var g = TestGame.OnStoryBoard();
        PlayTo(g, 3);
        g.Run("wait 2", "tap caidan button");
        yindong.role[1].setDeposit(7000);
        // 0.1 seconds is six frames at 1/60, letting the new deposit reach the screen before it is
        // captured.
        g.Run("wait 0.1");
        // Arrays are copied so that later play cannot change the values the restored game is
        // compared to.
        int[][] cards = yindong.role.Select(r => (int[])r.arrayLProp.Clone()).ToArray();
        int[,] level = (int[,])Role.dipiLevel.Clone(), owner = (int[,])Role.dipiPlayer.Clone();
        int clock = PlayPanelControl.ppc.timeNum;
        string[] screen = Screen(g);
        Assert.Contains("+ SaveSuccessPanel", g.Run("tap save button", "tap save0"));
        Assert.Contains("+ SaveSuccessPanel", g.Run("tap QRbut", "tap save button", "tap save0"));
        g.Run("tap QRbut", "tap continue button");

        var again = new TestGame(2, PlayerPrefs.FilePath);
        again.Run("tap menuDOWN", "tap menu", "tap cundang0btn", "wait 2");
        // The restored game must print the same state lines, round, turn, clock, land levels,
        // owners and cards as at the time of saving.
        Assert.Equal(screen, Screen(again));
        Assert.Equal(3, yindong.Rounds);
        Assert.Equal(0, yindong.indexPlayer);
        Assert.Equal(clock, PlayPanelControl.ppc.timeNum);
        Assert.Equal(level, Role.dipiLevel);
        Assert.Equal(owner, Role.dipiPlayer);
        Assert.Equal(cards, yindong.role.Select(r => r.arrayLProp).ToArray());
        Assert.Contains("P1 体育老师: money", string.Join("\n", screen));
        Assert.Contains("depositLabel1: 7000", string.Join("\n", screen));
        // The next save after the restart goes to the third slot.
        again.Run("tap caidan button", "tap save button", "tap save0");
        Assert.All(new[] { 0, 1, 2 }, slot => Assert.Equal(1, GameSave.LoadIsCundang(slot)));
    }

    [Fact]
    public void EmptySlotBringsNoSaveNotice()
    {
        var g = new TestGame();
        string empty = g.Run("tap menuDOWN", "tap menu", "tap cundang1btn");
        Assert.Contains("+ wucundangPanel", empty);
        Assert.DoesNotContain("Loading", empty);
        Assert.Contains("- wucundangPanel", g.Run("tap qrTS button0"));
    }

    [Fact]
    public void GameStoreAsksTheBillingAndGivesNothingUnpaid()
    {
        var g = TestGame.OnStoryBoard();
        Assert.Contains("+ GameStorePanel", g.Run("tap caidan button", "tap GameStore"));
        var log = Log();
        string shown = g.Run("tap GameStoreProp0", "tap GameStoreProp1", "tap GameStoreProp0", "show");
        // Each tap asks the billing once, in tap order; product 0 uses index 02 and product 1
        // index 03.
        Assert.Equal(new[] { "billing 02 x1: unpaid", "billing 03 x1: unpaid", "billing 02 x1: unpaid" },
            log.ToString().Split('\n').Where(l => l.StartsWith("billing")).ToArray());
        Assert.Contains("panels: GameStorePanel", shown);
        // Unpaid requests leave money at 150000, no cards and DCDH at 0.
        Assert.Contains("P0 熙: money 150000, deposit 0, cards none", shown);
        Assert.Equal(0, yindong.yind.DCDH);

        // With "002" given, the same tap opens ZGZW at once and nothing is logged by the billing.
        var bought = TestGame.OnStoryBoard(1, "002");
        log = Log();
        Assert.Contains("+ ZGZW", bought.Run("tap caidan button", "tap GameStore", "tap GameStoreProp0"));
        Assert.DoesNotContain("billing", log.ToString());
    }

    [Fact]
    public void TrialStopsAtRound11AndReturnsToTheMainMenu()
    {
        var g = TestGame.OnStoryBoard();
        // Starting at round 10 lets PlayTo reach round 11 in a short run.
        yindong.Rounds = 10;
        var log = Log();
        PlayTo(g, 11);
        string end = g.Run("wait 3");
        // Reaching round 11 asks billing 01; the unpaid answer clears the game (role is null) and
        // leaves "jihuo" at 0.
        Assert.Contains("billing 01 x1: unpaid", log.ToString());
        Assert.Contains("+ MainMenu", end);
        Assert.Null(yindong.role);
        Assert.Equal(0, PlayerPrefs.GetInt("jihuo", 0));

        var activated = TestGame.OnStoryBoard(1, "jihuo");
        yindong.Rounds = 11;
        // With "jihuo" given, round 11 goes on: the dice roll is noticed and no game menu appears.
        string on = activated.Run("wait 1", "tap SZbutton", "wait 1");
        Assert.DoesNotContain("GameMenuMain", on);
        Assert.Contains("notice: 你掷出了", on);
    }

    [Fact]
    public void LoadTiMuLoadsBothBanksAndGivesOneQuestion()
    {
        new TestGame();
        // Both banks hold 12 entries once a game has started.
        Assert.Equal(12, LoadTiMu.listData.Count);
        Assert.Equal(12, LoadTiMu.textData.Count);
        timuData bank = (timuData)LoadTiMu.textData[5], one = LoadTiMu.loadOneResources("CAISHEN", 5);
        Assert.Equal(5, one.id);
        Assert.Equal(bank.text, one.text);
        Assert.Equal(bank.selectTexts, one.selectTexts);
        Assert.Equal(bank.selectTextIndex, one.selectTextIndex);
        timuData two = LoadTiMu.loadOneResources("SHUXUE", 2);
        Assert.Equal("144除以12等于多少?", two.text);
        Assert.Equal(3, two.selectTextIndex);
        // An id past the bank's end gives null, and loading single questions leaves listData's
        // count at 12.
        Assert.Null(LoadTiMu.loadOneResources("SHUXUE", 99));
        Assert.Equal(12, LoadTiMu.listData.Count);
    }
}
