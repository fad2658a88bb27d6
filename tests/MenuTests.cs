/*
 * Drives the menu form that SELECT on an empty cell opens (SubForm type 9) and the screens it
 * opens. The menu keeps its state in static MyFormBase fields: ModeMenu is 1 while it is open,
 * MenuSubY is its cursor, and ModeForm is the screen opened from it, or 0. Inside a screen, FormX,
 * FormY, StatusX, StatusY and FormPageNow hold tab, focus row, grid cursor and page. Tests reach
 * screens with keys, with taps whose y is the window position plus 47, with raw touch events and
 * with SetTouchValue.
 */
using System.IO;
using bririlin.unity.surface;
using bririlin.unity.ui;
using form;
using Xunit;

/// <summary>The menu form (SubForm type 9): the main menu and the screens it opens.</summary>
public class MenuTests : GameTest
{
    [Fact]
    public void TheMainMenuOpensItsScreensAndSoft2ClosesThemThenTheMenu()
    {
        // ModeForm that each item opens, in the order 建築 運営 校内 一覧 ﾏｯﾌﾟ ｼｽﾃﾑ. 校内 opens none (0), so
        // no SOFT2 is sent for it, and after each item the menu stays open with ModeMenu 1.
        int[] screens = { 1, 19, 0, 17, 16, 6 };
        OpenMainMenu();
        for (int item = 0; item < 6; item++)
        {
            if (item > 0) Frame(DOWN);
            Frame(SELECT);
            Assert.Equal(screens[item], MyFormBase.ModeForm);
            if (screens[item] != 0) Frame(SOFT2);
            Assert.Equal(0, MyFormBase.ModeForm);
            Assert.Equal(1, MyFormBase.ModeMenu);
        }
        Frame(SOFT2);
        Frame();
        Assert.Same(App.frmGame_, Top);
    }

    [Fact]
    public void AMainMenuItemTappedOnceIsChosenAndTappedTwiceOpens()
    {
        OpenMainMenu();
        // (40, 170) is the 6th item, ｼｽﾃﾑ. The first tap only moves MenuSubY to 5, and the second
        // tap opens ModeForm 6.
        Tap(40, 170);
        Assert.Equal(5, MyFormBase.MenuSubY);
        Assert.Equal(0, MyFormBase.ModeForm);
        Tap(40, 170);
        Assert.Equal(6, MyFormBase.ModeForm);
        Tap(230, 20); // outside the menus: SOFT2
        Assert.Equal(0, MyFormBase.ModeForm);
    }

    [Fact]
    public void TheBuildListMovesOverItsTabsAndItsGrid()
    {
        OpenMenuItem(0);
        // Tabs wrap: LEFT from tab 0 gives tab 2. Two RIGHTs go 2 → 0 → 1, and DOWN moves the
        // focus from the tabs (FormY 0) into the grid (FormY 1).
        Frame(LEFT);
        Assert.Equal(2, MyFormBase.FormX);
        Frame(RIGHT);
        Frame(RIGHT);
        Frame(DOWN);
        Frame(RIGHT);
        Frame(DOWN);
        Frame();
        // The grid is two cells wide, so StatusY 1 and StatusX 1 is index 1 * 2 + 1 = 3 of tab 1,
        // which is 職員室 at 20,000円.
        Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { MyFormBase.FormX, MyFormBase.FormY, MyFormBase.StatusX, MyFormBase.StatusY });
        Assert.True(Last.Shows("職員室") && Last.Shows("20,000円"));
        // Tab 1 has four items, so two rows. DOWN on the last row keeps StatusY at 1, and UP on
        // row 0 returns the focus to the tabs.
        Frame(DOWN);
        Assert.Equal(1, MyFormBase.StatusY);
        Frame(UP);
        Frame(UP);
        Assert.Equal(0, MyFormBase.FormY);
        // Changing tab resets StatusX to 0, so the first facility of tab 2, 校門, is shown.
        Frame(RIGHT);
        Frame();
        Assert.Equal(new[] { 2, 0 }, new[] { MyFormBase.FormX, MyFormBase.StatusX });
        Assert.True(Last.Shows("校門"));
    }

    [Fact]
    public void TheBuildListTabsAndArrowsAnswerTaps()
    {
        OpenMenuItem(0);
        Tap(170, 47 + 35); // the tab 特殊
        Assert.Equal(2, MyFormBase.FormX);
        Tap(215, 47 + 40); // the right arrow, wrapping
        Assert.Equal(0, MyFormBase.FormX);
        // The second cell of tab 0 is index 1, 森林. Tapping it moves the focus into the grid at
        // StatusX 1, StatusY 0.
        Tap(150, 47 + 70); // the second cell
        Assert.Equal(new[] { 1, 1, 0 }, new[] { MyFormBase.FormY, MyFormBase.StatusX, MyFormBase.StatusY });
        Assert.True(Last.Shows("森林"));
    }

    [Fact]
    public void SystemSaveSavesAndShowsItsMessage()
    {
        OpenMenuItem(5);
        // The first system item saves at once and shows ModeForm 15. SELECT returns to the system
        // screen, ModeForm 6.
        Frame(SELECT);
        Frame();
        Assert.Equal(15, MyFormBase.ModeForm);
        Assert.True(Last.Shows("ゲームセーブ完了"));
        Assert.True(File.Exists(SaveFile));
        Frame(SELECT);
        Assert.Equal(6, MyFormBase.ModeForm);
    }

    [Fact]
    public void ToTheTitleAsksAndOnYesShowsTheSaveMenuAgain()
    {
        OpenMenuItem(5);
        // Item 4 asks before going back to the title. RIGHT and SELECT answer いいえ and stay in
        // ModeForm 6. SELECT asks again, LEFT picks はい, and SELECT opens the save menu with
        // ModeForm, ModeMenu and StatusY all 0.
        for (int i = 0; i < 4; i++) Frame(DOWN);
        Frame(SELECT);
        Frame();
        Assert.True(Last.Shows("タイトルへ戻ります"));
        Frame(RIGHT);
        Frame(SELECT);
        Assert.Equal(6, MyFormBase.ModeForm);
        Frame(SELECT);
        Frame(LEFT);
        Frame(SELECT);
        Frame();
        Assert.Equal(SubForm.TYPE_SAVE_MENU, TopSub.type_);
        Assert.Equal(0, MyFormBase.ModeForm + MyFormBase.ModeMenu + MyFormBase.StatusY);
    }

    [Fact]
    public void GameEndInTheSystemScreenEndsTheProgramOnYes()
    {
        OpenMenuItem(5);
        for (int i = 0; i < 5; i++) Frame(DOWN);
        Frame(SELECT);
        Frame();
        Assert.True(Last.Shows("ゲームを終了します"));
        // As with keys, the first tap on an answer only moves YesNoX to it. はい needs a second tap
        // before Finished is set.
        Tap(155, 47 + 161); // いいえ
        Assert.Equal(1, MyFormBase.YesNoX);
        Tap(85, 47 + 161); // はい
        Assert.False(IApplication.GetCurrentApp().Finished);
        Tap(85, 47 + 161);
        Assert.True(IApplication.GetCurrentApp().Finished);
    }

    [Fact]
    public void HelpTurnsItsPagesAndWraps()
    {
        OpenMenuItem(5);
        Frame(DOWN);
        Frame(DOWN);
        Frame(SELECT);
        Frame();
        Assert.Equal(7, MyFormBase.ModeForm);
        // The title counts from 1, but HelpX from 0 over 27 pages. LEFT wraps 0 to 26 and SELECT
        // wraps 26 back to 0. RIGHT and a tap on the page each turn one page forward, to 2.
        Assert.True(Last.Shows("遊び方 1/27"));
        Frame(LEFT);
        Assert.Equal(26, MyFormBase.HelpX);
        Frame(SELECT);
        Assert.Equal(0, MyFormBase.HelpX);
        Frame(RIGHT);
        Tap(120, 200);
        Assert.Equal(2, MyFormBase.HelpX);
        Frame(SOFT2);
        Assert.Equal(6, MyFormBase.ModeForm);
    }

    [Fact]
    public void SchoolInfoTurnsItsTabsWithTheArrowsAndTaps()
    {
        OpenMenuItem(3);
        // SELECT in 一覧 (17) opens school info (13). It has three tabs, so LEFT wraps StatusX 0 to
        // 2, and the right arrow tap wraps 2 back to 0. SOFT2 returns to 17.
        Frame(SELECT);
        Assert.Equal(13, MyFormBase.ModeForm);
        Frame(LEFT);
        Frame();
        Assert.Equal(2, MyFormBase.StatusX);
        Assert.True(Last.Shows("まだ卒業生はいません"));
        Tap(210, 47 + 57); // the right arrow
        Assert.Equal(0, MyFormBase.StatusX);
        Frame(SOFT2);
        Assert.Equal(17, MyFormBase.ModeForm);
    }

    [Fact]
    public void TheSubmenusMoveTheirCursor()
    {
        OpenMenuItem(1);
        Frame();
        Assert.True(Last.Shows("課題挑戦"));
        Frame(DOWN);
        Frame(DOWN);
        Frame(DOWN);
        // The 運営 screen moves its cursor in StatusY while ModeForm stays 19.
        Frame(SELECT);
        Assert.Equal(new[] { 19, 2 }, new[] { MyFormBase.ModeForm, MyFormBase.StatusY });
    }

    [Fact]
    public void ThePointerDraggedOnTheMapOverviewMovesTheMapViewAfterSelect()
    {
        OpenMenuItem(4);
        GameView view = GameView.GetInstance();
        // Touch types are 0 down, 8 move and 1 up. Dragging from inside the camera box to (150,
        // 190) sets the pointer to ((150 - 118) * 7, (190 - 100) * 7) = (224, 630).
        view.Touch(0, 110, 170); // inside the camera box
        view.Touch(8, 130, 180);
        view.Touch(8, 150, 190);
        view.Touch(1, 150, 190);
        Frame();
        Assert.Equal(new[] { (150 - 118) * 7, (190 - 100) * 7 }, new[] { MyFormBase.PointerX, MyFormBase.PointerY });
        Assert.Equal(16, MyFormBase.ModeForm);
        // After SELECT, the map camera is set again from the pointer: (224 - 120, 630 - 160) =
        // (104, 470).
        Frame(SELECT);
        Frame();
        Assert.Same(App.frmGame_, Top);
        Assert.Equal(new[] { MyFormBase.PointerX - 120, MyFormBase.PointerY - 160 }, new[] { MyFormBase.CameraX, MyFormBase.CameraY });
    }

    [Fact]
    public void TheMapOverviewMovesThePointerToATapAndATapInTheCameraBoxClosesIt()
    {
        OpenMenuItem(4);
        // A tap outside the box moves the pointer to ((60 - 118) * 7, (120 - 100) * 7) = (-406,
        // 140). A tap inside the camera box closes the overview, and one more frame is needed
        // before the game form is on top.
        Tap(60, 120);
        Assert.Equal(new[] { (60 - 118) * 7, (120 - 100) * 7 }, new[] { MyFormBase.PointerX, MyFormBase.PointerY });
        Tap(110, 170);
        Frame();
        Assert.Same(App.frmGame_, Top);
    }

    [Fact]
    public void DrawingTheMapOverviewLeavesTheLanguageAsItWas()
    {
        // Opening the overview must not leave the language changed, so it is set to en-US first,
        // checked after, and put back to ja-JP whatever happens.
        bririlin.unity.util.Language.SetLanguageCode("en-US");
        try
        {
            OpenMenuItem(4);
            Assert.Equal("en-US", bririlin.unity.util.Language.GetLanguageCode());
        }
        finally
        {
            bririlin.unity.util.Language.SetLanguageCode("ja-JP");
        }
    }

    [Fact]
    public void TouchValuesSelectAndScrollByTheScreenAndTheTabTouchSwitchesTabs()
    {
        OpenMenuItem(0);
        SubForm menu = TopSub;
        // 0x20000 sets the chosen cell and 0x40000 the page. Both read back through GetTouchValue
        // with the same high part, 7 and 2.
        menu.SetTouchValue(0x20000, 7);
        menu.SetTouchValue(0x40000, 2);
        Assert.Equal(new[] { 1, 1, 1, 2 }, new[] { MyFormBase.FormY, MyFormBase.StatusX, MyFormBase.StatusY, MyFormBase.FormPageNow });
        Assert.Equal(7, menu.GetTouchValue(0x20005, 0));
        Assert.Equal(2, menu.GetTouchValue(0x40000, 0));

        // A type 1 touch on tab 2 (0x50002) switches the tab and clears cursor and page. A type 5
        // touch with id 18, the RIGHT key code, wraps tab 2 to 0, and only the last touch returns
        // true.
        TouchComponent tab = new TouchComponent { id = 3, value = 0x50002 };
        Assert.False(menu.OnTouchEvent(new TouchEvent { type = 1, component = tab }));
        Assert.Equal(new[] { 2, 0, 0, 0 }, new[] { MyFormBase.FormX, MyFormBase.StatusX, MyFormBase.StatusY, MyFormBase.FormPageNow });
        TouchComponent arrow = new TouchComponent { id = 18, value = 18 };
        Assert.False(menu.OnTouchEvent(new TouchEvent { type = 5, component = arrow }));
        Assert.Equal(0, MyFormBase.FormX);
        Assert.True(menu.OnTouchEvent(new TouchEvent { type = 5, component = new TouchComponent { id = 3, value = 2 } }));

        // 0xC0000 moves the main menu cursor to 3 and closes the screen. With ModeForm 0, 0x20000
        // and 0x40000 then set StatusY and FormY instead. 0x10000 queues a key code, so after a
        // frame UP moves MenuSubY from 3 to 2.
        menu.SetTouchValue(0xC0000, 3);
        Assert.Equal(new[] { 3, 0 }, new[] { MyFormBase.MenuSubY, MyFormBase.ModeForm });
        menu.SetTouchValue(0x20000, 5);
        menu.SetTouchValue(0x40000, 2);
        Assert.Equal(new[] { 3, 2 }, new[] { MyFormBase.StatusY, MyFormBase.FormY });
        menu.SetTouchValue(0x10000, UP);
        Frame();
        Assert.Equal(2, MyFormBase.MenuSubY);
    }
}
