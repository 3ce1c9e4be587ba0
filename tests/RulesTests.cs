/*
 * Checks rule helpers without playing a turn: the size and tile counts of each of the five maps,
 * that GetDCDH never returns the same cell twice, the escape decoder, and how SavaLoad stores a
 * two-dimensional array.
 */
using UnityEngine;
using Xunit;

public class RulesTests
{
    [Fact]
    public void MapsCountTheirTiles()
    {
        int[] tiles = { 55, 51, 53, 54, 54 }, land = { 16, 17, 19, 20, 19 };
        for (int map = 0; map < 5; map++)
        {
            mapNum.SetDFGCMap(map);
            Assert.Equal(5, mapNum.mapGao);
            Assert.Equal(15, mapNum.mapKuan);
            Assert.Equal(tiles[map], mapNum.GetMapNum());
            Assert.Equal(land[map], mapNum.GetMapTypeNum(1));
        }
    }

    [Fact]
    public void GetDCDHDrawsEachLandOnce()
    {
        mapNum.SetDFGCMap(0);
        // A fresh zero array gives GetDCDH a board where no land has an owner.
        Role.dipiPlayer = new int[mapNum.mapGao, mapNum.mapKuan];
        Random.InitState(1);
        var drawn = new System.Collections.Generic.HashSet<string>();
        // HashSet.Add returns false on a repeat, so any cell drawn twice fails the test.
        foreach (int[] cell in mapNum.GetDCDH(16)) Assert.True(drawn.Add(cell[0] + "," + cell[1]));
    }

    [Fact]
    public void Unicode1DecodesEscapesAndReportsBadOnes()
    {
        Assert.Equal("熙A", QuestionPanelControl.unicode_1("/u7199/u0041"));
        Assert.Equal("", QuestionPanelControl.unicode_1(null));
        Assert.NotEqual("", QuestionPanelControl.unicode_1("/uZZ"));
    }

    [Fact]
    public void SavaLoadKeepsATwoDimensionalArray()
    {
        PlayerPrefs.FilePath = TestGame.NewPrefs();
        int[,] saved = { { 1, 2, 3 }, { 4, 5, 6 } }, loaded = new int[2, 3];
        SavaLoad.SaveIntMulArray(2, "GuiShu", saved);
        PlayerPrefs.FilePath = PlayerPrefs.FilePath;
        SavaLoad.LoadIntMulArray(2, "GuiShu", ref loaded);
        Assert.Equal(saved, loaded);
        // Index 1 was never saved, and loading it leaves an array of zeros in place of the values
        // loaded just before.
        SavaLoad.LoadIntMulArray(1, "GuiShu", ref loaded);
        Assert.Equal(new int[2, 3], loaded);
    }
}
