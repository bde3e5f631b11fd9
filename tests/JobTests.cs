/*
 * Runs each job of the game end to end. Every test makes a Player, which starts the built program
 * in a new process with its own prefs file, feeds it a script of timed waits, keys, mouse moves,
 * clicks and slides, and gets back all printed output. The asserts read that output: the show
 * lines for title, buttons, dialog and volume, the board blocks that Player.Boards cuts out, and
 * the sound, screen and cursor lines counted by Player.Count. A second Run on the same Player
 * starts a fresh process but reads the same prefs file, which is how the tests check that a choice
 * was saved. Most scripts begin with Player.Open so that the opening has ended before any input.
 */
using System.Linq;
using Xunit;

/// <summary>
/// One test a job of the game, played through the start program.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Shared command and path prefixes for the prefs tests; PrefsPanel is joined to a child path
    /// after "click ".
    /// </summary>
    private const string Prefs = "click Canvas/PrefsButton";
    private const string PrefsPanel = "PrefsDialog/PrefsPanel/";
    private const string ClosePrefs = "click PrefsDialog/PrefsPanel/CloseButton";

    [Fact]
    public void StartShowsTheTitleThenTheBoardThenTheButtons()
    {
        using Player thePlayer = new Player();
        // The shows fall at 0.85, 0.95 and 1.05 seconds: title up with no buttons or board, then
        // title gone with two buttons, then all five buttons.
        string theOutput = thePlayer.Run("wait 0.85", "show", "wait 0.1", "show", "wait 0.1", "show");

        // Splitting at "title: " and skipping the text before the first show leaves one piece for
        // each show. The first show prints "board: none", which Boards does not count, so Boards
        // index 1 is the third show's board.
        string[] theShows = theOutput.Split("title: ").Skip(1).ToArray();
        Assert.StartsWith("shown\nbuttons: none\n", theShows[0]);
        Assert.EndsWith("board: none\n", theShows[0]);
        Assert.StartsWith("gone\nbuttons: Shuffle Reset\n", theShows[1]);
        Assert.StartsWith("gone\nbuttons: Shuffle Reset Prefs Help Quit\n", theShows[2]);
        Assert.Equal(Player.StartBoard, Player.Boards(theOutput)[1]);
    }

    [Fact]
    public void ArrowKeysSlideTheBoardAndClearingPlaysTheClearSound()
    {
        using Player thePlayer = new Player();
        // Up and then Down, each given 0.3 seconds, so the second slide brings the board back to
        // the start pattern.
        string theOutput = thePlayer.Run(Player.Open, "key Up", "wait 0.3", "show", "key Down", "wait 0.3", "show");

        string[] theUp =
        {
            "   0r 0r 0r 0r",
            "0r 0r 0r 0r 0r 0r",
            "1b 0r 0r 0r 0r 1b",
            "1b 0r 0r 0r 0r 1b",
            "1b 1b 1b 1b 1b 1b",
            "   1b 1b 1b 1b",
        };
        Assert.Equal(theUp, Player.Boards(theOutput)[0]);
        Assert.Equal(Player.StartBoard, Player.Boards(theOutput)[1]);
        // The piece after the first board print covers the Down key. Its move sound is followed by
        // the clear sound, and the counts show that the Up slide played no clear sound.
        Assert.Contains("sound move\nsound clear\n", theOutput.Split("board:")[1]);
        Assert.Equal(2, Player.Count(theOutput, "sound move"));
        Assert.Equal(1, Player.Count(theOutput, "sound clear"));
    }

    [Fact]
    public void MouseDragSlidesTheBoardAndTheCursorChangesOverIt()
    {
        using Player thePlayer = new Player();
        // At 800x600, the point 400,300 is the screen centre. Dragging 60 pixels right with button
        // 0 slides the board right, and moving to 10,10 leaves the board.
        string theOutput = thePlayer.Run(Player.Open, "mouse 400 300", "press 0", "mouse 460 300", "lift 0", "wait 0.3", "show", "mouse 10 10");

        string[] theRight =
        {
            "   1b 1b 1b 0r",
            "1b 1b 0r 0r 0r 0r",
            "1b 1b 0r 0r 0r 0r",
            "1b 1b 0r 0r 0r 0r",
            "1b 1b 0r 0r 0r 0r",
            "   1b 1b 1b 0r",
        };
        Assert.Equal(theRight, Player.Boards(theOutput)[0]);
        // Right after the screen line the cursor changes, before the drag's move sound, so the
        // cursor is set when the pointer first comes over the board.
        Assert.StartsWith("cursor BoardCursor\nsound move\n", theOutput.Split("screen 800x600\n")[1]);
        Assert.EndsWith("cursor default\n", theOutput);
    }

    [Fact]
    public void ShuffleHidesTheCellsAndScramblesWithoutSound()
    {
        using Player thePlayer = new Player();
        string theOutput = thePlayer.Run(Player.Open, "click Canvas/ShuffleButton", "show", "wait 0.3", "show");

        // Straight after the click, every row holds only "--" cells and spaces. After the wait,
        // the board differs from the start yet its rims still mirror.
        Assert.All(Player.Boards(theOutput)[0], r => Assert.Equal("", r.Replace("--", "").Trim()));
        string[] theBoard = Player.Boards(theOutput)[1];
        Assert.NotEqual(Player.StartBoard, theBoard);
        RuleTests.AssertRimsMirror(theBoard);
        Assert.DoesNotContain("sound", theOutput);
    }

    [Fact]
    public void ResetReturnsTheBoardToItsStartWithoutSound()
    {
        using Player thePlayer = new Player();
        // Only the Left key sounds. Reset returns to the start pattern silently.
        string theOutput = thePlayer.Run(Player.Open, "key Left", "wait 0.3", "click Canvas/ResetButton", "wait 0.3", "show");

        Assert.Equal(Player.StartBoard, Player.Boards(theOutput)[0]);
        Assert.Equal(1, Player.Count(theOutput, "sound move"));
        Assert.DoesNotContain("sound clear", theOutput);
    }

    [Fact]
    public void BoardSizeIsAppliedAtCloseAndSaved()
    {
        using Player thePlayer = new Player();
        // The first show, taken before close, still has 6 rows (4 cells plus two rims) while the
        // "on:" line already lists Size6.
        string theOutput = thePlayer.Run(Player.Open, Prefs, "click " + PrefsPanel + "FieldSizePanel/Size6", "show", ClosePrefs, "show");

        Assert.Contains("on: Size6 ColorC Win800x600;", theOutput);
        Assert.Equal(6, Player.Boards(theOutput)[0].Length);
        // After close the board has 8 rows, 6 cells plus two rims. Row 1 is the top row of cells
        // with a 1b rim cell at each end.
        Assert.Equal(8, Player.Boards(theOutput)[1].Length);
        Assert.Equal("1b 0r 0r 0r 0r 0r 0r 1b", Player.Boards(theOutput)[1][1]);
        // A fresh run on the same prefs file starts with 8 rows, which shows the size was saved.
        Assert.Equal(8, Player.Boards(thePlayer.Run(Player.Open, "show"))[0].Length);
    }

    [Fact]
    public void ColourModeIsAppliedAtCloseAndSaved()
    {
        using Player thePlayer = new Player();
        string theOutput = thePlayer.Run(Player.Open, Prefs, "click " + PrefsPanel + "ColorModePanel/ColorB", ClosePrefs, "show");

        // ColorB turns both colour letters into k, and a fresh run keeps that.
        Assert.Equal(Player.StartBoard.Select(r => r.Replace('r', 'k').Replace('b', 'k')), Player.Boards(theOutput)[0]);
        Assert.Equal("1k 0k 0k 0k 0k 1k", Player.Boards(thePlayer.Run(Player.Open, "show"))[0][1]);
    }

    [Fact]
    public void VolumeGlidesToTheSliderWithTheTestLoopAndIsSaved()
    {
        using Player thePlayer = new Player();
        string theSlider = "slide " + PrefsPanel + "AudioVolumePanel/AudioVolumeSlider ";
        // Slide to 1000, show at once, then show after one second of glide.
        string theOutput = thePlayer.Run(Player.Open, Prefs, theSlider + "1000", "show", "wait 1", "show");

        string[] theVolumes = theOutput.Split('\n').Where(l => l.StartsWith("volume: ")).ToArray();
        // The volume starts the glide at 0.127 and has reached 1.000 a second later, while the
        // test loop is switched on and then off around it.
        Assert.Equal("volume: 0.127", theVolumes[0]);
        Assert.Equal("volume: 1.000", theVolumes[1]);
        Assert.Contains("slider: 1000", theOutput);
        Assert.Matches("loop on testloop\n(.*\n)*loop off testloop\n", theOutput);
        // A fresh run starts at the saved 1.000.
        Assert.Contains("volume: 1.000", thePlayer.Run("wait 0.1", "show"));

        // A change in the short delay after the glide ends still reaches the volume and is saved.
        Assert.Contains("volume: 0.149", thePlayer.Run(Player.Open, Prefs, theSlider + "200", "wait 0.25", theSlider + "600", "wait 1", "show"));
        // The prefs file stores the slider position, not the volume.
        Assert.Contains("UserPrefs_AudioVolume=600", System.IO.File.ReadAllText(thePlayer.PrefsFile));
    }

    [Fact]
    public void WindowSizeIsAppliedAndSaved()
    {
        using Player thePlayer = new Player();
        // The screen line is printed before the first show. The "on:" line lists the new window
        // size, and a fresh run reports it.
        string theOutput = thePlayer.Run(Player.Open, Prefs, "click " + PrefsPanel + "WinSizePanel/Win1024x768", "show");

        Assert.EndsWith("screen 1024x768\n", theOutput.Split("title:")[0]);
        Assert.Contains("on: Size4 ColorC Win1024x768;", theOutput);
        Assert.Contains("screen: 1024x768", thePlayer.Run("wait 0.1", "show"));
    }

    [Fact]
    public void HelpPagesAreChosenByThePageButtonsAndTheDialogCloses()
    {
        using Player thePlayer = new Player();
        string theOutput = thePlayer.Run(Player.Open, "click Canvas/HelpButton", "show",
            "click HelpDialog/HelpPanel/PageButton2", "show", "click HelpDialog/HelpPanel/PageButton3", "show",
            "click HelpDialog/HelpPanel/CloseButton", "show");

        string[] theDialogs = theOutput.Split('\n').Where(l => l.StartsWith("dialog: ")).ToArray();
        // One dialog line for each show: the first page on opening, then a different page line for
        // each of the two page buttons, then none after close.
        Assert.Equal(new[] { "dialog: help; page: 0 562 510 462", "dialog: help; page: 512 562 510 462", "dialog: help; page: 0 50 510 462", "dialog: none" }, theDialogs);
    }

    [Fact]
    public void AnOpenDialogBlocksMovesUntilItCloses()
    {
        using Player thePlayer = new Player();
        // With prefs open, neither the key nor the drag moves the board. After close, the Up key
        // does, giving exactly one move sound.
        string theOutput = thePlayer.Run(Player.Open, Prefs, "key Up", "mouse 400 300", "press 0", "mouse 460 300", "lift 0", "wait 0.3",
            ClosePrefs, "key Up", "wait 0.3");

        Assert.Equal(1, Player.Count(theOutput, "sound move"));
    }

    [Fact]
    public void QuitStopsInputAndEndsHalfASecondLater()
    {
        using Player thePlayer = new Player();
        // After Quit the buttons are gone and the key makes no sound. The run ends with "quit"
        // half a second after the click, so the show at 0.6 seconds prints no board and only one
        // board print appears.
        string theOutput = thePlayer.Run(Player.Open, "click Canvas/QuitButton", "key Up", "wait 0.4", "show", "wait 0.2", "show");

        Assert.Contains("buttons: none", theOutput);
        Assert.DoesNotContain("sound", theOutput);
        Assert.Equal(1, Player.Count(theOutput, "board:"));
        Assert.EndsWith("quit\n", theOutput);
    }
}
