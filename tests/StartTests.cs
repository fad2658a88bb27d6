/*
 * Covers what Program.Start leaves on screen and the game's saved state. The save menu is drawn
 * over the map with 続きから, 最初から and 削除する as rows 0, 1 and 2. Saves are loaded and deleted in the
 * temporary folder that the harness sets as GAME_SAVE_DIR. The lists and word helpers of
 * MyFormBase and GameForm are checked too. Tests that shrink shared tables restore them in finally
 * blocks.
 */
using System.IO;
using System.Linq;
using form;
using main;
using Xunit;

/// <summary>The start, the save menu, the save file and the game's state and words.</summary>
public class StartTests : GameTest
{
    [Fact]
    public void StartShowsTheSaveMenuOverTheMap()
    {
        Frame();
        Assert.Equal(SubForm.TYPE_SAVE_MENU, TopSub.type_);
        Assert.True(Last.Shows("続きから") && Last.Shows("最初から") && Last.Shows("削除する"));
        Assert.Equal(0x00f06214, Bitmap.GetPixel(120, 160).ToArgb() & 0xFFFFFF); // 校門 under the pointer
        Frame(DOWN);
        Assert.Equal(1, MyFormBase.StatusY);
    }

    [Fact]
    public void ContinueWithoutASaveSaysSoAndTheMenuStays()
    {
        // With no save file, row 0, 続きから, opens a plain dialog, and SELECT returns to the save
        // menu.
        Frame();
        Frame(SELECT);
        Frame();
        Assert.Equal(SubForm.TYPE_DIALOG, TopSub.type_);
        Assert.True(Last.Shows("ロードできるデータ") && Last.Shows("がありません"));
        Frame(SELECT);
        Assert.Equal(SubForm.TYPE_SAVE_MENU, TopSub.type_);
    }

    [Fact]
    public void ASavedGameLoadsBackAndADeletedOneDoesNot()
    {
        // The values are saved and then cleared, so equal values after 続きから can only come from
        // loading both save_ and sysSave_.
        App.save_.ints[5] = 7;
        App.sysSave_.ints[6] = 8;
        App.SaveGame(false);
        App.save_.ints[5] = 0;
        App.sysSave_.ints[6] = 0;
        Frame();
        Frame(SELECT);
        Assert.Same(App.frmGame_, Top);
        Assert.Equal(7, App.save_.ints[5]);
        Assert.Equal(8, App.sysSave_.ints[6]);

        // Starting again shows the save menu. Two DOWNs reach 削除する, which removes the file, so
        // LoadGame then returns false.
        Program.Start();
        Frame();
        Frame(DOWN);
        Frame(DOWN);
        Frame(SELECT);
        Assert.False(File.Exists(SaveFile));
        Assert.False(App.LoadGame());
    }

    [Fact]
    public void NewGameClosesTheMenuWithFreshSaveValues()
    {
        App.save_.ints[1] = 1;
        NewGame();
        Assert.Equal(0, App.save_.ints[1]);
    }

    [Fact]
    public void SchoolInfoShowsTheNewSchool()
    {
        OpenMenuItem(3);
        // SELECT on 一覧 opens school info, the first of its three pages.
        Frame(SELECT);
        Frame();
        Assert.True(Last.Shows("さくら学園") && Last.Shows("新設学校") && Last.Shows("1,000円"));
        Assert.True(Last.Shows("学校情報 1/3"));
    }

    [Fact]
    public void BuildListShowsTheFacilitiesOfEachTabWithTheirCosts()
    {
        OpenMenuItem(0);
        string[][] tabs = {
            new[] { "通路", "森林", "池" },
            new[] { "1年教室", "2年教室", "3年教室", "職員室" },
            new[] { "校門" } };
        for (int tab = 0; tab < 3; tab++)
        {
            if (tab > 0) Frame(RIGHT);
            Frame();
            // ListMax counts the facilities of the tab, and List maps each position to an index
            // into KentikuName and KentikuHiyou.
            Assert.Equal(tabs[tab].Length, MyFormBase.ListMax);
            for (int i = 0; i < MyFormBase.ListMax; i++)
                Assert.Equal(tabs[tab][i], MyFormBase.KentikuName[MyFormBase.List[i]]);
            Assert.True(Last.Shows(tabs[tab][0]));
            Assert.True(Last.Shows(MyFormBase.YEN(MyFormBase.KentikuHiyou[MyFormBase.List[0]])));
        }
    }

    [Fact]
    public void ABuildingIsListedOnlyWhileItsClassIsNotFull()
    {
        // With the first class limit at 1, 1年教室 leaves tab 1, and the remaining rooms move up one
        // place. The finally block restores the limit to 2.
        MyFormBase.SchoolClassMax[0] = 1;
        try
        {
            OpenMenuItem(0);
            Frame(RIGHT);
            Frame();
            Assert.Equal(new[] { "2年教室", "3年教室", "職員室" },
                new[] { 0, 1, 2 }.Select(i => MyFormBase.KentikuName[MyFormBase.List[i]]));
        }
        finally
        {
            MyFormBase.SchoolClassMax[0] = 2;
        }
    }

    [Fact]
    public void NumbersAndClassesReadAsWords()
    {
        // JComma(12345, 3) gives 123.45. JClass(23) is 3年3組, and with a second argument 1 it is
        // 3年生. LT puts the tab-separated values into <0> and <1> in turn.
        Assert.Equal("123.45", App.frmGame_.JComma(12345, 3));
        Assert.Equal("無所属", GameForm.JClass(0));
        Assert.Equal("3年3組", GameForm.JClass(23));
        Assert.Equal("3年生", GameForm.JClass(23, 1));
        Assert.Equal("a 1 b x", MyFormBase.LT("a <0> b <1>", "1\tx"));
    }
}
