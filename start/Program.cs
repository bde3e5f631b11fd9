// The start: does the host's part that Unity does for the game in src/, on the stand-in in stubs/.
// It lays out the objects that the game's scene would hold, with blank placeholder art, runs
// frames, takes typed commands on standard input and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Keeps the scene's root objects by name: Main builds them once, Command turns each input line
/// into input state, clicks and frames, and Show reads the state back through Find.
/// </summary>
public static class Program
{
    /// <summary>
    /// Holds each parentless object made by Make, keyed by its name; a later root of the same name
    /// replaces the earlier one, and every Find path starts here.
    /// </summary>
    private static readonly Dictionary<string, GameObject> itsRoots = new Dictionary<string, GameObject>();
    /// <summary>
    /// Show lists these in this order, by the interactable flag of Canvas/&lt;name&gt;Button, so
    /// each name needs a button made by MainButton, since Show uses the Find result without a
    /// check.
    /// </summary>
    private static readonly string[] itsMainButtons = { "Shuffle", "Reset", "Prefs", "Help", "Quit" };

    public static void Main()
    {
        // Invariant culture makes every float that Show prints use a dot, as 0.500, whatever the
        // machine's locale; this line covers threads started later and the next line covers the
        // current thread.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

        // No frame runs until a command asks for one, so show as the first command prints the
        // scene before any Awake or Start has run.
        BuildScene();

        string line;
        // Reading stops at end of input, or once a command has led to Application.Quit, so lines
        // after a quit are never read.
        while (!Engine.isQuit && (line = Console.ReadLine()) != null)
        {
            // Runs of spaces collapse, so an empty line gives no words and is rejected.
            if (!Command(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries)))
            {
                // A rejected line runs no frame.
                Console.WriteLine("? " + line);
            }
        }
    }

    private static void RunFrames(int theCount)
    {
        // A quit inside these frames ends the loop early, so the count is an upper bound.
        for (int i = 0; i < theCount && !Engine.isQuit; i++)
        {
            Engine.Step();
        }
    }

    private static bool Command(string[] theWords)
    {
        // With no words the switch key is " 0", which no case matches.
        string theVerb = theWords.Length == 0 ? "" : theWords[0];
        float theNumber = 0f;
        // Only the last word is tried as a number, and only when there is an argument: in mouse
        // 100 200 it is the y, 200; when parsing fails, theNumber stays 0 and isNumber is false.
        bool isNumber = 1 < theWords.Length && float.TryParse(theWords[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out theNumber);

        // Verb and word count together pick the case, so show takes no argument, key takes one
        // name and slide takes a path and a number; any other count falls to default.
        switch (theVerb + " " + theWords.Length)
        {
            case "show 1":
                Show();
                return true;
            case "wait 2":
                if (!isNumber) return false;
                // Seconds become frames at 60 per second: wait 0.5 gives 30 frames, wait 0.005
                // rounds to 0, and a negative time runs none.
                RunFrames(Mathf.RoundToInt(theNumber / Time.deltaTime));
                return true;
            case "key 2":
                // SetButton marks the button down from the next frame, so the one frame run here
                // is the only frame where GetButtonDown is true; a button already held gets no new
                // down frame, and the release has no frame after it, since this case returns
                // early.
                Input.SetButton(theWords[1], true);
                RunFrames(1);
                Input.SetButton(theWords[1], false);
                return true;
            case "hold 2":
            case "free 2":
                // Hold and free only change the state; the frame run after the switch is where a
                // hold is first seen as down.
                Input.SetButton(theWords[1], theVerb == "hold");
                break;
            case "mouse 3":
                // Both coordinates must parse: x comes from the first argument and y from the last
                // word.
                if (!isNumber || !float.TryParse(theWords[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float theX)) return false;
                Input.mousePosition = new Vector3(theX, theNumber, 0f);
                break;
            case "press 2":
            case "lift 2":
                if (!isNumber) return false;
                // The cast truncates, so press 1.7 presses button 1.
                Input.SetMouseButton((int)theNumber, theVerb == "press");
                break;
            case "click 2":
                // A path that is not found gives null through ?. and fails the check below, as
                // does an object with no Selectable.
                Selectable theControl = Find(theWords[1])?.GetComponent<Selectable>();
                if (!theControl) return false;
                theControl.Click();
                break;
            case "slide 3":
                Slider theSlider = Find(theWords[1])?.GetComponent<Slider>();
                if (!theSlider || !isNumber) return false;
                // A drag: the pointer goes down on the slider, the value follows it, and it lifts.
                Input.SetMouseButton(0, true);
                // This frame sees the pointer down before the value moves.
                RunFrames(1);
                // A slider that is not interactable keeps its value, though the press and release
                // still happen.
                if (theSlider.IsInteractable()) theSlider.value = theNumber;
                Input.SetMouseButton(0, false);
                break;
            default:
                return false;
        }
        // Every case that breaks gets one frame, so its change takes effect before the next
        // command; show, wait and key return without it.
        RunFrames(1);
        return true;
    }

    /// <summary>
    /// A path starts at a root object, as Canvas/ShuffleButton.
    /// </summary>
    private static Transform Find(string thePath)
    {
        // At most two parts, so the rest keeps its slashes:
        // PrefsDialog/PrefsPanel/AudioVolumePanel gives the root PrefsDialog and the path
        // PrefsPanel/AudioVolumePanel for Transform.Find.
        string[] theParts = thePath.Split('/', 2);
        // An unknown root name, or a root that has been destroyed and so tests false, gives null.
        if (!itsRoots.TryGetValue(theParts[0], out GameObject theRoot) || !theRoot) return null;
        return theParts.Length == 1 ? theRoot.transform : theRoot.transform.Find(theParts[1]);
    }

    private static void Show()
    {
        // A destroyed Title tests false and prints gone.
        Console.WriteLine("title: " + (itsRoots["Title"] ? "shown" : "gone"));

        string[] theLive = itsMainButtons.Where(b => Find("Canvas/" + b + "Button").GetComponent<Button>().interactable).ToArray();
        Console.WriteLine("buttons: " + (theLive.Length == 0 ? "none" : string.Join(" ", theLive)));

        Transform thePrefs = Find("PrefsDialog/PrefsPanel");
        Transform theHelp = Find("HelpDialog/HelpPanel");
        // activeInHierarchy needs both the panel and its dialog to be active; prefs is checked
        // first, so with both open only prefs is printed.
        if (thePrefs.gameObject.activeInHierarchy)
        {
            // Inactive toggles are searched too, and only those that are on are named, in
            // hierarchy order, as Size5 ColorC Win800x600.
            string[] theOn = thePrefs.GetComponentsInChildren<Toggle>(true).Where(t => t.isOn).Select(t => t.gameObject.name).ToArray();
            // The raw slider value, from 0 to the maxValue of 1000 set in BuildScene.
            float theValue = thePrefs.Find("AudioVolumePanel/AudioVolumeSlider").GetComponent<Slider>().value;
            Console.WriteLine("dialog: prefs; on: " + string.Join(" ", theOn) + "; slider: " + theValue);
        }
        else if (theHelp.gameObject.activeInHierarchy)
        {
            Sprite thePage = theHelp.Find("Content").GetComponent<Image>().sprite;
            // The page is the rect of the content sprite within its texture, as x y width height;
            // an image with no sprite prints none.
            Console.WriteLine("dialog: help; page: " + (thePage ? $"{thePage.rect.x} {thePage.rect.y} {thePage.rect.width} {thePage.rect.height}" : "none"));
        }
        else
        {
            Console.WriteLine("dialog: none");
        }

        // Three decimals: 0.5 prints as 0.500.
        Console.WriteLine("volume: " + AudioListener.volume.ToString("0.000"));
        Console.WriteLine("screen: " + Screen.width + "x" + Screen.height);

        // The cells in the camera's view, placed on a grid of one unit; cells off the board wait
        // below it.
        Camera theCamera = Camera.main;
        // Inactive cells are skipped, and so is any cell whose distance in y from the camera
        // reaches orthographicSize; with 4.5 and the camera at y 0, a cell at y -5 is left out.
        List<SpriteRenderer> theCells = Find("GameField/GameCells").GetComponentsInChildren<SpriteRenderer>(false)
            .Where(c => Math.Abs(c.transform.position.y - theCamera.transform.position.y) < theCamera.orthographicSize).ToList();
        if (theCells.Count == 0)
        {
            Console.WriteLine("board: none");
            return;
        }
        // The leftmost x and the highest y fix column 0 and row 0.
        float theLeft = theCells.Min(c => c.transform.position.x);
        float theTop = theCells.Max(c => c.transform.position.y);
        // Only the vertical span sizes the grid, which is square: cells from y 3 down to y -3 give
        // 6 + 1 = 7 rows and 7 columns, so the columns must not span more than the rows.
        int theSize = Mathf.RoundToInt(theTop - theCells.Min(c => c.transform.position.y)) + 1;
        string[,] theGrid = new string[theSize, theSize];
        foreach (SpriteRenderer theCell in theCells)
        {
            // Rows count down from the top and columns right from the left, both rounded: a cell
            // at x -2, y 3 with left -3 lands in row 0, column 1; two cells that round to one slot
            // leave only the later one.
            theGrid[Mathf.RoundToInt(theTop - theCell.transform.position.y), Mathf.RoundToInt(theCell.transform.position.x - theLeft)] = CellText(theCell);
        }
        Console.WriteLine("board:");
        for (int theRow = 0; theRow < theSize; theRow++)
        {
            StringBuilder theText = new StringBuilder();
            for (int theColumn = 0; theColumn < theSize; theColumn++)
            {
                // An empty slot prints two spaces, the width of a cell text such as 0r, and cells
                // are parted by one space.
                theText.Append(theColumn == 0 ? "" : " ").Append(theGrid[theRow, theColumn] ?? "  ");
            }
            // Trailing blanks from empty slots at a row's end are dropped.
            Console.WriteLine(theText.ToString().TrimEnd());
        }
    }

    /// <summary>
    /// The state that the sprite shows (the cell sprites of state 1 lie right of x 256 in the game
    /// texture) and the initial of its colour; -- when hidden.
    /// </summary>
    private static string CellText(SpriteRenderer theCell)
    {
        // A disabled renderer marks the cell hidden, whatever its sprite and colour.
        if (!theCell.enabled) return "--";
        // Red is tested first: white (1, 1, 1) gives r, pure blue gives b, and black or grey gives
        // k.
        char theColor = 0.5f < theCell.color.r ? 'r' : 0.5f < theCell.color.b ? 'b' : 'k';
        // Example: a sprite at rect x 320 with colour (0, 0, 1) prints 1b.
        return (256 <= theCell.sprite.rect.x ? "1" : "0") + theColor;
    }

    private static GameObject Make(string theName, GameObject theParent = null, bool isActive = true)
    {
        GameObject theObject = new GameObject(theName);
        // Parentless objects become roots that Find can reach by name; children are reached only
        // through a path from their root.
        if (theParent is null)
        {
            itsRoots[theName] = theObject;
        }
        else
        {
            theObject.transform.SetParent(theParent.transform);
        }
        // Passing false builds an object that stays out of the frame loop, as the cell prefab
        // does.
        theObject.SetActive(isActive);
        return theObject;
    }

    /// <summary>
    /// Only the name and size are set, so the textures carry no picture; the name tells them apart.
    /// </summary>
    private static Texture2D Blank(string theName, int theWidth, int theHeight) =>
        new Texture2D(theWidth, theHeight) { name = theName };

    /// <summary>
    /// Only the name is set, and the audio lines print it, as sound move.
    /// </summary>
    private static AudioClip Clip(string theName) => new AudioClip { name = theName };

    private static GameObject ImageObject(string theName, GameObject theParent)
    {
        GameObject theObject = Make(theName, theParent);
        theObject.AddComponent<Image>();
        return theObject;
    }

    /// <summary>
    /// A null action leaves the button with no listener here; the help page buttons get theirs from
    /// UiTabButton.Awake.
    /// </summary>
    private static Button MakeButton(string theName, GameObject theParent, UnityAction theAction)
    {
        Button theButton = ImageObject(theName, theParent).AddComponent<Button>();
        if (theAction != null) theButton.onClick.AddListener(theAction);
        return theButton;
    }

    private static UiButtonSwitcher MainButton(string theName, GameObject theCanvas, UnityAction theAction)
    {
        // The Button suffix gives the Canvas/<name>Button path that Show reads.
        Button theButton = MakeButton(theName + "Button", theCanvas, theAction);
        // Main buttons start off, so show prints buttons: none until something turns one back on;
        // the UiButtonSwitcher returned is what the controllers keep.
        theButton.interactable = false;
        return theButton.gameObject.AddComponent<UiButtonSwitcher>();
    }

    /// <summary>
    /// A settings panel with its label, and a radio group of toggles laid out as Unity's default
    /// toggle (Background with Checkmark).
    /// </summary>
    private static UiRadioButton RadioPanel(string thePrefix, GameObject thePanel, params string[] theToggles)
    {
        // The group is named prefix plus Panel and holds the label, the UiRadioButton and the
        // toggles.
        GameObject theGroup = ImageObject(thePrefix + "Panel", thePanel);
        ImageObject(thePrefix + "Label", theGroup);
        UiRadioButton theRadio = theGroup.AddComponent<UiRadioButton>();
        // The toggle index is the order given here, since UiRadioButton.Setup collects the toggles
        // from its children: Size3 is 0 and Size7 is 4; the label has no Toggle and takes no
        // index.
        foreach (string theName in theToggles)
        {
            GameObject theToggle = Make(theName, theGroup);
            theToggle.AddComponent<Toggle>();
            // Background with a Checkmark child matches the paths that UiSpriteUtil.SetupTogglesT
            // looks up.
            ImageObject("Checkmark", ImageObject("Background", theToggle));
        }
        return theRadio;
    }

    /// <summary>
    /// A dialog object with its DialogManager and its panel, inactive until the dialog opens.
    /// </summary>
    private static DialogManager MakeDialog(string theName, string thePanelName)
    {
        GameObject theDialog = Make(theName);
        // The dialog root stays active and only its panel is hidden; Show reads the panel's
        // activeInHierarchy.
        DialogManager theManager = theDialog.AddComponent<DialogManager>();
        theManager.itsPanel = ImageObject(thePanelName, theDialog);
        theManager.itsPanel.SetActive(false);
        return theManager;
    }

    /// <summary>
    /// Fields are set right after each AddComponent, and this works because components added before
    /// the first Engine.Step are not woken until it runs, so every Awake and Start sees the wiring
    /// complete.
    /// </summary>
    private static void BuildScene()
    {
        // The frame of a 7 board reaches 4.5 units from the centre; cells off the board wait below.
        Camera theCamera = Make("MainCamera").AddComponent<Camera>();
        theCamera.orthographic = true;
        // Show treats this half-height as the edge of the board, keeping cells with |y| under 4.5.
        theCamera.orthographicSize = 4.5f;
        theCamera.transform.localPosition = new Vector3(0f, 0f, -10f);

        GameObject theProviders = Make("SpriteProviders");
        // CellText tells the two cell states apart at x 256, half the width of this 512 texture.
        theProviders.AddComponent<GameSpriteProvider>().itsBaseTexture = Blank("GameTexture", 512, 512);
        theProviders.AddComponent<DialogSpriteProvider>().itsBaseTexture = Blank("DialogTexture", 512, 256);

        GameObject theAudio = Make("AudioClipPlayer");
        theAudio.AddComponent<AudioSource>();
        AudioClipPlayer thePlayer = theAudio.AddComponent<AudioClipPlayer>();
        thePlayer.itsMoveClip = Clip("move");
        thePlayer.itsMoveVolume = 0.5f;
        thePlayer.itsClearClip = Clip("clear");
        thePlayer.itsClearVolume = 1f;

        GameObject theTitle = Make("Title");
        theTitle.AddComponent<SpriteRenderer>();
        TitleAction theTitleAction = theTitle.AddComponent<TitleAction>();
        Make("TitleBody", theTitle).AddComponent<SpriteRenderer>();

        GameObject theField = Make("GameField");
        GameFieldController theFieldController = theField.AddComponent<GameFieldController>();
        theField.AddComponent<ArrowKeyInput>();
        theFieldController.itsGameTitle = theTitleAction;
        // Show reads the board from the active renderers under this GameCells object.
        theFieldController.itsCellGroup = Make("GameCells", theField).AddComponent<CellGroupMotor>();
        GameObject theFrame = Make("FieldFrame", theField);
        foreach (string thePiece in new[] { "UL", "UC", "UR", "CL", "CR", "DL", "DC", "DR" })
        {
            Make("Frame" + thePiece, theFrame).AddComponent<SpriteRenderer>();
        }
        theFieldController.itsFieldFrame = theFrame.AddComponent<FieldFrameController>();
        GameObject thePlane = Make("SensorPlane", theField);
        theFieldController.itsFrictionPlane = thePlane.AddComponent<SensorPlaneController>();
        thePlane.AddComponent<BoxCollider2D>();
        // Type 1 is the index of BoardCursor in the cursor textures set below.
        thePlane.AddComponent<MouseClickReceiver>().itsTargetType = 1;
        theFieldController.itsFrictionSensor = thePlane.AddComponent<FrictionSensor>();

        // The cell prefab stays inactive, as a prefab asset outside the scene; only its copies live.
        GameObject theCell = Make("GameCell", null, false);
        theCell.AddComponent<SpriteRenderer>();
        theCell.AddComponent<GameCellController>();
        theFieldController.itsCellPrefab = theCell;

        GameObject theMaster = Make("GameMaster");
        GameMasterController theMasterController = theMaster.AddComponent<GameMasterController>();
        MouseCursorManager theCursor = theMaster.AddComponent<MouseCursorManager>();
        // Index 0 is null, and SetCursor gives the default cursor for type 0 anyway; 16, 16 is the
        // centre of the 32 by 32 texture.
        theCursor.itsCursorTextures = new[] { null, Blank("BoardCursor", 32, 32) };
        theCursor.itsHotSpot = new Vector2(16f, 16f);
        theMaster.AddComponent<MouseClickDispatcher>().itsMouseCursorManager = theCursor;

        GameObject theCanvas = Make("Canvas");
        theCanvas.AddComponent<UiSpriteSetup>();
        // Each main button's listener is its controller's command method, and the button is kept
        // in that controller's field.
        theFieldController.itsShuffleButton = MainButton("Shuffle", theCanvas, theFieldController.CommandShuffle);
        theFieldController.itsResetButton = MainButton("Reset", theCanvas, theFieldController.CommandReset);
        theMasterController.itsPrefsButton = MainButton("Prefs", theCanvas, theMasterController.CommandPrefs);
        theMasterController.itsHelpButton = MainButton("Help", theCanvas, theMasterController.CommandHelp);
        theMasterController.itsQuitButton = MainButton("Quit", theCanvas, theMasterController.CommandQuit);
        theMasterController.itsGameField = theFieldController;

        DialogManager thePrefsDialog = MakeDialog("PrefsDialog", "PrefsPanel");
        GameObject thePrefs = thePrefsDialog.gameObject;
        GameObject thePrefsPanel = thePrefsDialog.itsPanel;
        theMasterController.itsPrefsDialog = thePrefsDialog;
        thePrefs.AddComponent<PrefsManager>();
        thePrefs.AddComponent<PrefsSpriteSetup>();
        FieldSizeSelector theSizeSelector = thePrefs.AddComponent<FieldSizeSelector>();
        theSizeSelector.itsGameField = theFieldController;
        theSizeSelector.itsRadioButton = RadioPanel("FieldSize", thePrefsPanel, "Size3", "Size4", "Size5", "Size6", "Size7");
        thePrefs.AddComponent<ColorModeSelector>().itsRadioButton = RadioPanel("ColorMode", thePrefsPanel, "ColorC", "ColorB");
        AudioVolumeManager theVolume = thePrefs.AddComponent<AudioVolumeManager>();
        theVolume.itsPrefsKey = "UserPrefs_AudioVolume";
        // 500 is the midpoint of the 0 to 1000 range that the slider gets below.
        theVolume.itsDefaultPosition = 500;
        thePrefs.AddComponent<AudioSource>().clip = Clip("testloop");
        thePrefs.AddComponent<LoopAudio>();
        GameObject theVolumePanel = ImageObject("AudioVolumePanel", thePrefsPanel);
        ImageObject("AudioVolumeLabel", theVolumePanel);
        GameObject theSliderObject = Make("AudioVolumeSlider", theVolumePanel);
        ImageObject("Background", theSliderObject);
        ImageObject("Fill", Make("Fill Area", theSliderObject));
        ImageObject("Handle", Make("Handle Slide Area", theSliderObject));
        Slider theSlider = theSliderObject.AddComponent<Slider>();
        // minValue keeps its default of 0, so the slider runs from 0 to 1000.
        theSlider.maxValue = 1000f;
        AudioVolumeSettingSd theVolumeSetting = thePrefs.AddComponent<AudioVolumeSettingSd>();
        theVolumeSetting.itsAudioVolumeSlider = theSlider;
        // Value changes, such as those from the slide command, reach ChangeAudioVolume through
        // this listener.
        theSlider.onValueChanged.AddListener(theVolumeSetting.ChangeAudioVolume);
        ScreenSizeSelectorTg theScreenSize = thePrefs.AddComponent<ScreenSizeSelectorTg>();
        theScreenSize.itsRadioButton = RadioPanel("WinSize", thePrefsPanel, "Win800x600", "Win1024x768", "Win1280x960");
        // Widths and heights run parallel to the toggle order, so toggle 1 is 1024 by 768; Start
        // clamps a saved index into 0 to 2.
        theScreenSize.itsScreenWidth = new[] { 800, 1024, 1280 };
        theScreenSize.itsScreenHeight = new[] { 600, 768, 960 };
        theScreenSize.itsPrefsKey = "UserPrefs_WinSize";
        MakeButton("CloseButton", thePrefsPanel, thePrefsDialog.CloseDialog);

        DialogManager theHelpDialog = MakeDialog("HelpDialog", "HelpPanel");
        GameObject theHelp = theHelpDialog.gameObject;
        GameObject theHelpPanel = theHelpDialog.itsPanel;
        theMasterController.itsHelpDialog = theHelpDialog;
        HelpManager theHelpManager = theHelp.AddComponent<HelpManager>();
        theHelpManager.itsAlphaTexture = Blank("HelpTexture", 1024, 1024);
        // UiTabButton sits on the dialog root, where its Awake finds HelpPanel and the four
        // PageButtons made below; they exist in time, because Awake waits for the first frame.
        theHelp.AddComponent<UiTabButton>();
        theHelp.AddComponent<HelpSpriteSetup>();
        ImageObject("PageLineL", theHelpPanel);
        ImageObject("PageLineR", theHelpPanel);
        // Four page buttons match the fixed loop of four in UiTabButton.Awake, and PageButton1
        // sends page 0.
        for (int i = 1; i <= 4; i++)
        {
            MakeButton("PageButton" + i, theHelpPanel, null);
            ImageObject("PageLabel" + i, theHelpPanel);
        }
        // Show reads the page from this Content image's sprite.
        theHelpManager.itsContent = ImageObject("Content", theHelpPanel).GetComponent<Image>();
        MakeButton("CloseButton", theHelpPanel, theHelpDialog.CloseDialog);
    }
}
