/*
 * Drives whole turns on the first story's board, or on a free game's board, and checks what each
 * board event does to money, land and cards. Every test starts from a fresh game. The helpers
 * write straight into the public statics of yindong and Role: they put a piece on a cell, give
 * land an owner and a level, hand out cards and fix the length of the walk. Tap and wait commands
 * then play the turn, and the assertions check the printed output and read the money, deposit and
 * land arrays directly.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// P1-P10 and G4: playing on the board of the first story (map 2) or of a free game.
// A test places a piece, sets a roll or a card through the public fields of yindong and Role.
public class PlayTests
{
    /// <summary>
    /// Keeps the player's Role and yindong.yind on the same row and column, stores lastFx as given,
    /// and moves the piece's object to the tile picked through mapNum.DFGCmapSz. The piece sits 40
    /// above that tile and 2 lower in z.
    /// </summary>
    static void Place(int player, int row, int col, int lastFx)
    {
        Role r = yindong.role[player];
        r.x = yindong.yind.x = row;
        r.y = yindong.yind.y = col;
        r.lastFx = lastFx;
        Vector3 tile = yindong.yind.map[mapNum.DFGCmapSz[row, col]].transform.position;
        yindong.yind.player[player].transform.position = new Vector3(tile.x, tile.y + 40, tile.z - 2);
    }

    /// <summary>
    /// Role.dipiPlayer holds the owner as player + 1, so a 0 there is what the tests expect for
    /// land with no owner. For example, Own(0, 2, 1, 2) writes 2 as the owner and 2 as the level.
    /// </summary>
    static void Own(int row, int col, int player, int level)
    {
        Role.dipiPlayer[row, col] = player + 1;
        Role.dipiLevel[row, col] = level;
    }

    /// <summary>
    /// The dice tap runs first, and only then is yindong.run overwritten, so the walk is exactly
    /// steps tiles long. The returned text holds only what the then commands printed, not the
    /// output of the dice tap.
    /// </summary>
    static string Roll(TestGame g, int steps, params string[] then)
    {
        g.Run("tap SZbutton");
        yindong.run = steps;
        return g.Run(then);
    }

    /// <summary>
    /// The card indexes used below match the prompts they bring up: 5 asks about the missile card,
    /// 3 about the demolition card and 6 about the land-buy card.
    /// </summary>
    static void Card(int player, int card)
    {
        yindong.role[player].addProp(card);
        yindong.role[player].arrayPropPl();
    }

    [Fact]
    public void TurnRollsWalksTileByTileAndGoesRound()
    {
        var g = TestGame.OnStoryBoard();
        // The test starts at round 4 so that the 40-second wait carries play into round 5, where a
        // rate-change notice and a deposit above the 10000 set here are expected.
        yindong.Rounds = 4;
        yindong.role[0].setDeposit(10000);
        Place(0, 0, 3, 1);
        string fork = Roll(g, 2, "wait 1.5");
        Assert.Contains("notice: 你掷出了", fork);
        Assert.Contains("touzi=", fork);
        Assert.Contains("up button=1", fork);
        Assert.Contains("right button=0", fork);
        // Tapping the up button leaves the column at 3; the piece reaches (0,4) only after the
        // right button is tapped.
        g.Run("tap up button", "wait 1");
        Assert.Equal(3, yindong.yind.y);
        string walk = g.Run("tap right button", "wait 1");
        Assert.Contains("P0 at (0,4)", walk);
        Assert.Contains("+ bank panel", g.Run("wait 2"));
        string round = g.Run("tap bank2 button", "wait 40");
        Assert.Contains("round 4, turn P1", round);
        Assert.Contains("notice: 体育老师掷出了", round);
        Assert.Contains("round 5, turn P0", round);
        Assert.Contains("notice: 利率调整至", round);
        Assert.Contains("shijian: 00:", round);
        Assert.True(yindong.role[0].GetDeposit() > 10000);
    }

    [Fact]
    public void LandIsBoughtUpgradedOrDeclined()
    {
        var g = TestGame.OnStoryBoard();
        Place(0, 0, 1, 1);
        // One step from (0,1) lands on the free cell (0,2). Buying it costs 4000, which leaves
        // 150000 − 4000 = 146000.
        string offer = Roll(g, 1, "wait 3");
        Assert.Contains("shenjiText: 确定升级房屋？需要支付4000元.", offer);
        string bought = g.Run("tap shenji0 button");
        Assert.Contains("P0 熙: money 146000", bought);
        Assert.Contains("land (0,2): level 1, owner P0", bought);

        g = TestGame.OnStoryBoard();
        Own(0, 2, 0, 2);
        Place(0, 0, 1, 1);
        // At level 2 the same offer asks 8000. Tapping shenji1 declines it: no land line is
        // printed, and both the level and the money stay as they were.
        Assert.Contains("需要支付8000元", Roll(g, 1, "wait 3"));
        Assert.DoesNotContain("land (0,2)", g.Run("tap shenji1 button", "wait 1"));
        Assert.Equal(2, Role.dipiLevel[0, 2]);
        Assert.Equal(150000, yindong.role[0].GetMoney());
    }

    [Fact]
    public void TollMovesToTheOwnerUnlessACardAnswers()
    {
        var g = TestGame.OnStoryBoard();
        Own(0, 2, 1, 2);
        Place(0, 0, 1, 1);
        // A level-2 toll of 4000 moves from the walker to the owner: 150000 − 4000 = 146000 for P0
        // and 150000 + 4000 = 154000 for P1.
        string toll = Roll(g, 1, "wait 3");
        Assert.Contains("gouluText: 路过他人建筑,需要交纳4000元.", toll);
        Assert.Contains("P0 熙: money 146000", toll);
        Assert.Contains("P1 体育老师: money 154000", toll);

        // Missile, demolition, land-buy card and a free seizure on another's land.
        foreach (int c in new[] { 5, 3, 6, -1 })
        {
            g = TestGame.OnStoryBoard();
            Own(0, 2, 1, 2);
            // A negative c means no card is given; DCDH = 1 offers a seizure instead.
            if (c >= 0) Card(0, c); else yindong.yind.DCDH = 1;
            Place(0, 0, 1, 1);
            Assert.Contains(c == 5 ? "确认使用飞弹卡？" : c == 3 ? "确认使用拆屋卡？" : c == 6 ? "确认使用购地卡,需要支付10000元？" : "确定使用强制占领机会么？还剩1.",
                Roll(g, 1, "wait 3"));
            g.Run("tap shenji0 button");
            // Traced per card: the missile leaves level 0 with no owner and costs nothing.
            // Demolition leaves level 1, keeps P1 as owner and takes 2000. The land-buy card keeps
            // level 2, makes P0 the owner and takes 10000. The seizure does the same as the
            // land-buy card at no cost.
            Assert.Equal(c == 5 ? 0 : c == 3 ? 1 : 2, Role.dipiLevel[0, 2]);
            Assert.Equal(c == 5 ? 0 : c == 3 ? 2 : 1, Role.dipiPlayer[0, 2]);
            Assert.Equal(c == 6 ? 140000 : c == 3 ? 148000 : 150000, yindong.role[0].GetMoney());
        }

        // The owner holds a revenge card: the attacker's own land is hit.
        g = TestGame.OnStoryBoard();
        Own(0, 2, 1, 1);
        Own(2, 4, 0, 1);
        Card(0, 5);
        Card(1, 4);
        Place(0, 0, 1, 1);
        Roll(g, 1, "wait 3");
        // P0 confirms the missile. P1's revenge card (index 4) is used up, P0's own land at (2,4)
        // drops to level 0, and the target (0,2) stays at level 1.
        Assert.Contains("notice: 体育老师对熙使用了复仇卡.", g.Run("tap shenji0 button", "wait 1"));
        Assert.Equal(0, yindong.role[1].arrayLProp[4]);
        Assert.Equal(0, Role.dipiLevel[2, 4]);
        Assert.Equal(1, Role.dipiLevel[0, 2]);

        // The owner holds a frame card: a third player's land is hit instead, not the attacker's.
        g = TestGame.OnStoryBoard();
        Own(0, 2, 1, 1);
        Own(2, 4, 2, 1);
        Own(4, 4, 3, 1);
        Own(4, 3, 0, 1);
        Card(0, 5);
        Card(1, 9);
        Place(0, 0, 1, 1);
        Roll(g, 1, "wait 3");
        string framed = g.Run("tap shenji0 button");
        // The target and the attacker's land keep level 1. Exactly one of the two third-party
        // cells drops to 0, which the sum of 1 checks, because the test does not fix which of them
        // is hit.
        Assert.Equal(new[] { 1, 1 }, new[] { Role.dipiLevel[0, 2], Role.dipiLevel[4, 3] });
        Assert.Equal(1, Role.dipiLevel[2, 4] + Role.dipiLevel[4, 4]);
        // The notice is looked for in the tap's output and in one further second, so either timing
        // passes.
        Assert.Contains("使用了嫁祸卡.", framed + g.Run("wait 1"));
        Assert.Equal(0, yindong.role[1].arrayLProp[9]);
    }

    [Fact]
    public void TollIsHalvedDoubledOrWaived()
    {
        int[] paid = new int[3];
        for (int c = 0; c < 3; c++)
        {
            var g = TestGame.OnStoryBoard();
            Own(0, 2, 1, 1);
            Place(0, 0, 1, 1);
            // Without an effect, a level-1 toll is 2000. Case 0 sets the walker's arrayHHProp[0],
            // which gives 1000. Case 1 sets arrayHHProp[8] on the walker and clears it on the
            // owner, which gives 4000. Case 2 puts a nonzero dipiFeng on the tile, which gives 0.
            if (c == 0) yindong.role[0].arrayHHProp[0] = 5;
            if (c == 1) yindong.role[1].arrayHHProp[8] = 0;
            if (c == 1) yindong.role[0].arrayHHProp[8] = 5;
            if (c == 2) Role.dipiFeng[0, 2] = 3;
            Roll(g, 1, "wait 3");
            paid[c] = 150000 - yindong.role[0].GetMoney();
        }
        Assert.Equal(new[] { 1000, 4000, 0 }, paid);
    }

    [Fact]
    public void QuestionTilePaysTheRightAnswer()
    {
        var g = TestGame.OnStoryBoard();
        Place(0, 0, 8, 1);
        // One step from (0,8) opens the question panel. Without a bounty card, question1 fails,
        // and SJbut closes the message.
        Assert.Contains("+ question panel", Roll(g, 1, "wait 3"));
        Assert.Contains("SJText: 无赏金卡，使用失败.", g.Run("tap question1 button"));
        g.Run("tap SJbut");
        string question = g.Run("tap question0 button");
        Assert.Contains("+ QuestionPanel", question);
        Assert.Contains("TimuList[4]: D:", question);
        // RightIndex picks A to D by position; for example, 2 gives "C".
        string right = "ABCD".Substring(TalkManager.instance.RightIndex, 1);
        string answered = g.Run("tap " + right);
        Assert.Contains("+ duiPanel", answered);
        // A right answer pays 2000 (150000 → 152000) and adds one card.
        Assert.Contains("P0 熙: money 152000", answered);
        Assert.Equal(1, yindong.role[0].propNum);
        Assert.Contains("round 1, turn P1", g.Run("tap duiButton", "wait 0.1"));

        g = TestGame.OnStoryBoard(2);
        Card(0, 10);
        Place(0, 0, 8, 1);
        Roll(g, 1, "wait 3");
        Assert.Contains("SJText: 成功使用赏金卡", g.Run("tap question1 button"));
        // With card 10 held, the bounty works once, and a second use is refused. The right answer
        // then pays 4000, for 154000.
        Assert.Contains("SJText: 已经使用赏金卡.", g.Run("tap SJbut", "tap question1 button"));
        g.Run("tap SJbut", "tap question0 button");
        Assert.Contains("money 154000", g.Run("tap " + "ABCD".Substring(TalkManager.instance.RightIndex, 1)));

        g = TestGame.OnStoryBoard(3);
        Place(0, 0, 8, 1);
        Roll(g, 1, "wait 3");
        g.Run("tap question0 button");
        int rightIndex = TalkManager.instance.RightIndex;
        // (rightIndex + 1) % 4 is always another letter; for example, a right index of 3 gives
        // "A". The wrong answer shows the right letter and leaves the money unchanged.
        string wrong = g.Run("tap " + "ABCD".Substring((rightIndex + 1) % 4, 1));
        Assert.Contains("+ cuoPanel", wrong);
        Assert.Contains("daan: " + "ABCD".Substring(rightIndex, 1), wrong);
        Assert.Contains("FaildList[0]: ", wrong);
        Assert.Equal(150000, yindong.role[0].GetMoney());
    }

    [Fact]
    public void StoreSellsEachCardOnceAndOnlyForTheMoney()
    {
        var g = TestGame.OnStoryBoard();
        Place(0, 3, 2, 2);
        Assert.Contains("+ shop panel", Roll(g, 1, "wait 3"));
        string store = g.Run("tap shop0 button");
        Assert.Contains("+ Store panel", store);
        // Counts the PropList lines in the store's output; the store lists 11 cards.
        Assert.Equal(11, store.Split('\n').Count(l => l.StartsWith("PropList[")));
        Assert.Contains("shenjiText: 确定购买拆屋卡？需要使用5000元.", g.Run("tap goumaiButton3"));
        string bought = g.Run("tap shenji0 button");
        Assert.Contains("chen3=1", bought);
        Assert.Contains("P0 熙: money 145000, deposit 0, cards 拆屋卡", bought);
        // Card 3 is already bought, so tapping it again brings up no confirmation. Likewise, with
        // only 1000 left, card 0 brings up none.
        Assert.DoesNotContain("+ shenji panel", g.Run("tap goumaiButton3"));
        Assert.Contains("SJText: " + duihuaText.PropText[6], g.Run("tap chakanButton6"));
        g.Run("tap SJbut");
        yindong.role[0].setMoney(1000);
        Assert.DoesNotContain("+ shenji panel", g.Run("tap goumaiButton0"));
        // Leaving the store ends the turn, so play passes to P1.
        string back = g.Run("tap backButton");
        Assert.Contains("- Store panel", back);
        Assert.Contains("round 1, turn P1", back);
    }

    [Fact]
    public void ComputerPlayerPaysThePriceOfEachCardItBuys()
    {
        TestGame.OnStoryBoard();
        // After AIaddProp(1, 3), the computer player holds four cards. Its money must be exactly
        // 150000 less, for each of the 15 kinds, the count held times store.moneyProp.
        yindong.yind.storesl.AIaddProp(1, 3);
        Role ai = yindong.role[1];
        Assert.Equal(4, ai.propNum);
        Assert.Equal(150000 - Enumerable.Range(0, 15).Sum(c => ai.arrayLProp[c] * store.moneyProp[c]), ai.GetMoney());
    }

    [Fact]
    public void LuckTilesTakeAndGiveAsTheirTablesSay()
    {
        // The seeds draw the events 6, 7 and 8: each takes the amount its text names, and only a text of rounds jails.
        TestGame g;
        foreach (var (seed, drawn) in new[] { (3, 6), (10, 7), (7, 8) })
        {
            g = TestGame.OnStoryBoard();
            Place(0, 2, 5, 1);
            UnityEngine.Random.InitState(seed);
            string bad = Roll(g, 1, "wait 3");
            Assert.Equal(drawn, yindong.yind.sjWs);
            string text = yindong.wenshenText[drawn];
            // The loss is read from the event's own text as the first number written before 元; for
            // example, a text with "3000元" gives 3000. A text with no such number gives 0.
            Match amount = Regex.Match(text, @"(\d+)元");
            int lost = amount.Success ? int.Parse(amount.Groups[1].Value) : 0;
            Assert.Contains("wenshenXSText: " + text, bad);
            Assert.Contains("notice: 你经过瘟神格意外损失" + lost + "元.", bad);
            Assert.Equal(150000 - lost, yindong.role[0].GetMoney());
            g.Run("tap tishi0 button");
            // Tapping tishi0 closes the message before the prison count is read.
            Assert.Equal(text.Contains("回合") ? 1 : 0, yindong.role[0].Prisonhh);
        }

        g = TestGame.OnStoryBoard(4);
        Place(0, 4, 4, 1);
        string good = Roll(g, 1, "wait 3");
        // sjCs is the drawn good event. The money rises by caishen[r], and a card is added only
        // for events 0, 3, 7 and 8.
        int r = yindong.yind.sjCs;
        Assert.Contains("wenshenXSText: " + yindong.caishenText[r], good);
        Assert.Equal(150000 + yindong.caishen[r], yindong.role[0].GetMoney());
        Assert.Contains("round 1, turn P1", g.Run("tap tishi0 button"));
        Assert.Equal(new[] { 0, 3, 7, 8 }.Contains(r) ? 1 : 0, yindong.role[0].propNum);
    }

    [Fact]
    public void BankKeepsMoneyInStepsOfAThousand()
    {
        var g = TestGame.OnStoryBoard();
        Place(0, 0, 4, 1);
        Assert.Contains("+ bank panel", Roll(g, 1, "wait 3"));
        Assert.Contains("cunkuanlabel: 0", g.Run("tap bank0 button"));
        // Three cunkuan2 taps and one cunkuan1 tap leave 2000, that is 3 × 1000 − 1000. Confirming
        // then moves the 2000 out of cash: 150000 → 148000.
        Assert.Contains("cunkuanlabel: 2000", g.Run("tap cunkuan2 button", "tap cunkuan2 button", "tap cunkuan2 button", "tap cunkuan1 button"));
        Assert.Contains("P0 熙: money 148000, deposit 2000", g.Run("tap cunkuan0 button"));

        g = TestGame.OnStoryBoard();
        yindong.role[0].setDeposit(1500);
        Place(0, 0, 4, 1);
        Roll(g, 1, "wait 3");
        // Two qukuan2 taps would ask for 2000, but the amount stops at the 1500 deposited, and
        // confirming gives 151500.
        Assert.Contains("qukuanlabel: 1500", g.Run("tap bank1 button", "tap qukuan2 button", "tap qukuan2 button"));
        Assert.Contains("P0 熙: money 151500, deposit 0", g.Run("tap qukuan0 button"));
    }

    [Fact]
    public void PrisonTakesTheFineOrABailCard()
    {
        var g = TestGame.OnStoryBoard();
        Place(0, 0, 13, 1);
        string prison = Roll(g, 1, "wait 3");
        // sjPrison is the drawn prison event. The test reads its text from prisonText, its fine
        // from prisoncf and its rounds from prisoncd.
        int r = yindong.sjPrison;
        Assert.Contains("prisonLable: " + yindong.prisonText[r], prison);
        Assert.Contains("SJText: 无保释卡，使用失败.", g.Run("tap prison1 button"));
        string fined = g.Run("tap SJbut", "tap prison0 button");
        Assert.Contains("P0 熙: money " + (150000 - yindong.prisoncf[r]) + ", deposit 0, cards none, in prison " + yindong.prisoncd[r], fined);

        g = TestGame.OnStoryBoard();
        Card(0, 0);
        Place(0, 0, 13, 1);
        Roll(g, 1, "wait 3");
        // With bail card 0, the panel closes, nothing is paid and the card is spent.
        string bailed = g.Run("tap prison1 button");
        Assert.Contains("- prison panel", bailed);
        Assert.Contains("P0 熙: money 150000, deposit 0, cards none", bailed);
    }

    [Fact]
    public void CardsBeforeTheRollActOnTheNextMove()
    {
        int[] steps = new int[2];
        for (int c = 0; c < 2; c++)
        {
            var g = TestGame.OnStoryBoard();
            Card(0, c == 0 ? 11 : 12);
            Place(0, 4, 11, 1);
            g.Run("wait 0.1");
            // A card tapped before the dice acts on the next move. With yindong.run set to 1, card
            // 11 ends the walk 2 cells along and card 12 ends it 3 cells along.
            Assert.Contains(c == 0 ? "notice: 你使用了神行卡." : "notice: 你使用了五步卡.", g.Run(c == 0 ? "tap prop11" : "tap prop12", "wait 0.6"));
            yindong.run = 1;
            g.Run("wait 8");
            steps[c] = yindong.role[0].y - 11;
        }
        Assert.Equal(new[] { 2, 3 }, steps);

        var tortoise = TestGame.OnStoryBoard();
        Card(0, 7);
        tortoise.Run("wait 0.1", "tap prop7", "wait 0.6");
        // Card 7 sets arrayHHProp[6] to 3 on each other player and sets the user's own Prisonhh to
        // 1.
        Assert.All(yindong.role.Skip(1), r => Assert.Equal(3, r.arrayHHProp[6]));
        Assert.Equal(1, yindong.role[0].Prisonhh);

        var price = TestGame.OnStoryBoard();
        Card(0, 13);
        Card(0, 2);
        Card(0, 1);
        Card(0, 14);
        price.Run("wait 0.1", "tap prop13", "wait 0.6");
        // Card 13 sets arrayHHProp[8] to 6 on each other player and is spent, so only the buttons
        // for cards 1, 14 and 2 stay visible.
        Assert.All(yindong.role.Skip(1), r => Assert.Equal(6, r.arrayHHProp[8]));
        price.Run("wait 0.1");
        Assert.Equal(new[] { "prop1", "prop14", "prop2" }, Host.Game.VisibleObjects().Where(o => o.GetComponent<UIButton>() != null && o.name.StartsWith("prop")).Select(o => o.name).OrderBy(n => n));

        var seal = TestGame.OnStoryBoard();
        Card(0, 2);
        Own(4, 12, 2, 1);
        Place(0, 4, 10, 1);
        seal.Run("wait 0.1", "tap prop2", "wait 2");
        // From (4,10), card 2 gives dipiFeng 6 to P2's land at (4,12).
        Assert.Equal(6, Role.dipiFeng[4, 12]);

        var back = TestGame.OnStoryBoard();
        Card(0, 14);
        Place(0, 4, 12, 1);
        // Card 14, used at (4,12), shows the left button with a value of 0.
        Assert.Contains("left button=0", back.Run("wait 0.1", "tap prop14", "wait 2"));

        var shopping = TestGame.OnStoryBoard();
        Card(0, 8);
        Assert.Contains("+ Store panel", shopping.Run("wait 0.1", "tap prop8"));

        var insurance = TestGame.OnStoryBoard();
        Card(0, 1);
        Own(4, 13, 1, 1);
        Place(0, 4, 12, 1);
        insurance.Run("wait 0.1", "tap prop1", "wait 0.6");
        // Card 1 sets the user's arrayHHProp[0] to 6. The test lowers it to the 5 used in the toll
        // test, and the one-step walk onto P1's level-1 land at (4,13) then costs half of 2000:
        // 149000.
        Assert.Equal(6, yindong.role[0].arrayHHProp[0]);
        yindong.role[0].arrayHHProp[0] = 5;
        yindong.run = 1;
        insurance.Run("wait 3");
        Assert.Equal(149000, yindong.role[0].GetMoney());
    }

    [Fact]
    public void SecondPageShowsTheOtherCards()
    {
        var g = TestGame.OnStoryBoard();
        Card(0, 14);
        // Card 14 is given first, then two of each card from 0 to 8. Card 14 is not shown on the
        // first page; tapping ye0 shows it.
        for (int c = 0; c < 9; c++) { Card(0, c); Card(0, c); }
        g.Run("wait 0.1");
        Assert.DoesNotContain(Host.Game.VisibleObjects(), o => o.name == "prop14");
        g.Run("tap ye0", "wait 0.1");
        Assert.Contains(Host.Game.VisibleObjects(), o => o.name == "prop14");
    }

    [Fact]
    public void ShortOfCashPaysFromDepositThenLandThenGoesBankrupt()
    {
        var g = TestGame.OnStoryBoard();
        yindong.Interest_rate = 0.01f;
        Own(0, 2, 1, 1);
        yindong.role[0].setMoney(1000);
        yindong.role[0].setDeposit(5000);
        Place(0, 0, 1, 1);
        Roll(g, 1, "wait 3");
        Assert.Equal(0, yindong.role[0].GetMoney());
        // The toll is 2000 against 1000 in cash. The cash goes to 0, and the other 1000 comes from
        // the deposit plus a charge of (int)(1000 × 0.01 × 10) = 100, which leaves 3900. The owner
        // still gets the full 2000.
        Assert.Equal(5000 - 1000 - (int)(1000 * (yindong.Interest_rate * 10)), yindong.role[0].GetDeposit());
        Assert.Equal(152000, yindong.role[1].GetMoney());

        g = TestGame.OnStoryBoard();
        yindong.Interest_rate = 0.01f;
        Own(0, 2, 1, 1);
        Own(4, 12, 0, 1);
        yindong.role[0].setMoney(1000);
        Place(0, 0, 1, 1);
        Roll(g, 1, "wait 3");
        Assert.Equal(0, Role.dipiPlayer[4, 12]);
        // With no deposit, P0's land at (4,12) is sold. The expected deposit is 4000 less the 1000
        // still owed and the 100 charge: 2900.
        Assert.Equal(4000 - 1000 - (int)(1000 * (yindong.Interest_rate * 10)), yindong.role[0].GetDeposit());

        g = TestGame.OnStoryBoard();
        Own(0, 2, 0, 1);
        yindong.role[1].setMoney(0);
        yindong.role[1].setDeposit(0);
        Place(1, 0, 1, 1);
        // Setting indexPlayer and yindong.yind's cell makes the next move P1's, from (0,1) onto
        // P0's land, with no money and no deposit.
        yindong.indexPlayer = 1;
        yindong.yind.x = 0;
        yindong.yind.y = 1;
        g.Run("wait 0.1");
        yindong.run = 1;
        string broke = g.Run("wait 6");
        Assert.Contains("P1 体育老师: money 0, deposit 0, cards none, bankrupt", broke);
        Assert.Contains("round 2, turn P0", g.Run("wait 30"));
        Place(0, 2, 0, 0);
        // After the bankruptcy, P0's move passes the turn straight to P2, and P1 is not moved.
        string skipped = Roll(g, 1, "wait 4");
        Assert.Contains("round 2, turn P2", skipped);
        Assert.DoesNotContain("P1 at", skipped);
    }

    [Fact]
    public void FreeGameWonEntersTheRankingAndANewGameStartsAfresh()
    {
        var g = new TestGame(1, null, "004", "jihuo");
        g.Run(TestGame.Free);
        Roll(g, 1, "wait 2", "tap right button", "wait 3", "tap tishi0 button");
        // The last round ends on the computer player P1's turn, with P0 the richest; an earlier result of 200000 stands.
        Assert.Equal(1, yindong.indexPlayer);
        int winner = yindong.role[0].roleIndex;
        // Slot 0 of the ranking is preset to 200000. Round 121 with 300000 in hand then ends the
        // game as a win, and the new result goes first in the list loaded by
        // GameSave.LoadPaiHange(9), with the earlier one second.
        PlayerPrefs.SetInt("paihangmoney0", 200000);
        yindong.Rounds = 121;
        yindong.role[0].setMoney(300000);
        string won = g.Run("wait 2");
        Assert.Contains("+ yingPanel", won);
        string menu = g.Run("wait 7");
        Assert.Contains("+ MainMenu", menu);
        paihang[] ranking = GameSave.LoadPaiHange(9);
        Assert.Equal(300000, ranking[0].money);
        Assert.Equal(winner, ranking[0].actor);
        Assert.Equal(200000, ranking[1].money);
        // A new free game starts on round 1 with its clock near zero.
        string again = g.Run(TestGame.Free);
        Assert.Contains("round 1, turn P0", again);
        Assert.Contains("shijian: 00:0", again);
    }

    [Fact]
    public void EachModeEndsOnItsGoal()
    {
        var rounds = new TestGame(1, null, "004", "jihuo");
        rounds.Run(TestGame.Free);
        yindong.Rounds = 121;
        // Setting the round to 121 shows the round-limit panel and then returns to the main menu.
        Assert.Contains("+ huihePanel", rounds.Run("wait 0.1"));
        Assert.Contains("+ MainMenu", rounds.Run("wait 12"));

        var clock = new TestGame(1, null, "004", "jihuo");
        // Adding "tap initMosibtn1" after the first 11 commands picks the other mode. With
        // shijianStr at "20:00", the time panel shows.
        clock.Run(TestGame.Free.Take(11).Concat(new[] { "tap initMosibtn1" }).Concat(TestGame.Free.Skip(11)).ToArray());
        yindong.shijianStr = "20:00";
        Assert.Contains("+ TimePanel", clock.Run("wait 0.1"));

        var all = TestGame.OnStoryBoard();
        for (int i = 1; i < 4; i++) yindong.role[i].isGameOver = true;
        // When the three other players are out, the win panel shows. It is followed by map
        // selection with ditu1=0, and the saved story map becomes 1.
        Assert.Contains("+ yingPanel", all.Run("wait 0.1"));
        string next = all.Run("wait 8");
        Assert.Contains("+ Select map panel", next);
        Assert.Contains("ditu1=0", next);
        Assert.Equal(1, GameSave.LoadJqMap());

        var lost = TestGame.OnStoryBoard();
        yindong.role[0].isGameOver = true;
        yindong.role[0].setMoney(0);
        // When P0 is out with no money, the loss panel shows, and map selection comes without
        // ditu1=0.
        Assert.Contains("+ shuPanel", lost.Run("wait 0.1"));
        string back = lost.Run("wait 8");
        Assert.Contains("+ Select map panel", back);
        Assert.DoesNotContain("ditu1=0", back);
    }

    [Fact]
    public void StartModeAndMoneyAreChosen()
    {
        var g = new TestGame(1, null, "004");
        string[] free = TestGame.Free.Take(11).Concat(new[] { "tap initMoneybtn1", "tap initMoneybtn1", "tap initMoneybtn1",
            "tap initMosibtn1", "tap initMosibtn1" }).Concat(TestGame.Free.Skip(11)).ToArray();
        string board = g.Run(free);
        Assert.Contains("P0 熙: money 150000", board);
        for (int o = 0; o < mapNum.mapGao; o++)
            for (int p = 0; p < mapNum.mapKuan; p++)
                if (mapNum.DFGCmapGZ[o, p] == 1) Assert.Contains("land (" + o + "," + p + "): level 1, owner P", board);
    }
}
