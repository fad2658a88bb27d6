/*
 * Drives SubForm dialogs and menus through the GameTest harness: each test starts a new game,
 * pushes or opens a form, then feeds keys and taps one frame at a time. It checks the form's
 * type_, result_ and page_ and the strings drawn in the last frame. A form is left by answering or
 * with SOFT2, and afterwards the game form must be on top again. Answers are button or row
 * indexes, and -1 means SOFT2 closed the form without one. The static MyFormBase fields these
 * tests read are reset by the harness constructor before each test.
 */
using System.IO;
using bririlin.unity.ui;
using form;
using Xunit;

/// <summary>SubForm's dialogs and menus: the dialog kinds and the types 0-8, 10, 11 and 12.</summary>
public class DialogTests : GameTest
{
    [Fact]
    public void AOneButtonDialogShowsItsTextAndConfirmsWithSelectOrATapAnywhere()
    {
        NewGame();
        SubForm d = Push(SubForm.MakeDialog("ok?"));
        Frame();
        Assert.True(Last.Shows("ok?") && Last.Shows("了解"));
        // A tap anywhere confirms a one-button dialog with result 0, and the frame that Tap runs
        // is enough to close it.
        Tap(5, 5);
        Frame();
        Assert.Equal(0, d.result_);
        Assert.Same(App.frmGame_, Top);
    }

    [Fact]
    public void DialogButtonsMoveWithTheArrowsAndSoft2ClosesWithNoAnswer()
    {
        NewGame();
        // The answer is the index of the chosen label in the tab-separated list, so after RIGHT
        // and LEFT the SELECT answers 1, which is B.
        SubForm d = Push(SubForm.MakeDialog("q", "A\tB\tC", 2));
        Frame(RIGHT);
        Frame(LEFT);
        Frame(SELECT);
        Assert.Equal(1, d.result_);
        d = Push(SubForm.MakeDialog("q", "A\tB"));
        Frame(LEFT);
        // SOFT2 gives -1 even after the cursor has moved, so the cursor position never leaks into
        // a cancelled answer.
        Frame(SOFT2);
        Assert.Equal(-1, d.result_);
        Assert.Same(App.frmGame_, Top);
    }

    [Fact]
    public void AYesNoMenuAnswersWithTheButtonTapped()
    {
        NewGame();
        SubForm d = Push(SubForm.MakeNoMymenu("q"));
        Frame();
        Assert.Equal(SubForm.TYPE_NO_MYMENU, d.type_);
        Assert.True(Last.Shows("はい") && Last.Shows("いいえ"));
        Tap(165, 209); // いいえ: the button at x 153, y 155 of the window, moved down by 47
        // The first tap only moves the cursor onto いいえ, so the form is still on top and has no
        // answer yet. Only a second tap on the same button answers.
        Assert.Same(d, Top);
        Tap(165, 209);
        Assert.Equal(1, d.result_);
        Assert.Same(App.frmGame_, Top);
    }

    [Fact]
    public void ATalkFormStepsThroughItsPartsThenCloses()
    {
        NewGame();
        Push(SubForm.MakeTalkForm("one\ttwo"));
        // Push already ran one frame. This SELECT moves to the second part, two, and the form is
        // still the talk form; the next SELECT, past the last part, closes it.
        Frame(SELECT);
        Assert.Equal(SubForm.TYPE_TALK, TopSub.type_);
        Frame(SELECT);
        Assert.Same(App.frmGame_, Top);
    }

    [Fact]
    public void AWaitFormClosesAfterItsFrames()
    {
        NewGame();
        // Counting the frame that Push runs, MakeWait(3) survives two frames and is gone after the
        // third.
        Push(SubForm.MakeWait(3));
        Frame();
        Assert.Equal(SubForm.TYPE_WAIT, TopSub.type_);
        Frame();
        Assert.Same(App.frmGame_, Top);
    }

    [Fact]
    public void TheTopMenuOpensTheSystemMenuAndSoft2ClosesThem()
    {
        NewGame();
        Frame(SOFT1);
        Frame();
        Assert.True(Last.Shows("情報") && Last.Shows("ｼｽﾃﾑ"));
        // The top menu lists 情報 first and ｼｽﾃﾑ second, so DOWN then SELECT opens the system menu.
        // Each SOFT2 below closes one level.
        Frame(DOWN);
        Frame(SELECT);
        Frame();
        Assert.Equal(SubForm.TYPE_SYSTEM_MENU, TopSub.type_);
        Assert.True(Last.Shows("セーブ") && Last.Shows("設定変更") && Last.Shows("遊び方") && Last.Shows("ｹﾞｰﾑ終了"));
        Frame(SOFT2);
        Assert.Equal(SubForm.TYPE_MAIN_MENU, TopSub.type_);
        Frame(SOFT2);
        Assert.Same(App.frmGame_, Top);
    }

    [Fact]
    public void InfoShowsTheManualAtItsLastPageAndTheArrowsTurnItsPages()
    {
        NewGame();
        Frame(SOFT1);
        // SELECT on the first item, 情報, opens the manual at its last page. RIGHT then wraps it to
        // page 0, and LEFT wraps back to manualTexts_.Length - 1.
        Frame(SELECT);
        Frame();
        SubForm manual = TopSub;
        Assert.Equal(SubForm.TYPE_MANUAL, manual.type_);
        Assert.True(Last.Shows("このゲームについて"));
        Frame(RIGHT);
        Assert.Equal(0, manual.page_);
        Assert.True(Last.Shows("操作"));
        Frame(LEFT);
        Assert.Equal(App.manualTexts_.Length - 1, manual.page_);
        Frame(SOFT2);
        Assert.Equal(SubForm.TYPE_MAIN_MENU, TopSub.type_);
    }

    /// <summary>
    /// Opens the system menu from the top menu and then its item n in the order セーブ 0, 設定変更 1, 遊び方
    /// 2, ｹﾞｰﾑ終了 3. The last Frame lets the opened form draw into Last.
    /// </summary>
    void OpenSystemMenuItem(int n)
    {
        NewGame();
        Frame(SOFT1);
        Frame(DOWN);
        Frame(SELECT);
        Frame();
        for (int i = 0; i < n; i++) Frame(DOWN);
        Frame(SELECT);
        Frame();
    }

    [Fact]
    public void SaveSavesOnAThreadThenItsButtonCloses()
    {
        OpenSystemMenuItem(0);
        SubForm save = TopSub;
        Assert.Equal(SubForm.TYPE_SAVE, save.type_);
        // The save runs on a thread, so the loop runs up to 100 frames until the 了解 button has
        // been drawn, and only then checks the file.
        for (int i = 0; i < 100 && !Last.Shows("了解"); i++) Frame();
        Assert.True(Last.Shows("ゲームセーブ中") && Last.Shows("了解"));
        Assert.True(File.Exists(SaveFile));
        Frame(SELECT);
        Assert.Equal(SubForm.TYPE_SYSTEM_MENU, TopSub.type_);
    }

    [Fact]
    public void TheConfigFormClosesOnSelectAndTheTutorialOpensTheManualAtItsFirstPage()
    {
        OpenSystemMenuItem(1);
        Assert.Equal(SubForm.TYPE_CONFIG, TopSub.type_);
        Frame(SELECT);
        Assert.Equal(SubForm.TYPE_SYSTEM_MENU, TopSub.type_);
        // After the config form closes, the cursor is still on 設定変更, so DOWN reaches 遊び方. Unlike
        // 情報, it opens the manual at page 0.
        Frame(DOWN);
        Frame(SELECT);
        Frame();
        Assert.Equal(SubForm.TYPE_MANUAL, TopSub.type_);
        Assert.Equal(0, TopSub.page_);
    }

    [Fact]
    public void GameEndAsksAndEndsTheProgramOnYes()
    {
        OpenSystemMenuItem(3);
        Frame();
        Assert.Equal(SubForm.TYPE_NO_MYMENU, TopSub.type_);
        Assert.True(Last.Shows("ゲームを終了します"));
        // RIGHT picks いいえ, which closes the question without ending. The next SELECT opens the
        // question again from the system menu, and the third SELECT, with the cursor not moved,
        // answers yes and sets Finished.
        Frame(RIGHT);
        Frame(SELECT);
        Frame();
        Assert.False(IApplication.GetCurrentApp().Finished);
        Frame(SELECT);
        Frame();
        Frame(SELECT);
        Frame();
        Assert.True(IApplication.GetCurrentApp().Finished);
    }

    [Fact]
    public void TheFirstListDialogScrollsAndAnswersTheRowTappedTwice()
    {
        NewGame();
        SubForm list = Push(new SubForm(SubForm.TYPE_TEST));
        // Seven DOWNs leave StatusY at 5 and FormY at 2. Their sum, 7, is the row drawn as リスト 7,
        // so FormY is the scroll and StatusY the place on screen.
        for (int i = 0; i < 7; i++) Frame(DOWN);
        Assert.Equal(new[] { 5, 2 }, new[] { MyFormBase.StatusY, MyFormBase.FormY });
        Frame();
        Assert.True(Last.Shows("リスト 7"));
        Frame(RIGHT);
        Assert.Equal(1, MyFormBase.FormX);
        // y = 47 + 106 + 16 - 7 = 162. The first tap only moves StatusY to 1, and the second
        // answers FormY 2 + StatusY 1 = 3.
        Tap(100, 47 + 106 + 16 * 1 - 7); // the second row on screen: リスト 3
        Assert.Equal(1, MyFormBase.StatusY);
        Tap(100, 47 + 106 + 16 * 1 - 7);
        Assert.Equal(3, list.result_);
        MyFormBase.FormX = 0;
    }

    [Fact]
    public void TheSecondListDialogChangesItsValuesAndPages()
    {
        NewGame();
        // Key code 2 opens the second list dialog from the map.
        Frame(2);
        Frame();
        SubForm list = TopSub;
        Assert.Equal(SubForm.TYPE_TEST2, list.type_);
        int before = MyFormBase.SetSeifukuIndex[0];
        // DOWN moves onto row 1, where RIGHT and LEFT step SetSeifukuIndex[0] up and back down by
        // one.
        Frame(DOWN);
        Frame(RIGHT);
        Assert.Equal(before + 1, MyFormBase.SetSeifukuIndex[0]);
        Frame(LEFT);
        Assert.Equal(before, MyFormBase.SetSeifukuIndex[0]);
        // Two more DOWNs move past the rows of the first page, so FormY becomes 1 and the second
        // page is drawn.
        Frame(DOWN);
        Frame(DOWN);
        Frame();
        Assert.Equal(1, MyFormBase.FormY);
        Assert.True(Last.Shows("二ページ 1"));
        Frame(DOWN);
        Frame(SELECT);
        Assert.Equal(2, list.result_);
        // Answer 2 is not row 0, so once the dialog closes, the game form reports いいえ. It takes
        // two frames before that text is drawn.
        Frame();
        Frame();
        Assert.True(Last.Shows("『いいえ』が選ばれました"));
    }
}
