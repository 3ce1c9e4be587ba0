/*
 * Starts the program and reaches a board in two ways. In story mode, the map selection and the
 * opening dialogue lead to the first roll. In free mode, the PlayerPrefs key "004" must be set,
 * and the player picks characters, a starting sum and a map. Each test begins from a fresh game
 * with its own PlayerPrefs file, so keys passed to TestGame exist before the menus are read.
 */
using Xunit;

// M1, G1, G3: the program's start and the two ways to a game's board.
public class StartTests
{
    [Fact]
    public void StartsOnTheMainMenuWithMusicAndMarquee()
    {
        string screen = new TestGame().Run("show");
        Assert.Contains("panels: MainMenu, NewMenu", screen);
        Assert.Contains("menu=0", screen);
        Assert.Contains("music: audioSP", screen);
        Assert.Contains("marquee moving", screen);
    }

    [Fact]
    public void StoryModeReachesTheBoardThroughTheDialogue()
    {
        var g = new TestGame();
        string board = g.Run(TestGame.Story);
        Assert.Contains("+ Select map panel", board);
        Assert.Contains("+ DFGC", board);
        Assert.Contains("JqLabel: 体育老师:熙,上课时间你怎么在操场闲逛?", board);
        Assert.Contains("P1 体育老师: money 150000", board);
        // Before the dialogue is played, tapping cj2button throws an ArgumentException.
        Assert.Throws<System.ArgumentException>(() => g.Run("tap cj2button"));
        string dialogue = g.Run(TestGame.StoryDialogue);
        Assert.Contains("JqLabel: 熙:那就先跑赢体育老师再说!", dialogue);
        Assert.Contains("- JqDuihua", dialogue);
        Assert.Contains("+ GameStartPanel", dialogue);
        Assert.Contains("notice: 你掷出了", g.Run("tap SZbutton", "wait 1"));

        // The second story, chosen before going back, starts on its own map.
        var second = new TestGame(1, null, "JqMap");
        // With the JqMap key set, picking cj2button and going back makes the next story start play
        // the map-1 music.
        second.Run("tap menu", "tap moshi0", "tap cj2button", "tap back button");
        Assert.Contains("music: audioMap1", second.Run("tap menu", "tap moshi0", "tap next button", "wait 2"));
    }

    [Fact]
    public void FreeModeBehindThePurchaseReachesTheBoard()
    {
        var g = new TestGame(1, null, "004");
        g.Run("tap menu", "tap moshi1", "tap 0", "tap select button", "tap 0", "tap select button");
        Assert.Contains("next button", g.Run("show"));
        // Picking character 0 twice leaves the map panel closed; four different characters, with
        // one initMoneybtn1 tap, open it and give each player 100000.
        Assert.DoesNotContain("+ select ziyou map panel", g.Run("tap next button"));
        string screen = g.Run("tap 5", "tap select button", "tap 6", "tap select button", "tap 7", "tap select button", "tap next button",
            "tap initMoneybtn1", "tap cj2button", "tap nextbutton", "wait 2");
        Assert.Contains("+ select ziyou map panel", screen);
        Assert.Contains("+ GameStartPanel", screen);
        Assert.Contains("P0 熙: money 100000", screen);
        Assert.Contains("P3 同桌小胖: money 100000", screen);
        Assert.Contains("music: audioMap1", screen);
    }
}
