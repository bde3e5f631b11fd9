/*
 * Checks the rules under the jobs, mostly through the same Player scripts: rims that mirror the
 * far side, moves refused while sliding or while void is held, drags that are too short or use the
 * wrong button, clamped saved sizes, choices that end unchanged and save nothing, and buttons that
 * ignore clicks before the opening ends or after quit. Some tests write the prefs file before the
 * first Run so the program starts with a chosen size. The last test skips the process and drives
 * AudioVolumeManager directly on the stub engine, checking that its volume curve and
 * LinearToPosition undo each other.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// Each rim cell shows the inverse of the cell it mirrors: rims link to the far side of the
    /// board in reversed order.
    /// </summary>
    public static void AssertRimsMirror(string[] theBoard)
    {
        // A board print has n cell rows plus a rim row above and below, so n is its side.
        int n = theBoard.Length - 2;
        // Each cell takes three characters and rim rows begin with three spaces, so column 3x
        // holds the digit of cell x. Row n+1-y puts y 0 at the bottom. For the start board,
        // Cell(1, 5) reads index 3 of the top line, giving 1.
        int Cell(int x, int y) => theBoard[n + 1 - y][3 * x] - '0';
        for (int i = 1; i <= n; i++)
        {
            // For n 4 and i 1, the left rim cell at height 1 must be 1 minus the cell at x 4,
            // height 4. On the start board that is 1 minus 0, giving 1.
            Assert.Equal(1 - Cell(n, n + 1 - i), Cell(0, i));
            Assert.Equal(1 - Cell(1, n + 1 - i), Cell(n + 1, i));
            Assert.Equal(1 - Cell(n + 1 - i, n), Cell(i, 0));
            Assert.Equal(1 - Cell(n + 1 - i, 1), Cell(i, n + 1));
        }
    }

    [Fact]
    public void RimsStayInverseOfTheCellsTheyMirrorOnAnOddBoard()
    {
        using Player thePlayer = new Player();
        // Writing the prefs file before the first run starts a board of side 5, so every print has
        // 7 rows.
        File.WriteAllText(thePlayer.PrefsFile, "UserPrefs_FieldSize=5\n");
        string theOutput = thePlayer.Run(Player.Open, "key Up", "wait 0.3", "show", "key Right", "wait 0.3", "show",
            "key Right", "wait 0.3", "show", "key Down", "wait 0.3", "show", "key Left", "wait 0.3", "show");

        Assert.All(Player.Boards(theOutput), b => Assert.Equal(7, b.Length));
        Assert.All(Player.Boards(theOutput), AssertRimsMirror);
        // Four slides give five prints, all different from one another.
        Assert.Equal(5, Player.Boards(theOutput).Distinct(new BoardComparer()).Count());
    }

    [Fact]
    public void MovesDuringASlideOrWithVoidHeldAreRefused()
    {
        using Player thePlayer = new Player();
        // Right comes while Up is still sliding and Left comes while void is held. Neither moves,
        // so the board shows Up's result and only one move sound is counted.
        string theOutput = thePlayer.Run(Player.Open, "key Up", "key Right", "wait 0.3", "hold void", "key Left", "wait 0.3", "show");

        Assert.Equal(1, Player.Count(theOutput, "sound move"));
        Assert.Equal("0r 0r 0r 0r 0r 0r", Player.Boards(theOutput)[0][1]);
        // Once void is freed, both Up keys move.
        Assert.Equal(2, Player.Count(thePlayer.Run(Player.Open, "hold void", "free void", "key Up", "wait 0.3", "key Up"), "sound move"));
    }

    [Fact]
    public void ShortAndRightButtonDragsDoNothing()
    {
        using Player thePlayer = new Player();
        // A 5-pixel drag with button 0 and a 60-pixel drag with button 1 both leave the board and
        // sound untouched.
        string theOutput = thePlayer.Run(Player.Open, "mouse 400 300", "press 0", "mouse 405 300", "lift 0",
            "press 1", "mouse 460 300", "lift 1", "wait 0.3", "show");

        Assert.DoesNotContain("sound", theOutput);
        Assert.Equal(Player.StartBoard, Player.Boards(theOutput)[0]);
    }

    [Fact]
    public void SavedBoardSizeOutsideThreeToSevenIsClamped()
    {
        using Player thePlayer = new Player();
        File.WriteAllText(thePlayer.PrefsFile, "UserPrefs_FieldSize=12\n");

        // A saved 12 gives 9 rows, the board of side 7 plus its rims.
        Assert.Equal(9, Player.Boards(thePlayer.Run(Player.Open, "show"))[0].Length);
    }

    [Fact]
    public void SizeAndColourChangeNothingWhenTheChoiceEndsUnchanged()
    {
        using Player thePlayer = new Player();
        string thePanel = "click PrefsDialog/PrefsPanel/";
        // Size goes 5 then back to 4, and colour goes B then back to C, before close.
        string theOutput = thePlayer.Run(Player.Open, "key Up", "wait 0.3", "show", "click Canvas/PrefsButton",
            thePanel + "FieldSizePanel/Size5", thePanel + "FieldSizePanel/Size4", thePanel + "ColorModePanel/ColorB",
            thePanel + "ColorModePanel/ColorC", thePanel + "CloseButton", "show");

        // The board after close equals the one before it, and no prefs file is written.
        Assert.Equal(Player.Boards(theOutput)[0], Player.Boards(theOutput)[1]);
        Assert.False(File.Exists(thePlayer.PrefsFile));
    }

    [Fact]
    public void NoButtonActsBeforeTheOpeningEndsOrAfterQuitBegins()
    {
        using Player thePlayer = new Player();
        // Clicks at 0.5 seconds, before the opening ends, do nothing. After Quit, Help and Reset
        // do nothing either, and the run still ends with quit.
        string theOutput = thePlayer.Run("wait 0.5", "click Canvas/ShuffleButton", "click Canvas/PrefsButton", "click Canvas/HelpButton",
            "click Canvas/QuitButton", Player.Open, "show", "click Canvas/QuitButton", "click Canvas/HelpButton", "click Canvas/ResetButton", "show", "wait 1");

        // One dialog line comes from the show before Quit and one from the show after it. Both say
        // none.
        Assert.Equal(new[] { "dialog: none", "dialog: none" }, theOutput.Split('\n').Where(l => l.StartsWith("dialog:")));
        Assert.Equal(Player.StartBoard, Player.Boards(theOutput)[0]);
        Assert.Equal(Player.StartBoard, Player.Boards(theOutput)[1]);
        Assert.EndsWith("quit\n", theOutput);
    }

    [Fact]
    public void VolumeCurveAndLinearToPositionAreInverseAndAnEmptyKeySavesNothing()
    {
        Engine.Step();
        GameObject theObject = new GameObject("Volume");
        // The fields are set while the object is inactive, and then SetActive(true) wakes it, so
        // the manager starts with them.
        theObject.SetActive(false);
        AudioVolumeManager theManager = theObject.AddComponent<AudioVolumeManager>();
        theManager.itsPrefsKey = "";
        theManager.itsDefaultPosition = 1200;
        theObject.SetActive(true);

        // A default position of 1200 comes back as 1000, with a volume of 1.
        Assert.Equal(1000, theManager.RefVolumePosition());
        Assert.Equal(1f, AudioListener.volume, 4);
        // Each position set comes back exactly from the volume it produced.
        foreach (int thePosition in new[] { 0, 137, 500, 999 })
        {
            theManager.SetVolumePosition(thePosition);
            Assert.Equal(thePosition, theManager.LinearToPosition(AudioListener.volume));
        }
        theManager.SavePrefs();
        // With the empty key, GetInt still returns the default -1 afterwards, so SavePrefs stored
        // nothing under it.
        Assert.Equal(-1, PlayerPrefs.GetInt("", -1));
    }

    /// <summary>
    /// Compares boards by their rows so that Distinct counts different boards rather than different
    /// arrays. The hash joins the rows to match.
    /// </summary>
    private sealed class BoardComparer : System.Collections.Generic.IEqualityComparer<string[]>
    {
        public bool Equals(string[] theLeft, string[] theRight) => theLeft.SequenceEqual(theRight);

        public int GetHashCode(string[] theBoard) => string.Join("\n", theBoard).GetHashCode();
    }
}
