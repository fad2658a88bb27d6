using System;
using System.Collections.Generic;
using System.IO;
using bririlin.unity.form;
using bririlin.unity.ui;
using form;
using main;
using Xunit;
using SD = System.Drawing;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program's own forms as Program.Start does and runs them headless, a frame at a
/// time, as the host window does; records the strings that each frame draws.
/// </summary>
public abstract class GameTest
{
    public const int LEFT = 16, UP = 17, RIGHT = 18, DOWN = 19, SELECT = 20, SOFT1 = 21, SOFT2 = 22;

    protected class Screen : Graphics
    {
        public readonly List<string> Texts = new List<string>();

        public Screen(SD.Graphics g) : base(g) { }

        public override void DrawString(Font f, string s, int x, int y, int anchor)
        {
            Texts.Add(s);
            base.DrawString(f, s, x, y, anchor);
        }

        public bool Shows(string s) { return Texts.Exists(t => t.Contains(s)); }
    }

    protected static readonly SD.Bitmap Bitmap = new SD.Bitmap(240, 320);
    protected static readonly string SaveFile;
    protected readonly AppData App;
    protected Screen Last;

    static GameTest()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid());
        Environment.SetEnvironmentVariable("GAME_SAVE_DIR", dir);
        SaveFile = Path.Combine(dir, "save.dat");
    }

    protected GameTest()
    {
        FormManager fm = FormManager.GetInstance();
        while (fm.GetTopForm() != null) fm.Pop();
        App = AppData.GetInstance();
        App.DeleteGame();
        App.save_ = new AppData.SaveData();
        App.sysSave_ = new AppData.SaveData();
        MyFormBase.ModeForm = MyFormBase.ModeMenu = MyFormBase.MenuSubY = 0;
        MyFormBase.StatusX = MyFormBase.StatusY = MyFormBase.FormX = MyFormBase.FormY = MyFormBase.FormPageNow = 0;
        MyFormBase.PointerX = 0;
        MyFormBase.PointerY = 406;
        MyFormBase.CameraX = -120;
        MyFormBase.CameraY = 246;
        GameForm.scale_ = 100;
        IApplication.GetCurrentApp().Finished = false;
        Canvas.GetInstance().DecideKeyState();
        Program.Start();
    }

    /// <summary>One frame, with the keys of these codes pressed just before it.</summary>
    protected void Frame(params int[] codes)
    {
        foreach (int code in codes) Canvas.GetInstance().KeyClick(1 << code);
        using (SD.Graphics g = SD.Graphics.FromImage(Bitmap))
        {
            Last = new Screen(g);
            HostWindow.Frame(Last);
        }
    }

    /// <summary>A tap at the logical point x, y between frames, then a frame.</summary>
    protected void Tap(int x, int y)
    {
        GameView.GetInstance().Touch(0, x, y);
        GameView.GetInstance().Touch(1, x, y);
        Frame();
    }

    protected FormBase Top { get { return FormManager.GetInstance().GetTopForm(); } }

    protected SubForm TopSub { get { return Assert.IsType<SubForm>(Top); } }

    /// <summary>最初から: a new game on the map.</summary>
    protected void NewGame()
    {
        Frame();
        Frame(DOWN);
        Frame(SELECT);
        Frame();
        Assert.Same(App.frmGame_, Top);
    }

    /// <summary>The main menu, opened with SELECT on a cell without a building.</summary>
    protected void OpenMainMenu()
    {
        NewGame();
        Frame(DOWN);
        Frame(SELECT);
        Frame();
        Assert.Equal(9, TopSub.type_);
    }

    /// <summary>Opens the main menu's item n (建築 運営 校内 一覧 ﾏｯﾌﾟ ｼｽﾃﾑ) with the keys.</summary>
    protected void OpenMenuItem(int n)
    {
        OpenMainMenu();
        for (int i = 0; i < n; i++) Frame(DOWN);
        Frame(SELECT);
        Frame();
    }

    protected T Push<T>(T form) where T : FormBase
    {
        FormManager.GetInstance().Push(form);
        Frame();
        return form;
    }
}
