/*
 * Checks the game form that owns the map: the pointer and camera under the arrow keys, what SELECT
 * and digit keys open, and how talk text is cut into pages and lines. It also counts how many
 * logic passes one frame runs. Tests set and read static MyFormBase fields and the AppData save
 * arrays directly, then run frames through the GameTest harness. They assert on those fields, the
 * drawn strings and pixels of the shared bitmap. Config flags and held keys are static state, so
 * the tests that change them restore them in finally blocks.
 */
using System.IO;
using bririlin.common.cfg;
using bririlin.unity.ui;
using form;
using Xunit;

/// <summary>The first screen: the map and its keys, the talk window, the dialog answers and the frame rules.</summary>
public class GameFormTests : GameTest
{
    [Fact]
    public void TheMapShowsItsCellsAndBuildingsAndThePointerMovesWithTheArrows()
    {
        NewGame();
        // The camera is the pointer minus the screen centre (120, 160): for the start pointer (0,
        // 406) that gives the harness's camera (-120, 246). The centre pixel therefore shows the
        // cell under the pointer.
        Assert.Equal(0x00f06214, Bitmap.GetPixel(120, 160).ToArgb() & 0xFFFFFF); // 校門
        Assert.Equal(0x00ff00ff, Bitmap.GetPixel(120, 104).ToArgb() & 0xFFFFFF); // 教室
        // RIGHT moves the pointer by (+28, +14) to (28, 420), and the camera follows to (-92,
        // 260).
        Frame(RIGHT);
        Assert.Equal(new[] { 28, 420 }, new[] { MyFormBase.PointerX, MyFormBase.PointerY });
        Assert.Equal(new[] { 28 - 120, 420 - 160 }, new[] { MyFormBase.CameraX, MyFormBase.CameraY });
        Frame();
        Assert.Equal(0x00bfbfbf, Bitmap.GetPixel(120, 160).ToArgb() & 0xFFFFFF); // 通路
        // LEFT undoes RIGHT with (-28, -14), back to (0, 406). UP then moves by (+28, -14) to (28,
        // 392).
        Frame(LEFT);
        Frame(UP);
        Assert.Equal(new[] { 28, 392 }, new[] { MyFormBase.PointerX, MyFormBase.PointerY });
    }

    [Fact]
    public void ThePointerStaysOnTheMap()
    {
        NewGame();
        // Each LEFT moves the pointer by (-28, -14). After 14 presses it reaches (-392, 210), the
        // map edge, so the last 6 presses leave it there.
        for (int i = 0; i < 20; i++) Frame(LEFT);
        Assert.Equal(28 * (0 - 14), MyFormBase.PointerX);
        Assert.Equal(14 * (0 + 14) + 14, MyFormBase.PointerY);
    }

    [Fact]
    public void SelectOnABuildingShowsItsFacilityInfoAndSoft2ClosesIt()
    {
        NewGame();
        // The start cell holds 校門, so SELECT opens facility info as ModeForm 20 and sets
        // KentikuIndex to that building.
        Frame(SELECT);
        Frame();
        Assert.Equal(20, MyFormBase.ModeForm);
        Assert.Equal("校門", MyFormBase.KentikuName[MyFormBase.KentikuIndex]);
        Assert.True(Last.Shows("施設情報"));
        Frame(SOFT2);
        Frame();
        Assert.Same(App.frmGame_, Top);
    }

    [Fact]
    public void Digit8ShowsTheInvitationTalkAndSelectPagesThroughItAndClosesIt()
    {
        NewGame();
        // Key code 8 opens the invitation talk, ModeForm 14, with KaiwaFaceG -2.
        Frame(8);
        Assert.Equal(14, MyFormBase.ModeForm);
        Assert.Equal(-2, MyFormBase.KaiwaFaceG);
        Assert.Contains("招待状", string.Join("", MyFormBase.KaiwaLine));
        Frame();
        Assert.True(Last.Shows("会話ウィンドウ"));
        // While the text is still appearing, SELECT jumps KaiwaTime to the full text length. Only
        // the next SELECT closes the talk and sets ModeForm back to 0.
        Frame(SELECT);
        Assert.Equal(string.Join("", MyFormBase.KaiwaLine).Length, MyFormBase.KaiwaTime);
        Frame(SELECT);
        Frame();
        Assert.Equal(0, MyFormBase.ModeForm);
        Assert.Same(App.frmGame_, Top);
    }

    [Fact]
    public void ATalkIsSplitIntoPagesAndLinesAndLongLinesWrap()
    {
        App.frmGame_.AddKaiwa("a|b/" + new string('あ', 30), 0);
        Assert.Equal(new[] { "a", "b", "", "" }, new[] { MyFormBase.KaiwaLine[0], MyFormBase.KaiwaLine[1], MyFormBase.KaiwaLine[2], MyFormBase.KaiwaLine[3] });
        Assert.Equal(8, MyFormBase.KaiwaLine.Length);
        Assert.True(MyFormBase.KaiwaLine[5].Length > 0);
        Assert.Equal(30, MyFormBase.KaiwaLine[4].Length + MyFormBase.KaiwaLine[5].Length + MyFormBase.KaiwaLine[6].Length);
    }

    [Fact]
    public void TheListDialogsAnswerYesForRow0AndNoForAnotherRow()
    {
        NewGame();
        Frame(1);
        Frame();
        Assert.Equal(SubForm.TYPE_TEST, TopSub.type_);
        Frame(SELECT);
        Frame();
        Frame();
        Assert.True(Last.Shows("『はい』が選ばれました"));
        Frame(SELECT);
        Frame(2);
        Frame();
        Assert.Equal(SubForm.TYPE_TEST2, TopSub.type_);
        Frame(DOWN);
        Frame(SELECT);
        Frame();
        Frame();
        Assert.True(Last.Shows("『いいえ』が選ばれました"));
    }

    [Fact]
    public void Soft1OpensTheTopMenu()
    {
        NewGame();
        Frame(SOFT1);
        Frame();
        Assert.Equal(SubForm.TYPE_MAIN_MENU, TopSub.type_);
        Assert.Equal("ｼｽﾃﾑ", Canvas.GetInstance().GetSoftLabel(0));
    }

    /// <summary>
    /// KeyAnimeT goes up once per logic pass, so its change over one frame counts the passes that
    /// frame ran.
    /// </summary>
    int PassesOfOneFrame()
    {
        int before = MyFormBase.KeyAnimeT;
        Frame();
        return MyFormBase.KeyAnimeT - before;
    }

    [Fact]
    public void TheLogicRunsOnceAFrameOrMoreInTheSpeedModes()
    {
        bool debug = Config.DEBUG;
        try
        {
            NewGame();
            Config.DEBUG = true;
            Assert.Equal(1, PassesOfOneFrame());
            // With DEBUG on, save_.ints[1] = 1 doubles the passes to 2. After touchSkip_ is set,
            // the next frame runs 1 pass and the one after runs 2 again.
            App.save_.ints[1] = 1;
            Assert.Equal(2, PassesOfOneFrame());
            App.frmGame_.touchSkip_ = true;
            Assert.Equal(1, PassesOfOneFrame());
            Assert.Equal(2, PassesOfOneFrame());
            App.save_.ints[1] = 0;
            // Holding key bit 4 makes 60 passes a frame, and with bit 5 also held it makes 400.
            // With DEBUG off, held keys fall back to 1 pass.
            Canvas.GetInstance().SetKey(1 << 4, true);
            Assert.Equal(60, PassesOfOneFrame());
            Canvas.GetInstance().SetKey(1 << 5, true);
            Assert.Equal(400, PassesOfOneFrame());
            Config.DEBUG = false;
            Assert.Equal(1, PassesOfOneFrame());
        }
        finally
        {
            Config.DEBUG = debug;
            Canvas.GetInstance().SetKey(1 << 4, false);
            Canvas.GetInstance().SetKey(1 << 5, false);
        }
    }

    [Fact]
    public void TheAutosaveSavesOnceAfterThePasses()
    {
        NewGame();
        // A single frame with autoSave_ set writes the save file and clears the flag, so it saves
        // only once.
        App.frmGame_.autoSave_ = true;
        Frame();
        Assert.True(File.Exists(SaveFile));
        Assert.False(App.frmGame_.autoSave_);
    }

    [Fact]
    public void TheTrialVersionPutsTheSystemSaveFlagBack()
    {
        NewGame();
        // A normal frame leaves sysSave_.ints[12] at 0. With TRIAL_VERSION set, the next frame
        // puts it back to 1.
        App.sysSave_.ints[12] = 0;
        Frame();
        Assert.Equal(0, App.sysSave_.ints[12]);
        Config.TRIAL_VERSION = true;
        try
        {
            Frame();
            Assert.Equal(1, App.sysSave_.ints[12]);
        }
        finally
        {
            Config.TRIAL_VERSION = false;
        }
    }

    [Fact]
    public void AnExceptionInMainProcessDoesNotStopTheFrame()
    {
        NewGame();
        Frame(DOWN);
        // Nulling MenuTime and blanking the soft labels before SELECT makes the main process fail
        // partway. The label ｼｽﾃﾑ being drawn again shows the rest of the frame still ran.
        int[] time = MyFormBase.MenuTime;
        MyFormBase.MenuTime = null;
        Canvas.GetInstance().SetSoftLabel("", "");
        try
        {
            Frame(SELECT);
        }
        finally
        {
            MyFormBase.MenuTime = time;
        }
        Assert.Equal("ｼｽﾃﾑ", Canvas.GetInstance().GetSoftLabel(0));
        Assert.Same(App.frmGame_, Top);
    }
}
