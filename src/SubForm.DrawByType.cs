/*
 * Draws one frame of the sub form and registers its touch areas with GameView, choosing the layout
 * from type_: message dialogs with choice buttons, main, system and save menus, two test lists,
 * manual pages, and the default in-game overlay. The default overlay reads and updates static
 * GameForm state (mode fields, cursor and page fields, MenuTime open-animation counters, List and
 * ListMax) to draw the side menu, the building grid, the system submenu and the help pages. It
 * then finishes with the further _draw passes. Touch values carry list rows, grid slots or button
 * indices in their low bits. Several branches also rebuild select_ and scrollValue_ from
 * GameForm's cursor fields, so the touch values and the highlighted row refer to the same entry.
 */
using System;
using java.lang;
using bririlin.common.cfg;
using bririlin.unity.form;
using bririlin.unity.surface;
using bririlin.unity.ui;
using bririlin.unity.util;
using surface;

namespace form
{
    public partial class SubForm : MyFormBase, JRunnable
    {
        /// <summary>
        /// Returns early when the form is hidden or another form blocks it; otherwise exactly one
        /// type_ branch draws, and only TYPE_DEFAULT goes on to the extra passes at its end.
        /// </summary>
        private void _draw(Graphics g)
        {
            // While untilActiveHide_ is set or wait_ is positive, neither pixels nor touch areas
            // are produced for this frame, so the form cannot be tapped either.
            if (untilActiveHide_ || wait_ > 0)
            {
                return;
            }
            // A non-menu form that is not on top still draws when the top form reports id 4 and,
            // read as a SubForm, is a menu or has the same type_. Any other top form keeps this
            // one hidden.
            if (!IsMenu() && !apdat_.IsTopForm(this))
            {
                FormBase f = formMan_.GetTopForm();
                if (f.GetId() != 4)
                {
                    return; // 下層が自分以外のシステムフォームを含んでいたら動かさない
                }
                // The cast depends on every form that reports id 4 being a SubForm; any other
                // class with that id would throw InvalidCastException here.
                SubForm s = (SubForm)f;
                if (!s.IsMenu() && s.type_ != type_)
                {
                    return;
                }
            }

            // The default font is fetched once so that dialog captions and the price digits in the
            // building grid are measured with the same font.
            Font defaultFont = g.GetFont(null);
            // Dialog, save and no-menu types share one layout: a window, a box, centred message
            // text and a row of choice buttons.
            if (type_ == TYPE_DIALOG || type_ == TYPE_SAVE || type_ == TYPE_NO_MYMENU)
            {
                GameForm.DrawWindow(g, 200, 110, 0, LT("メッセージ"));
                GameForm.DrawBox(g, 26, 90, 213, 148);
                TextLayout lay = new TextLayout(true, true);
                lay.SetSize(150, 50);
                lay.SetText(text_);
                lay.Flush();
                lay.SetTextCheckSize(-1);
                // The text is centred on (119, 119) by subtracting half its measured size. For
                // example, a layout 100 wide and 30 high is drawn at (69, 104).
                lay.Draw(g, (int)(119 - lay.GetTextWidth() / 2), (int)(119 - lay.GetHeight() / 2));
                // Buttons are drawn for every type in this group, except a save dialog whose
                // saveState_ is not 2. In that state only the message shows and no button touches
                // are registered.
                if (type_ != TYPE_SAVE || saveState_ == 2)
                {
                    float maxStrWidth = 0;
                    for (int i = 0; i < selectButtons_.Length; i++)
                    {
                        float w = defaultFont.StringWidthF(selectButtons_[i]);
                        if (maxStrWidth < w)
                        {
                            maxStrWidth = w;
                        }
                    }
                    // The widest caption plus 2 px sets one common width for every highlight and
                    // touch box, so buttons of unequal text still line up.
                    maxStrWidth += 2;
                    for (int i = 0; i < selectButtons_.Length; i++)
                    {
                        // Buttons are spaced 65 px apart and centred on x 120. With 2 buttons,
                        // (2-1)*65/2 is 32 by integer division, giving cx 88 and 153; with 3
                        // buttons the centres are 55, 120 and 185.
                        int cx = 120 - (selectButtons_.Length - 1) * 65 / 2 + i * 65;
                        if (i == select_)
                        {
                            g.SetColor(Graphics.GetColorOfRGB(0xFE, 0xFF, 0x47));
                            // The highlight starts 9 px left of the caption's half-width and is
                            // maxStrWidth+18 wide, so it extends 9 px past each side of the text.
                            // A 40 px width gives x = cx-29, width 58.
                            g.FillRect(cx - maxStrWidth / 2 - 9, 153, maxStrWidth + 10 + 8, 16);
                        }
                        g.SetColor(Graphics.GetColorOfRGB(7, 7, 7));
                        // The caption is drawn at cx with anchor 2, the same cx that serves as the
                        // highlight's centre.
                        g.DrawString(selectButtons_[i], cx, 155, 2);
                        // A lone button registers only AddTouch(2) with no rectangle. With several
                        // buttons, each one gets its own box so a tap can pick among them.
                        if (selectButtons_.Length == 1)
                        {
                            GameView.AddTouch(2);
                        }
                        else
                        {
                            // Each box is maxStrWidth+10 wide, centred on cx, and its value ORs
                            // the button index i into 0x00020000, which lets input handling tell
                            // which choice was tapped.
                            GameView.AddTouch(g, 2, (int)(cx - maxStrWidth / 2 - 5), 154, (int)(maxStrWidth + 10),
                                14, 0x00020000 | i);
                        }
                    }
                }
            }
            else if (type_ == TYPE_MAIN_MENU)
            {
                DrawMenu(g, 0);
            }
            else if (type_ == TYPE_SYSTEM_MENU)
            {
                DrawMenu(g, 1);
            }
            else if (type_ == TYPE_SAVE_MENU)
            {
                // A 2000x2000 touch with value 22, reaching 1000 px past the origin in every
                // direction, is registered before the three menu items are drawn.
                GameView.AddTouch(g, 4, -1000, -1000, 2000, 2000, 22);
                string[] items = new string[] { LT("続きから"), LT("最初から"), LT("削除する") };
                // The three entries are laid out from (150, 160), and GameForm.StatusY picks the
                // highlighted entry.
                DrawMenu(g, items, 150, 160, GameForm.StatusY);
            }
            else if (type_ == TYPE_TALK || type_ == TYPE_CONFIG)
            {
                // Talk and config forms draw nothing in this method; returning here also leaves
                // the rest of the chain unrun.
                return;
            }
            else if (type_ == TYPE_TEST)
            {
                // 再生ボタンのリスト
                GameForm.KeyAnimeT++;
                // The shared KeyAnimeT counter has just been advanced for this frame. The title
                // shows FormX plus one, so tab 0 reads as 1.
                GameForm.DrawWindow(g, 220, 170, 11, LT("ダイアログ <0>", GameForm.FormX + 1L));
                if (Active())
                {
                    // frame_ % 20 / 5 steps through 0 to 3, changing every 5 frames. The left
                    // arrow moves left and the right one moves right by that amount, and both are
                    // registered only while the form is active.
                    GameView.AddTouch(g, 1, 196 - frame_ % 20 / 5 - 162, 54, apdat_.resCom_.seb[0],
                        3,
                        16);
                    GameView.AddTouch(g, 1, 203 + frame_ % 20 / 5, 54, apdat_.resCom_.seb[0],
                        1, 18);
                }
                GameForm.DrawBox(g, 17, 85, 219, 195);

                g.SetColor(159, 189, 255);
                // The cursor bar is 16 px per row. With StatusY = 2 its top is 106+32-13 = 125,
                // which lines up with the text of visible row 2.
                g.FillRect(24, 106 + 16 * GameForm.StatusY - 13, 189, 14);
                // select_ and scrollValue_ are rebuilt from GameForm whenever they disagree with
                // its cursor. For example, FormY 3 and StatusY 2 give scrollValue_ 3 and select_
                // 5, so later touch values use the absolute index.
                if (GameForm.StatusY != select_ - scrollValue_ || GameForm.FormY != scrollValue_)
                { // カーソルとリストの番号がずれてたら
                    scrollValue_ = GameForm.FormY;
                    select_ = GameForm.StatusY + scrollValue_;
                }

                g.SetColor(30, 30, 30);
                // At most six rows show, starting at list entry FormY. Rows past ListMax are
                // skipped, so a short list draws and registers fewer rows.
                for (int i = 0; i < 6; i++)
                {
                    if (GameForm.FormY + i < GameForm.ListMax)
                    {
                        g.DrawString(LT("リスト <0>", GameForm.List[GameForm.FormY + i]), 28, 106 + 16 * i - 12);
                        // Each row's touch value carries the absolute list index scrollValue_+i
                        // rather than the visible row. The box starts 2 px above the cursor bar
                        // and is 16 high, with 20 px margins on the first two sides.
                        GameView.AddTouch(g, 11, 24, 106 + 16 * i - 13 - 2, 189, 16,
                            0x00020000 | (scrollValue_ + i),
                            TouchOption.Create(16).Margin(20, 20, 0, 0));
                    }
                }

                // This is the 3 px wide scrollbar strip at the box's right edge. Its option array
                // passes ListMax and the six visible rows, along with the same 0x00020000 base the
                // row touches use.
                GameView.AddTouch(
                    g, 12,
                    219, 86, 3, 107, 0x00040000,
                    TouchOption.Create(new int[] { GameForm.ListMax, 6, 0x00020000 }));
            }
            else if (type_ == TYPE_TEST2)
            {
                GameForm.KeyAnimeT++;
                GameForm.DrawWindow(g, 220, 170, 11, LT("ダイアログ弐 <0>", GameForm.FormX + 1L));
                if (Active())
                {
                    GameView.AddTouch(g, 1, 196 - frame_ % 20 / 5 - 162, 54, apdat_.resCom_.seb[0],
                        3,
                        16);
                    GameView.AddTouch(g, 1, 203 + frame_ % 20 / 5, 54, apdat_.resCom_.seb[0],
                        1, 18);
                }

                // The cursor indices are synced before any drawing here, so both pages below see
                // the current select_ and scrollValue_.
                if (GameForm.StatusY != select_ - scrollValue_ || GameForm.FormY != scrollValue_)
                { // カーソルとリストの番号がずれてたら
                    scrollValue_ = GameForm.FormY;
                    select_ = GameForm.StatusY + scrollValue_;
                }
                GameForm.DrawBox(g, 17, 85, 219, 195);

                // FormY chooses between two fixed pages: FormY 0 shows a title line and two
                // adjustable rows, and any other value shows four selectable lines.
                if (GameForm.FormY == 0)
                {
                    g.SetColor(159, 189, 255);
                    // The highlight follows StatusY in 16 px steps from y 119 and is centred under
                    // the text drawn at x 150.
                    g.FillRect(80, 120 + 16 * GameForm.StatusY - 1, 130, 14);
                    if (GameForm.StatusY != select_ - scrollValue_ || GameForm.FormY != scrollValue_)
                    { // カーソルとリストの番号がずれてたら
                        scrollValue_ = GameForm.FormY;
                        select_ = GameForm.StatusY + scrollValue_;
                    }
                    g.SetColor(30, 30, 30);
                    g.DrawString(LT("最初の行"), 150, 120, 2);
                    // SetSeifukuIndex entries 0 and 1 are displayed one-based on rows 1 and 2.
                    g.DrawString(LT("その <0>", GameForm.SetSeifukuIndex[0] + 1L), 150, 136,
                        2);
                    g.DrawString(LT("その <0>", GameForm.SetSeifukuIndex[1] + 1L), 150, 152,
                        2);
                    g.SetColor(255, 128, 128);
                    g.FillRect(100, 123, 20, 20);
                    /* ←→ボタンとタッチ領域 */
                    GameView.AddTouch(g, 28, 100 - GameForm.KeyAnimeT / 4 % 3, 123, 20,
                        20, 0x00020001, TouchOption.Create(4).ExtendValues(0x00010010));
                    // Rows 1 and 2 each carry a pair of touches with ids 28 and 27 that share the
                    // row value 0x00020001 or 0x00020002 and differ only in ExtendValues.
                    // KeyAnimeT / 4 % 3 pushes them outward by 0 to 2 px.
                    GameView.AddTouch(g, 27, 180 + GameForm.KeyAnimeT / 4 % 3, 123, 60,
                        36, 0x00020001, TouchOption.Create(4).ExtendValues(0x00010012).Margin(10, 50, 0, 0));
                    GameView.AddTouch(g, 28, 100 - GameForm.KeyAnimeT / 4 % 3, 139, 60,
                        36, 0x00020002, TouchOption.Create(4).ExtendValues(0x00010010).Margin(50, -10, 0, 0));
                    GameView.AddTouch(g, 27, 180 + GameForm.KeyAnimeT / 4 % 3, 139, 60,
                        36, 0x00020002, TouchOption.Create(4).ExtendValues(0x00010012).Margin(10, 50, 0, 0));
                }
                else
                {
                    g.SetColor(159, 189, 255);
                    if (GameForm.StatusY <= 1)
                    {
                        g.FillRect(70, 90 + 16 * GameForm.StatusY - 1, 100, 14);
                    }
                    else
                    {
                        g.FillRect(70, 110 + 16 * GameForm.StatusY - 1, 100, 14);
                    }
                    g.SetColor(30, 30, 30);
                    g.DrawString(LT("二ページ 1"), 120, 90, 2);
                    g.DrawString(LT("二ページ 2"), 120, 106, 2);
                    g.DrawString(LT("二ページ 3"), 120, 142, 2);
                    g.DrawString(LT("二ページ 4"), 120, 158, 2);

                    // The four touches carry scrollValue_ to scrollValue_+3. Their boxes start 2
                    // px above each line, and the first three extend sideways by 20 px margins.
                    GameView.AddTouch(g, 11, 24, 88, 189, 16, 0x00020000 | scrollValue_,
                        TouchOption.Create(16).Margin(20, 20, 0, 0));
                    GameView.AddTouch(g, 2, 24, 104, 189, 16, 0x00020000 | (scrollValue_ + 1),
                        TouchOption.Create(16).Margin(20, 20, 0, 0));
                    GameView.AddTouch(g, 3, 24, 140, 189, 16, 0x00020000 | (scrollValue_ + 2),
                        TouchOption.Create(16).Margin(20, 20, 0, 0));
                    GameView.AddTouch(g, 3, 24, 156, 189, 16, 0x00020000 | (scrollValue_ + 3),
                        TouchOption.Create(16));
                }

                // The scrollbar's option array here is fixed at two pages with one visible,
                // matching the two FormY pages above.
                GameView.AddTouch(
                    g, 12,
                    219, 86, 3, 107, 0x00040000,
                    TouchOption.Create(new int[] { 2, 1, 0x00020000 }));
            }
            else if (type_ == TYPE_MANUAL)
            {
                // The title shows page_ one-based over the number of manualTexts_ entries, so the
                // last page reads as for example 5/5.
                apdat_.DrawWindow(g, 180, 180, 0, LT("遊び方") + (page_ + 1) + "/" + apdat_.manualTexts_.Length);
                // Frames 3 and 1 of seb[0] are the page arrows. They bob outward by 0 to 3 px on
                // the same 20-frame cycle as the list arrows.
                apdat_.resCom_.seb[0].DrawFrame(g, 64 - frame_ % 20 / 5, 37, apdat_.resCom_.img, 3, -1);
                apdat_.resCom_.seb[0].DrawFrame(g, 173 + frame_ % 20 / 5, 37, apdat_.resCom_.img, 1, -1);
                apdat_.DrawBox(g, 37, 55, 203, 202);
                // The last page shows fixed centred lines instead of manual text; every other page
                // draws textLay_ at (48, 70).
                if (page_ == apdat_.manualTexts_.Length - 1)
                {
                    g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                    g.DrawString(LT("このゲームについて"), 120, 70, 2);
                    g.DrawString(LT("THE サンプル"), 120, 162, 2);
                    g.DrawString(LT("for カイロパーク"), 120, 178, 2);
                }
                else
                {
                    textLay_.Draw(g, 48, 70);
                }
            }
            else if (type_ == TYPE_DEFAULT)
            {
                // These defaults hold unless a status panel below moves them.
                int posNowX = 6;
                int posNowY = 24;
                // The caller's origin is saved so that the side menu and icons can be drawn in
                // screen coordinates. It is put back after that section, before the grid, submenu
                // and help modes draw.
                int now_x = g.GetOriginX();
                int now_y = g.GetOriginY();
                g.SetOrigin(0, 0);


                // The submenu anchor is cleared every frame and set again only when the side menu
                // is open. Without the side menu, a system submenu is placed from (0, 0), subject
                // only to its height clamp.
                TSubMenuX = 0;
                TSubMenuY = 0;
                if (GameForm.ModeMenu == 1)
                {
                    // Linear filtering is turned off while the scaled menu art is drawn, so it
                    // stays sharp. It is turned back on below only when save setting ints[3] is 1.
                    canvas_.SetLinearFilterEnable(false);
                    string[] strMenu = new string[]
                    {
                        LT("建築"),
                        LT("運営"),
                        LT("校内"),
                        LT("一覧"),
                        LT("ﾏｯﾌﾟ"),
                        LT("ｼｽﾃﾑ")
                    };
                    // MenuTime[0] counts 1, 2, 3 over successive frames and then stays at 3. Sizes
                    // below are multiplied by MenuTime[0]/3, so the menu grows to full size over
                    // three frames.
                    GameForm.MenuTime[0]++;
                    if (GameForm.MenuTime[0] > 3)
                    {
                        GameForm.MenuTime[0] = 3;
                    }
                    int px = 4;
                    int py = 27;
                    int ZZZ = 130;
                    g.SetColor(83, 54, 13);
                    // ZZZ 130 scales the art by 1.3. The outer frame is 62*130/100 = 80 wide and
                    // 158 high when open; on the first frame, 80*1/3 gives 26.
                    g.DrawRect(px, py - 1, 62 * ZZZ / 100 * GameForm.MenuTime[0] / 3, 122 * ZZZ / 100 * GameForm.MenuTime[0] / 3);
                    g.SetColor(157, 101, 24);
                    g.DrawRect(px + 1, py, (61 * ZZZ / 100 - 1) * GameForm.MenuTime[0] / 3, (119 * ZZZ / 100 + 2) * GameForm.MenuTime[0] / 3);
                    // A touch with value 22 covering the whole area is registered before the item
                    // touches.
                    GameView.AddTouch(4, 22, TouchOption.Create(2));
                    for (int i = 0; i < strMenu.Length; i++)
                    {
                        // ZZZ/100 is 1 here, so items are offset by 1 px and step 26 px apart
                        // (20*130/100). Each item's art is the 56 px body from source x 0 plus a 6
                        // px end cap from source x 67, both scaled.
                        g.DrawScaledImage(GameForm.imgMain, px + ZZZ / 100, py + 20 * ZZZ / 100 * i, 56 * ZZZ / 100 * GameForm.MenuTime[0] / 3, 20 * ZZZ / 100 * GameForm.MenuTime[0] / 3, 0, 10, 56 * GameForm.MenuTime[0] / 3, 20 * GameForm.MenuTime[0] / 3);
                        g.DrawScaledImage(GameForm.imgMain, px + 56 * ZZZ / 100, py + 20 * ZZZ / 100 * i, 6 * ZZZ / 100 * GameForm.MenuTime[0] / 3, 20 * ZZZ / 100 * GameForm.MenuTime[0] / 3, 67, 10, 6 * GameForm.MenuTime[0] / 3, 20 * GameForm.MenuTime[0] / 3);
                        // Item touches always use the full, unscaled open size and carry the item
                        // index i in the low bits of 0x000C0000.
                        GameView.AddTouch(g, 8, px + ZZZ / 100, py + 20 * ZZZ / 100 * i, 56 * ZZZ / 100, 20 * ZZZ / 100, 0x000C0000 | i);
                    }
                    // The submenu is anchored just right of the menu at x 4+78+2 = 84 and level
                    // with the selected item. For MenuSubY 5, y is 27+26*5 = 157.
                    TSubMenuX = px + 60 * ZZZ / 100 + 2;
                    TSubMenuY = py + 20 * ZZZ / 100 * GameForm.MenuSubY;

                    g.SetColor(159, 189, 255);
                    // The selected item is redrawn from source row 30 instead of 10 to highlight
                    // it.
                    g.DrawScaledImage(GameForm.imgMain, px + ZZZ / 100, py + 20 * ZZZ / 100 * GameForm.MenuSubY, 55 * ZZZ / 100, 20 * ZZZ / 100, 0, 30, 55, 20);
                    g.DrawScaledImage(GameForm.imgMain, px + 56 * ZZZ / 100, py + 20 * ZZZ / 100 * GameForm.MenuSubY, 5 * ZZZ / 100, 20 * ZZZ / 100, 67, 30, 5, 20);

                    for (int i = 0; i < strMenu.Length; i++)
                    {
                        // Item icons come from a strip at source y 68, with one 19 px column per
                        // menu index.
                        g.DrawScaledImage(GameForm.imgMain, px + 4, py + 3 + 20 * ZZZ / 100 * i, 19 * ZZZ / 100, 16 * ZZZ / 100, 19 * i, 68, 19, 16);
                        if (GameForm.MenuSubY == i)
                        {
                            g.SetColor(242, 241, 239);
                        }
                        else
                        {
                            g.SetColor(60, 40, 10);
                        }
                        // The offsets reduce to x = px+41 = 45 and y = py+8+26i. With
                        // LF("11,+12,,2"), the label sits right of the icon; the selected item
                        // uses the light text colour.
                        g.DrawString(LF("11,+12,,2"), strMenu[i], px + 4 + 23 + -18 + 6 + 13 + 13, py - 25 + 42 + 20 * ZZZ / 100 * i - 12 + 3);
                        // A MenuNew flag equal to 1 adds a small marker image beside that item's
                        // icon.
                        if (GameForm.MenuNew[i] == 1)
                        {
                            g.DrawImage(GameForm.imgMain, px + 23 - 18 - 3 + 4, py - 25 + 42 + 20 * ZZZ / 100 * i - 11 + 7,
                                73, 157, 19, 10);
                        }
                    }

                    canvas_.SetLinearFilterEnable(apdat_.save_.ints[3] == 1);


                    // The cursor pointer and status panels appear only when ModeForm is 0. The
                    // pointer shifts by 1 px every 12 KeyAnimeT steps.
                    if (GameForm.ModeForm == 0)
                    {
                        g.DrawImage(GameForm.imgMain, px + 40 * ZZZ / 100 + GameForm.KeyAnimeT / 12 % 2 + 17, py + 8 + 20 * ZZZ / 100 * GameForm.MenuSubY, 66, 0, 16,
                            10);
                        // A non-negative ZyugyoZikkoIndex shows an event panel 50 px above the
                        // bottom edge, together with the person from ZyugyoZikkoHuman.
                        if (GameForm.ZyugyoZikkoIndex >= 0)
                        {
                            posNowX = 6;
                            posNowY = view_.GetGameHeight() - 50;
                            // On game heights of 240 or less, the panel moves to x 76, clear of
                            // the side menu's column.
                            if (view_.GetGameHeight() <= 240)
                            {
                                posNowX = 76;
                            }
                            // Each fill is one pixel smaller than the last, and the stacked
                            // colours form a beveled frame around a white 68x16 area.
                            g.SetColor(83, 54, 13);
                            g.FillRect(posNowX, posNowY, 75, 23);
                            g.SetColor(224, 222, 178);
                            g.FillRect(posNowX, posNowY, 74, 22);
                            g.SetColor(157, 101, 24);
                            g.FillRect(posNowX + 1, posNowY + 1, 73, 21);
                            g.SetColor(254, 252, 208);
                            g.FillRect(posNowX + 1, posNowY + 1, 72, 20);
                            g.SetColor(210, 136, 32);
                            g.FillRect(posNowX + 2, posNowY + 2, 70, 18);
                            g.SetColor(255, 255, 255);
                            g.FillRect(posNowX + 2 + 1, posNowY + 2 + 1, 68, 16);
                            g.DrawImage(GameForm.imgMain, posNowX + 3 + 1, posNowY + 3 + 1, 0, 52, 66, 15);

                            g.SetColor(51, 26, 89);
                            g.DrawString(LF("11,,+1"), LT("行事準備中"), posNowX + 8, posNowY + 5);
                            GameForm.DrawHuman(g, posNowX + 5, posNowY - 27, (int)GameForm.HumanFace[GameForm.ZyugyoZikkoHuman],
                                GameForm.HumanBody(GameForm.ZyugyoZikkoHuman), 3);
                        }
                        // poffY starts at 0 and is raised by 26 after the research panel is drawn.
                        int poffY = 0;
                        if (GameForm.KenkyuNow > 0)
                        {
                            // The research panel is right-aligned: its left edge is the game width
                            // minus 156 minus the side soft-key width, and it sits 52 px above the
                            // bottom.
                            posNowX = view_.GetGameWidth() - 156 - view_.GetSideSoftWidth();
                            posNowY = view_.GetGameHeight() - 52 - poffY;
                            g.SetColor(83, 54, 13);
                            g.FillRect(posNowX, posNowY, 151, 23);
                            g.SetColor(224, 222, 178);
                            g.FillRect(posNowX, posNowY, 150, 22);
                            g.SetColor(157, 101, 24);
                            g.FillRect(posNowX + 1, posNowY + 1, 149, 21);
                            g.SetColor(254, 252, 208);
                            g.FillRect(posNowX + 1, posNowY + 1, 148, 20);
                            g.SetColor(210, 136, 32);
                            g.FillRect(posNowX + 2, posNowY + 2, 146, 18);
                            g.SetColor(255, 255, 255);
                            g.FillRect(posNowX + 2 + 1, posNowY + 2 + 1, 144, 16);
                            g.DrawImage(GameForm.imgMain, posNowX + 3 + 1, posNowY + 3 + 1, 0, 52, 71, 15);
                            g.DrawImage(GameForm.imgMain, posNowX + 3 + 71 + 1, posNowY + 3 + 1, 0, 52, 72, 15);

                            g.SetColor(51, 26, 89);
                            g.DrawString(LF("11,-2,+1"), LT("<0>の研究", GameForm.KentikuName[GameForm.KenkyuIndex]), posNowX + 10 + 1, posNowY + 5);
                            // Progress is an integer percentage drawn right-aligned at x+140. For
                            // example, KenkyuNow 37 of KenkyuMax 120 gives 3700/120 = 30%.
                            g.DrawString(LF("11,+2,+1"), GameForm.KenkyuNow * 100 / GameForm.KenkyuMax + "%", posNowX + 140, posNowY + 5, 4);
                            GameForm.DrawGariben(g, posNowX + 112, posNowY - 16, GameForm.FormTime / 2);
                            poffY += 26;
                        }
                    }

                    // Any exception from fetching or drawing the icon is logged only when
                    // Config.PRINT is set and is otherwise dropped, so the rest of the frame still
                    // draws.
                    try
                    {
                        Image info = apdat_.cmBanner_.GetImage();
                        info = apdat_.cmIcon_.GetImage();
                        if (info != null)
                        {
                            // The icon is placed from the bottom-right corner, 5 px left and 32 px
                            // up. It is raised 50 px more while the research panel is showing, and
                            // its touch box matches the image size.
                            int iconX = view_.GetGameWidth() - info.GetWidth();
                            int iconY = view_.GetGameHeight() - info.GetHeight();
                            if (GameForm.KenkyuNow > 0)
                            {
                                iconY = view_.GetGameHeight() - info.GetHeight() - 50;
                            }
                            g.DrawImage(info, iconX - 5, iconY - 32);
                            GameView.AddTouch(g, 4, iconX - 5, iconY - 32, info.GetWidth(), info.GetHeight(), 0x001A0001);
                        }
                    }
                    catch (System.Exception e)
                    {
                        if (Config.PRINT)
                        {
                            Log.Info(e);
                        }
                    }
                }
                // The caller's origin is restored here, so the building grid, submenu and help
                // pages below draw relative to it.
                g.SetOrigin(now_x, now_y);
                errorFunc_ = 10800;

                if (GameForm.ModeForm == 1)
                {
                    // The grid cells are 64x48 of content and are laid out in 2 columns and 3
                    // rows, 69 px apart horizontally and 52 px apart vertically.
                    int px = 50;
                    int py = 27;
                    int ZZZ = 64;
                    int HZZZ = 48;

                    // MenuTime[1] runs the grid's own three-frame open animation, separate from
                    // the side menu's MenuTime[0].
                    GameForm.MenuTime[1]++;
                    if (GameForm.MenuTime[1] > 3)
                    {
                        GameForm.MenuTime[1] = 3;
                    }

                    // For each of the three class points 70 to 72, the entry found through
                    // KentikuPointIndex has its KentikuBillMax overwritten with SchoolClassMax[i].
                    // This happens every frame, before the grid reads those values.
                    for (int i = 0; i < 3; i++)
                    {
                        GameForm.KentikuBillMax[GameForm.KentikuPointIndex[70 + i]] = GameForm.SchoolClassMax[i];
                    }

                    // List is rebuilt from scratch every frame. An entry is kept when
                    // KentikuEnabled is at least 3 and its tab KentikuFormX equals FormX.
                    GameForm.ListMax = 0;
                    for (int i = 0; i < GameForm.KentikuMax; i++)
                    {
                        if (GameForm.KentikuEnabled[i] >= 3 && GameForm.KentikuFormX[i] == GameForm.FormX)
                        {
                            // Entries in mode 1 stay listed only while KaishaPListMax for their
                            // point is below SchoolClassMax[point - 70]. This requires such
                            // entries to have points from 70 upward within that array.
                            if (GameForm.KentikuMode[i] != 1 ||
                                (GameForm.KentikuMode[i] == 1 &&
                                 GameForm.KaishaPListMax[GameForm.KentikuPoint[i]] < GameForm.SchoolClassMax[GameForm.KentikuPoint[i] - 70]))
                            {
                                GameForm.List[GameForm.ListMax++] = i;
                            }
                        }
                    }
                    GameForm.FormPageMax = 0;
                    if (GameForm.ListMax > 6)
                    {
                        // Pages scroll by one grid row, which is two entries. ListMax 9 gives
                        // (9-6)/2 + 9%2 = 2, so FormPageNow 2 starts the view at entry 4. ListMax
                        // 8 gives 1, and six or fewer entries give 0.
                        GameForm.FormPageMax = (GameForm.ListMax - 6) / 2 + GameForm.ListMax % 2;
                    }

                    for (int i = 0; i < 6; i++)
                    {
                        // Render mode 1 with 190 and 65 draws the cell background blended; mode 0
                        // with 255 and 0 switches back before the borders.
                        int att = 190;
                        g.SetRenderMode(1, att, 255 - att);
                        g.SetColor(247, 247, 247);
                        // Cell i sits at column i%2 and row i/2. For i = 3 the top-left is x
                        // 50+3+69 = 122, y 27+23+52 = 102, and the size grows with MenuTime[1].
                        g.FillRect(px + 3 + (ZZZ + 5) * (i % 2), py - 24 + 46 + 1 + (HZZZ + 4) * (i / 2)
                                   , (ZZZ + 4) * GameForm.MenuTime[1] / 3, (HZZZ + 3) * GameForm.MenuTime[1] / 3);
                        g.SetRenderMode(0, 255, 0);
                        g.SetColor(185, 119, 28);
                        g.DrawRect(px + 2 + (ZZZ + 5) * (i % 2), py - 24 + 46 + (HZZZ + 4) * (i / 2)
                                   , (ZZZ + 5) * GameForm.MenuTime[1] / 3, (HZZZ + 5) * GameForm.MenuTime[1] / 3);
                        g.SetColor(210, 136, 32);
                        g.DrawRect(px + 3 + (ZZZ + 5) * (i % 2), py - 24 + 47 + (HZZZ + 4) * (i / 2)
                                   , (ZZZ + 3) * GameForm.MenuTime[1] / 3, (HZZZ + 3) * GameForm.MenuTime[1] / 3);
                        g.SetColor(160, 131, 90);
                        g.DrawRect(px + 4 + (ZZZ + 5) * (i % 2), py - 24 + 48 + (HZZZ + 4) * (i / 2)
                                   , (ZZZ + 1) * GameForm.MenuTime[1] / 3, (HZZZ + 1) * GameForm.MenuTime[1] / 3);
                        // The slot shows entry FormPageNow*2+i only if that index is below
                        // ListMax; otherwise only its touch box is registered.
                        if (GameForm.ListMax > GameForm.FormPageNow * 2 + i)
                        {
                            // The touch value is scrollValue_*2+i. scrollValue_ is brought in line
                            // with FormPageNow further down, so these values use the value it held
                            // on entry.
                            GameView.AddTouch(g, 11, px + 3 + (ZZZ + 5) * (i % 2), py - 24 + 46 + 1 + (HZZZ + 4) * (i / 2), ZZZ + 4,
                                HZZZ + 3, 0x00020000 | (scrollValue_ * 2 + i),
                                TouchOption.Create(16).Margin(0, 0, 0, 0));
                            // Clipping to the cell's inner area keeps large building art and
                            // overlays inside the cell; the clip is cleared after this slot.
                            g.SetClip(px + 5 + (ZZZ + 5) * (i % 2), py - 24 + 49 + (HZZZ + 4) * (i / 2), ZZZ * GameForm.MenuTime[1] / 3,
                                HZZZ * GameForm.MenuTime[1] / 3);
                            // For non-negative graph values, the building image is centred at 32
                            // px into the cell. Its bottom rests 42 px below the clip top,
                            // whatever its KentikuHY height is.
                            if (GameForm.KentikuGraph[GameForm.List[GameForm.FormPageNow * 2 + i]] >= 0)
                            {
                                g.DrawImage(GameForm.imgBill[GameForm.KentikuGraph[GameForm.List[GameForm.FormPageNow * 2 + i]]],
                                    px + 5 + (ZZZ + 5) * (i % 2) + 32 - GameForm.KentikuHX[GameForm.List[GameForm.FormPageNow * 2 + i]] / 2,
                                    py - 24 + 49 + (HZZZ + 4) * (i / 2) + 44 - 2 - GameForm.KentikuHY[GameForm.List[GameForm.FormPageNow * 2 + i]], 0, 0,
                                    GameForm.KentikuHX[GameForm.List[GameForm.FormPageNow * 2 + i]],
                                    GameForm.KentikuHY[GameForm.List[GameForm.FormPageNow * 2 + i]]);

                                // Every KenPlus entry whose point matches this building draws an
                                // extra piece from the same sheet. The piece's source rectangle is
                                // taken from KenPlusCX to KenPlusWY and it is offset by KenPlusX
                                // and KenPlusY.
                                for (int k = 0; k < GameForm.KenPlusMax; k++)
                                {
                                    if (GameForm.KenPlusPoint[k] == GameForm.KentikuPoint[GameForm.List[GameForm.FormPageNow * 2 + i]])
                                    {
                                        g.DrawImage(GameForm.imgBill[GameForm.KentikuGraph[GameForm.List[GameForm.FormPageNow * 2 + i]]],
                                            px + 5 + (ZZZ + 5) * (i % 2) + 32 - GameForm.KentikuHX[GameForm.List[GameForm.FormPageNow * 2 + i]] / 2 + GameForm.KenPlusX[k],
                                            py - 24 + 49 + (HZZZ + 4) * (i / 2) + 44 - 2 - GameForm.KentikuHY[GameForm.List[GameForm.FormPageNow * 2 + i]]
                                            + GameForm.KenPlusY[k], (int)GameForm.KenPlusCX[k], (int)GameForm.KenPlusCY[k], (int)GameForm.KenPlusWX[k], (int)GameForm.KenPlusWY[k]
                                        );
                                    }
                                }
                            }
                            else if (GameForm.KentikuGraph[GameForm.List[GameForm.FormPageNow * 2 + i]] == -1)
                            {
                                // Negative graph values pick fixed 60x29 tiles from road, grass or
                                // season sheets instead of building art. The tiles are drawn 16 px
                                // below the clip top and 2 px from its left.
                                g.DrawImage(GameForm.imgRoad[0], px + 7 + (ZZZ + 5) * (i % 2), py - 24 + 49 + (HZZZ + 4) * (i / 2) + 48 - 2 - 30
                                    , 0, 29, 60, 29);
                            }
                            else if (GameForm.KentikuGraph[GameForm.List[GameForm.FormPageNow * 2 + i]] == -2)
                            {
                                g.DrawImage(GameForm.imgRoad[0], px + 7 + (ZZZ + 5) * (i % 2), py - 24 + 49 + (HZZZ + 4) * (i / 2) + 48 - 2 - 30
                                    , 60, 116, 60, 29);
                            }
                            else if (GameForm.KentikuGraph[GameForm.List[GameForm.FormPageNow * 2 + i]] == -3)
                            {
                                g.DrawImage(GameForm.imgRoad[1], px + 7 + (ZZZ + 5) * (i % 2), py - 24 + 49 + (HZZZ + 4) * (i / 2) + 48 - 2 - 30
                                    , 60, 0, 60, 29);
                            }
                            else if (GameForm.KentikuGraph[GameForm.List[GameForm.FormPageNow * 2 + i]] == -5)
                            {
                                g.DrawImage(GameForm.imgRoad[0], px + 7 + (ZZZ + 5) * (i % 2), py - 24 + 49 + (HZZZ + 4) * (i / 2) + 48 - 2 - 30
                                    , 0, 116, 60, 29);
                            }
                            else if (GameForm.KentikuGraph[GameForm.List[GameForm.FormPageNow * 2 + i]] == -6)
                            {
                                g.DrawImage(GameForm.imgRoad[3], px + 7 + (ZZZ + 5) * (i % 2), py - 24 + 49 + (HZZZ + 4) * (i / 2) + 48 - 2 - 30
                                    , 0, 0, 60, 29);
                            }
                            else if (GameForm.KentikuGraph[GameForm.List[GameForm.FormPageNow * 2 + i]] == -7)
                            {
                                g.DrawImage(GameForm.imgRoad[4], px + 7 + (ZZZ + 5) * (i % 2), py - 24 + 49 + (HZZZ + 4) * (i / 2) + 48 - 2 - 30
                                    , 0, 0, 60, 29);
                            }
                            else if (GameForm.KentikuGraph[GameForm.List[GameForm.FormPageNow * 2 + i]] == -8)
                            {
                                g.DrawImage(GameForm.imgRoad[0], px + 7 + (ZZZ + 5) * (i % 2), py - 24 + 49 + (HZZZ + 4) * (i / 2) + 48 - 2 - 30
                                    , 0, 29, 60, 29);
                            }
                            else if (GameForm.KentikuGraph[GameForm.List[GameForm.FormPageNow * 2 + i]] == -15)
                            {
                                g.DrawImage(GameForm.imgRoad[0], px + 7 + (ZZZ + 5) * (i % 2), py - 24 + 49 + (HZZZ + 4) * (i / 2) + 48 - 2 - 30
                                    , 60, 29, 60, 29);
                            }
                            else if (GameForm.KentikuGraph[GameForm.List[GameForm.FormPageNow * 2 + i]] == -17)
                            {
                                g.DrawImage(GameForm.imgRoad[0], px + 7 + (ZZZ + 5) * (i % 2), py - 24 + 49 + (HZZZ + 4) * (i / 2) + 48 - 2 - 30
                                    , 60, 116, 60, 29);
                            }
                            else if (GameForm.KentikuGraph[GameForm.List[GameForm.FormPageNow * 2 + i]] == -9)
                            {
                                g.DrawImage(GameForm.imgGrass, px + 7 + (ZZZ + 5) * (i % 2), py - 24 + 49 + (HZZZ + 4) * (i / 2) + 48 - 2 - 30
                                    , 60, 0, 60, 29);
                            }
                            else if (GameForm.KentikuGraph[GameForm.List[GameForm.FormPageNow * 2 + i]] == -12)
                            {
                                // For -12 and -13, the source position comes from KentikuShort[0]
                                // and [1] and the size from KentikuHX and KentikuHY, with the
                                // bottom aligned like building art.
                                g.DrawImage(GameForm.imgSeason, px + 7 + (ZZZ + 5) * (i % 2), py - 24 + 49 + (HZZZ + 4) * (i / 2) + 48 - 2
                                    - GameForm.KentikuHY[GameForm.List[GameForm.FormPageNow * 2 + i]],
                                    (int)GameForm.KentikuShort[GameForm.List[GameForm.FormPageNow * 2 + i]][0],
                                    (int)GameForm.KentikuShort[GameForm.List[GameForm.FormPageNow * 2 + i]][1],
                                    GameForm.KentikuHX[GameForm.List[GameForm.FormPageNow * 2 + i]],
                                    GameForm.KentikuHY[GameForm.List[GameForm.FormPageNow * 2 + i]]);
                            }
                            else if (GameForm.KentikuGraph[GameForm.List[GameForm.FormPageNow * 2 + i]] == -13)
                            {
                                g.DrawImage(GameForm.imgBill[13], px + 7 + (ZZZ + 5) * (i % 2), py - 24 + 49 + (HZZZ + 4) * (i / 2) + 48 - 2
                                    - GameForm.KentikuHY[GameForm.List[GameForm.FormPageNow * 2 + i]],
                                    (int)GameForm.KentikuShort[GameForm.List[GameForm.FormPageNow * 2 + i]][0],
                                    (int)GameForm.KentikuShort[GameForm.List[GameForm.FormPageNow * 2 + i]][1],
                                    GameForm.KentikuHX[GameForm.List[GameForm.FormPageNow * 2 + i]],
                                    GameForm.KentikuHY[GameForm.List[GameForm.FormPageNow * 2 + i]]);
                            }
                            else
                            {
                                // Any graph value not handled above shows the entry's name as text
                                // instead of a picture.
                                g.SetColor(21, 26, 59);
                                g.DrawString(GameForm.KentikuName[GameForm.List[GameForm.FormPageNow * 2 + i]],
                                    px + 5 + 1 + (ZZZ + 5) * (i % 2) + 6, py - 24 + 49 - 1 + (HZZZ + 4) * (i / 2) + 30 - 12);
                            }

                            // Class points 70, 71 and 72 each get a 29x11 label from imgMain, on
                            // source rows 157, 168 and 179.
                            if (GameForm.KentikuPoint[GameForm.List[GameForm.FormPageNow * 2 + i]] == 70)
                            {
                                g.DrawImage(GameForm.imgMain, px + 5 + 2 + (ZZZ + 5) * (i % 2), py - 24 + 49 + (HZZZ + 4) * (i / 2) + 38 - 2, 43, 157,
                                    29, 11);
                            }
                            if (GameForm.KentikuPoint[GameForm.List[GameForm.FormPageNow * 2 + i]] == 71)
                            {
                                g.DrawImage(GameForm.imgMain, px + 5 + 2 + (ZZZ + 5) * (i % 2), py - 24 + 49 + (HZZZ + 4) * (i / 2) + 38 - 2, 43, 168,
                                    29, 11);
                            }
                            if (GameForm.KentikuPoint[GameForm.List[GameForm.FormPageNow * 2 + i]] == 72)
                            {
                                g.DrawImage(GameForm.imgMain, px + 5 + 2 + (ZZZ + 5) * (i % 2), py - 24 + 49 + (HZZZ + 4) * (i / 2) + 38 - 2, 43, 179,
                                    29, 11);
                            }
                            // A non-negative KentikuBillMax shows how many remain, w =
                            // KentikuBillMax minus KaishaPListMax for the building's point; for
                            // example, 8 and 5 show 3.
                            if (GameForm.KentikuBillMax[GameForm.List[GameForm.FormPageNow * 2 + i]] >= 0)
                            {
                                int w = GameForm.KentikuBillMax[GameForm.List[GameForm.FormPageNow * 2 + i]] - GameForm.KaishaPListMax[GameForm.KentikuPoint[GameForm.List[GameForm.FormPageNow * 2 + i]]];
                                // For every 6 px of w's width in the default font, the icon moves
                                // 10 px further left; integer division drops any remainder under
                                // 6.
                                g.DrawImage(GameForm.imgMain, px + 5 + 2 + (ZZZ + 5) * (i % 2) + 59 - 8 - defaultFont.StringWidth(w + "") / 6 * 10, py
                                            - 24 + 49 + (HZZZ + 4) * (i / 2) + 5 - 2, 231, 65, 9, 10);
                                GameForm.DrawYen(g, px + 5 + 2 + (ZZZ + 5) * (i % 2) + 59, py - 24 + 49 + (HZZZ + 4) * (i / 2) + 5 - 2, w, 0, 1);
                            }
                            // On tabs 1 and 2, a building whose point has KaishaPListMax 0 gets
                            // the same marker image used for new side-menu items.
                            if (GameForm.FormX >= 1 &&
                                GameForm.KaishaPListMax[GameForm.KentikuPoint[GameForm.List[GameForm.FormPageNow * 2 + i]]] == 0)
                            {
                                g.DrawImage(GameForm.imgMain, px + 5 + 1 + (ZZZ + 5) * (i % 2), py + (HZZZ + 4) * (i / 2) + 26, 73
                                    , 157, 19, 10);
                            }
                            // The clip has to be cleared here, because the next cell, the frame
                            // and the bottom bar draw outside this cell.
                            g.ClearClip();
                        }
                        else
                        {
                            // Empty slots still register a touch with the same value scheme, so
                            // tapping them still reaches input handling.
                            GameView.AddTouch(g, 11, px + 3 + (ZZZ + 5) * (i % 2), py - 24 + 46 + 1 + (HZZZ + 4) * (i / 2), ZZZ + 4,
                                HZZZ + 3, 0x00020000 | (scrollValue_ * 2 + i), TouchOption.Create().Margin(0, 0, 0, 0));
                        }
                    }

                    // The outer frame scales with MenuTime[0], while the cells and tabs scale with
                    // MenuTime[1].
                    g.SetColor(58, 37, 6);
                    g.DrawRect(px - 1, py, (ZZZ * 2 + 19 + 1) * GameForm.MenuTime[0] / 3, ((HZZZ + 4) * 3 + 24 + 1) * GameForm.MenuTime[0] / 3);
                    g.SetColor(157, 101, 24);
                    g.DrawRect(px, py + 1, (ZZZ * 2 + 18) * GameForm.MenuTime[0] / 3, ((HZZZ + 4) * 3 + 24) * GameForm.MenuTime[0] / 3 - 1);
                    g.SetColor(219, 148, 49);
                    g.FillRect(px, py + 1, 1, ((HZZZ + 4) * 3 + 24 + 1 - 2) * GameForm.MenuTime[0] / 3);
                    g.SetColor(185, 119, 28);
                    g.FillRect(px + 1, py + 1, 1, ((HZZZ + 4) * 3 + 24 + 1 - 2) * GameForm.MenuTime[0] / 3);
                    // Three tabs sit 48 px apart, each drawn from the 41 px body plus a 5 px cap.
                    // Their touches carry the tab index in 0x00050000, with a 30 px margin on the
                    // third side.
                    for (int i = 0; i < 3; i++)
                    {
                        g.DrawImage(GameForm.imgMain, px + 2 + 48 * i, py + 1, 0, 10, 41 * GameForm.MenuTime[1] / 3, 20 * GameForm.MenuTime[1] / 3);
                        g.DrawImage(GameForm.imgMain, px + 2 + 41 + 48 * i, py + 1, 68, 10, 5 * GameForm.MenuTime[1] / 3, 20 * GameForm.MenuTime[1] / 3);
                        GameView.AddTouch(g, 3, px + 2 + 48 * i, py + 1, 45, 20, 0x00050000 | i,
                            TouchOption.Create().Margin(2, 2, 30, 0));
                        g.SetColor(157, 101, 24);
                        g.FillRect(px + 2 + 48 * i + 46, py + 1, 1, 20);
                        g.SetColor(219, 148, 49);
                        g.FillRect(px + 3 + 48 * i + 46, py + 1, 1, 20);
                    }
                    // The tab at FormX is overdrawn with the highlighted art from source row 30.
                    g.DrawImage(GameForm.imgMain, px + 2 + 48 * GameForm.FormX, py + 1, 0, 30, 41, 20);
                    g.DrawImage(GameForm.imgMain, px + 2 + 41 + 48 * GameForm.FormX, py + 1, 68, 30, 5, 20);

                    g.SetColor(58, 37, 6);
                    g.FillRect(px - 1, py + 21, (ZZZ * 2 + 19 + 2) * GameForm.MenuTime[0] / 3, 2);

                    // Each tab label uses the light colour only when its index equals FormX. The
                    // colour is reset to dark before each test so only one label is light.
                    g.SetColor(61, 40, 10);
                    if (GameForm.FormX == 0)
                    {
                        g.SetColor(242, 241, 239);
                    }
                    g.DrawString(LT("環境"), px + 5 + 8, py - 24 + 41 - 12);
                    g.SetColor(61, 40, 10);
                    if (GameForm.FormX == 1)
                    {
                        g.SetColor(242, 241, 239);
                    }
                    // TextLayout.Draw receives g.GetColor(), so it takes whichever colour the
                    // FormX test just set.
                    TextLayout.Draw(g, LT("施設"), px + 5 + 8 + 48, py - 24 + 41 - 12, 26f, 13f, g.GetColor(), 0, 32);
                    g.SetColor(61, 40, 10);
                    if (GameForm.FormX == 2)
                    {
                        g.SetColor(242, 241, 239);
                    }
                    TextLayout.Draw(g, LT("特殊"), px + 5 + 8 + 96, py - 24 + 41 - 12, 26f, 13f, g.GetColor(), 0, 32);


                    // The tab arrows bob with loopCounter_ rather than frame_. Each has 20 px
                    // margins toward its outer side.
                    GameView.AddTouch(g, 18, px - loopCounter_ % 20 / 5, py + 10, apdat_.resCom_.seb[0],
                        3, 16,
                        TouchOption.Create().Margin(20, 5, 20, 5));
                    GameView.AddTouch(g, 18, px + 144 + loopCounter_ % 20 / 5, py + 10, apdat_.resCom_.seb[0],
                        1, 18,
                        TouchOption.Create().Margin(5, 20, 20, 5));

                    // The origin is zeroed so the bottom info bar is placed against the screen's
                    // bottom edge; the saved origin is restored right after.
                    int xx = g.GetOriginX();
                    int yy = g.GetOriginY();
                    g.SetOrigin(0, 0);
                    g.DrawImage(GameForm.imgInterface, 0, view_.GetGameHeight() - 21, 0, 23, 240, 21 * GameForm.MenuTime[1] / 3);
                    g.SetColor(51, 26, 89);
                    // The selected entry is FormPageNow*2 + StatusY*2 + StatusX. For page 1, row
                    // 2, column 1 this is 2+4+1 = 7, and its name and cost show only if entry 7
                    // exists.
                    if (GameForm.ListMax > GameForm.FormPageNow * 2 + GameForm.StatusY * 2 + GameForm.StatusX)
                    {
                        g.DrawString(GameForm.KentikuName[GameForm.List[GameForm.FormPageNow * 2 + GameForm.StatusY * 2 + GameForm.StatusX]], 8,
                            view_.GetGameHeight() - 17 + 13 - 12);
                        g.DrawString(MyFormBase.YEN(GameForm.KentikuHiyou[GameForm.List[GameForm.FormPageNow * 2 + GameForm.StatusY * 2 + GameForm.StatusX]]), 232, view_.GetGameHeight() - 17 + 13 - 12,
                            4);
                    }
                    g.SetOrigin(xx, yy);

                    // The scrollbar track is 155 px tall (48*3+11) and runs beside the grid's
                    // right column.
                    g.SetColor(185, 119, 28);
                    g.FillRect(px + (ZZZ * 2 + 13), py - 24 + 46 + 1, 5, HZZZ * 3 + 13);
                    g.SetColor(213, 162, 98);
                    g.FillRect(px + (ZZZ * 2 + 13), py - 24 + 46 + 1, 4, HZZZ * 3 + 13);
                    g.SetColor(117, 53, 28);
                    g.FillRect(px + (ZZZ * 2 + 13), py - 24 + 46 + 2, 3, 1);
                    g.FillRect(px + (ZZZ * 2 + 13) + 1, py - 24 + 46 + 2, 1, HZZZ * 3 + 11);
                    g.FillRect(px + (ZZZ * 2 + 13), py - 24 + 46 + 1 + (HZZZ * 3 + 11), 3, 1);
                    g.SetColor(47, 35, 7);
                    // The thumb is 155/(FormPageMax+1) tall and moves down by FormPageNow times
                    // that fraction. With FormPageMax 2 it is 51 px, and page 1 starts 51 px down.
                    g.FillRect(px + (ZZZ * 2 + 13), py - 24 + 46 + 2 + GameForm.FormPageNow * (HZZZ * 3 + 11) / (GameForm.FormPageMax + 1), 3, (HZZZ * 3 + 11) / (GameForm.FormPageMax + 1));
                    g.SetColor(255, 227, 165);
                    g.FillRect(px + (ZZZ * 2 + 13) + 1, py - 24 + 46 + 2 + GameForm.FormPageNow * (HZZZ * 3 + 11) / (GameForm.FormPageMax + 1) + 1, 1, (HZZZ * 3 + 11) / (GameForm.FormPageMax + 1) - 2);

                    // The test compares the row and the page only. When either differs,
                    // scrollValue_ takes the page, and select_ becomes the absolute slot including
                    // StatusX, for example 1*2+1*2+1 = 5.
                    if (GameForm.StatusY != (select_ - scrollValue_ * 2) / 2 || GameForm.FormPageNow != scrollValue_)
                    {
                        scrollValue_ = GameForm.FormPageNow;
                        select_ = GameForm.StatusY * 2 + scrollValue_ * 2 + GameForm.StatusX;
                    }

                    // The scrollbar's option array passes FormPageMax+3 and 3 together with the
                    // shared 0x00020000 base, and uses Flag(2).
                    GameView.AddTouch(g, 14, px + (ZZZ * 2 + 13), py - 24 + 46 + 1, 3, HZZZ * 3 + 13,
                        0x00040000,
                        TouchOption.Create(new int[] { GameForm.FormPageMax + 3, 3, 0x00020000 }).Flag(2));
                    // With FormY 0 the pointer marks the current tab; otherwise it marks the grid
                    // cell at StatusX and StatusY, 65 px apart horizontally and 52 px apart
                    // vertically, with a 0 to 2 px bob.
                    if (GameForm.FormY == 0)
                    {
                        g.DrawImage(GameForm.imgMain, px + 2 + 40 + 45 * GameForm.FormX + GameForm.KeyAnimeT / 4 % 3, py - 24 + 20 + 12, 66, 0, 16,
                            10);
                    }
                    else
                    {
                        g.DrawImage(GameForm.imgMain, px - 64 + 122 + 65 * GameForm.StatusX + GameForm.KeyAnimeT / 4 % 3, py - 24 + 80 + (HZZZ + 4) * GameForm.StatusY, 66
                            , 0, 16, 10);
                    }
                }

                if (GameForm.ModeForm == 6)
                {
                    // Debug builds and iOS get a sixth system menu entry; otherwise the list has
                    // five.
                    if (Config.DEBUG || cfg.MyConfig.IsiOS())
                    {
                        string[] strMenu = new string[]
                        {
                            LT("セーブ"),
                            LT("設定変更"),
                            LT("遊び方"),
                            LT("ﾊｲｽｺｱ"),
                            LT("ﾀｲﾄﾙへ"),
                            LT("ｹﾞｰﾑ終了")
                        };
                        int ZZZ = 130;
                        // The menu is 3 + n*26 px tall. With six items that is 159, so an anchor
                        // of 157 on a 240 px screen is moved up to 240-159+1 = 82.
                        if (TSubMenuY + (3 + strMenu.Length * 20 * ZZZ / 100) > view_.GetGameHeight())
                        {
                            TSubMenuY = view_.GetGameHeight() - (3 + strMenu.Length * 20 * ZZZ / 100) + 1;
                        }

                        DrawMenu(g, strMenu, TSubMenuX, TSubMenuY, GameForm.StatusY);
                    }
                    else
                    {
                        string[] strMenu = new string[]
                        {
                            LT("セーブ"),
                            LT("設定変更"),
                            LT("遊び方"),
                            LT("ﾊｲｽｺｱ"),
                            LT("ﾀｲﾄﾙへ")
                        };
                        int ZZZ = 130;
                        if (TSubMenuY + (3 + strMenu.Length * 20 * ZZZ / 100) > view_.GetGameHeight())
                        {
                            TSubMenuY = view_.GetGameHeight() - (3 + strMenu.Length * 20 * ZZZ / 100) + 1;
                        }

                        DrawMenu(g, strMenu, TSubMenuX, TSubMenuY, GameForm.StatusY);
                    }

                    int xx = g.GetOriginX();
                    int yy = g.GetOriginY();
                    g.SetOrigin(0, 0);
                    g.SetOrigin(xx, yy);
                }

                if (GameForm.ModeForm == 7)
                {
                    // The help title counts 27 pages, HelpX 0 to 26, shown one-based.
                    GameForm.DrawWindow(g, 180, 180, 0, LT("遊び方") + " " + (GameForm.HelpX + 1) + "/27");
                    GameForm.DrawBox(g, 37, 55, 203, 202);
                    // The drawn arrows bob by KeyAnimeT/4 while their touches move by KeyAnimeT/8,
                    // so the touch boxes shift half as often.
                    g.DrawImage(GameForm.imgMain, 40 - GameForm.KeyAnimeT / 4 % 3, 35, 20, 0, 4, 8);
                    g.DrawImage(GameForm.imgMain, 196 + GameForm.KeyAnimeT / 4 % 3, 35, 16, 0, 4, 8);

                    GameView.AddTouch(g, 1, 40 - GameForm.KeyAnimeT / 8 % 3, 38, apdat_.resCom_.seb[0],
                        3,
                        16);
                    GameView.AddTouch(g, 1, 196 + GameForm.KeyAnimeT / 8 % 3, 38, apdat_.resCom_.seb[0],
                        1, 18);
                    // A touch with value 2 and option 2 is added with no rectangle.
                    GameView.AddTouch(2, TouchOption.Create(2));
                    int i = 0;
                    // Page 26 is an animated credits scene. Pages 0 to 25 index the 26 help texts
                    // below.
                    if (GameForm.HelpX == 26)
                    {
                        g.SetColor(159, 189, 255);
                        g.SetColor(0, 0, 60);
                        int[] sayuu = new int[]
                        {
                            0, 0, 3, 3, 4, 4, 4, 3, 3, 0, 0, 0, 3, 3, 4, 4, 4, 3, 3, 0, 0, 0, 2, 1, 2, 1, 2, 1, 2, 1, 2, 1, 2, 1, 2, 1, 0
                        };
                        // The pose index runs 0 to 45, advancing every two KeyAnimeT steps. Values
                        // from 36 up clamp to the last entry, which is 0, so the figures rest in
                        // the plain pose for ten steps before the cycle repeats.
                        i = (GameForm.KeyAnimeT / 2 % 46);
                        if (i >= sayuu.Length - 1)
                        {
                            i = (sayuu.Length - 1);
                        }
                        // Pose 0 draws the normal figures. Poses 1 to 4 use imgYorokobi frames:
                        // the left figure takes column l-1 of row 0 and the right takes column l+3
                        // of row 30, so l = 2 reads source x 19 and 95.
                        int l = sayuu[i];
                        int px = 45;
                        int py = 115;
                        if (l == 0)
                        {
                            GameForm.DrawHuman(g, px, py, 0, 0, 3);
                        }
                        else
                        {
                            g.DrawImage(GameForm.imgYorokobi, px - 2, py - 1, 19 * (l - 1), 0, 19, 30);
                        }
                        px = 45 + 134;
                        py = 115;
                        if (l == 0)
                        {
                            GameForm.DrawHuman(g, px, py, 35, 1, 6);
                        }
                        else
                        {
                            g.DrawImage(GameForm.imgYorokobi, px - 1, py - 1, 19 * (l + 3), 30, 19, 30);
                        }

                        // The centre of the scene is one 108x45 image section with two figures in
                        // front, followed by two centred lines at y 157 and 175.
                        g.DrawImage(GameForm.imgEvent[0], 120 - 54, 99, 108, 0, 108,
                            45);
                        GameForm.DrawHuman(g, 120 - 50, 115, 64, 43, 21);
                        GameForm.DrawHuman(g, 120 + 20, 115, 65, 47, 6);

                        g.DrawString(LT("名門ポケット学院"), 120, 157, 2);
                        g.DrawString(LT("(C)カイロソフト"), 120, 175, 2);
                    }
                    else
                    {
                        // The array holds 26 pages in order, matching HelpX 0 to 25. Adding or
                        // removing a page here requires the 27 in the title and the page-26 test
                        // to change as well.
                        string[] textHelpText = new string[]
                        {
                            LT("\u3000このゲームは学校経営のシミュレーションゲームです。<br>\u3000教室を配置して生徒を成長させて、行事や特別授業を行い立派な進路に導いてあげましょう。"),
                            LT("▼ゲームの流れ<br>\u3000教室や施設を配置して生徒を増やしていきます。<br>\u3000生徒は成長して学力や能力を高めて、課題や就職に挑戦します。人気学校になると多くの生徒が来ます。"),
                            LT("▼生徒のパラメータ 1<br>■運動<br>\u3000高いほど遠くの施設まで行くようになります。<br>■才能<br>\u3000学力があがりやすかったり進路が発見されやすい。"),
                            LT("■社交<br>\u3000人とよく集合して研究ポイントを多く手にします。<br>■態度<br>\u3000高いほど授業での学力が伸びる傾向があります。"),
                            LT("▼キャラクターの動き<br>\u3000廊下や通路でつながった施設に歩いて行きます。<br>\u3000生徒は運動能力によって行ける距離が決まってますが、先生はどこまでも歩いていきます。"),
                            LT("▼校門の位置<br>\u3000生徒や先生が登下校に使います。ゲームが進行すると校門を増設できます。<br>\u3000人の移動ルートをよく観察して設置すると成長にも効果的です。"),
                            LT("▼試験について<br>\u3000毎学期ごとに試験があります。試験は全学年共通で日ごろの勉強の成果が点数にまとめられます。<br>\u3000学校の平均点は全国での順位として発表されます。"),
                            LT("▼施設のパラメータ<br>\u3000生徒が施設に入ると能力が成長し、教員が入ると研究ﾎﾟｲﾝﾄ を手に入れることがあります。<br>\u3000相性の良い施設が近くにあると効果も倍増します。"),
                            LT("▼オーラについて 1<br>\u3000生徒が施設に入るとまわりの環境に応じてオーラが発生する事があります。<br>\u3000相性の良い施設を建てたり森林や花壇があると発生度がアップします。"),
                            LT("▼オーラについて 2<br>\u3000オーラが発生している間は普段より能力が発揮されやすくなります。<br>\u3000異性と話していると興奮して、うっかりオーラが出てしまうこともあります。"),
                            LT("▼生徒の動き<br>\u3000朝に授業を受けたあとは興味のある施設に移動して学んでいきます。<br>\u3000教室の近くにある施設を選びやすい傾向があるようです。"),
                            LT("▼教員の役割<br>\u3000先生は月の頭に授業を行い、その後施設に入り研究ポイントを見つけます。<br>\u3000職員室を開くと先生を変更でき、ﾚﾍﾞﾙｱｯﾌﾟをすることも出来ます。"),
                            LT("▼学科の課題とは<br>\u3000学校に用意された学科の課題をクリアしていくと授業料がアップします。<br>\u3000成功率は生徒の能力や学力によって変化していきます。"),
                            LT("▼特別授業<br>\u3000教室を選ぶと生徒に実行できます。<br>\u3000研究ポイントを消費して特定の科目を高める効果があります。オーラが発生していると効果も倍増です。"),
                            LT("▼研究ポイントとは<br>\u3000教員が施設に入ったり生徒が集合すると文系､理系､体育のポイントが手に入る場合があります。<br>\u3000新しい施設の研究や特別授業に利用できます。"),
                            LT("▼入学希望者<br>\u3000ニュースの記事に載ると魅力的な学校として入学希望者が増えます。<br>\u3000行事によって希望者の層が変化していくこともあります。"),
                            LT("▼生徒の増え方<br>\u3000各学年の最大は 2クラスの 8人で全校生徒の最大は24人まで増えることがあります。<br>\u3000試験の平均点が高いことも重要な要素です。"),
                            LT("▼学校の規模<br>\u3000生徒数が増えたり人気スポットが多くあると学校の規模が拡大します。<br>\u3000特別授業や施設が増えたり新しい進路が見つかりやすくなります。"),
                            LT("▼進路の発見<br>\u3000生徒が施設に入ったり課題に合格すると新しい進路が発見されます。<br>\u3000合格率は能力によって変化し年収が高い進路は難易度も高い傾向があります。"),
                            LT("▼就職進学試験<br>\u3000 3年生だけが卒業前に挑戦し卒業後の進路が確定します。<br>\u3000予想合格率が低い場合はあらかじめ進路指導をしておくと良いでしょう。"),
                            LT("▼施設の配置について<br>\u3000何の施設をどこに配置するかは重要です。<br>\u3000配置する場所によって生徒への影響が変わったり、周りへ与える影響も変化していきます。"),
                            LT("▼人気スポットとは<br>\u3000相性の良い施設を近くに建てると発生します。<br>\u3000周囲にある施設を巻き込み施設の効果が大幅にパワーアップして生徒が成長しやすくなります。"),
                            LT("▼招待状について<br>\u3000ゲームを進めていると生徒の能力によってさまざまなイベントからの招待状が届くことがあります。<br>\u3000一定期間登校できませんが報酬が手に入ります。"),
                            LT("▼ゲームのコツ<br>\u3000最初は無理をせずに資金や研究ポイントの使い道に注意をしましょう。<br>\u3000生徒が増えてきたら施設や教員を増やして特別授業を行いましょう。"),
                            LT("▼エンディング<br>\u3000ゲームが 11年4月目になると迎えます。ここまでの最高資金とｸﾘｱﾎﾟｲﾝﾄはハイスコアに保存されます。<br>\u3000その後もずっとゲームは続けることができます。"),
                            LT("▼その他<br>\u3000エンディング時のパラメータの一部は次回プレイにも引き継がれます。<br>\u3000ゲームを進めると秘密の特別キャラが教員として登場するかもしれません。")
                        };
                        // Each page is laid out inside a 145x125 box at (48, 67) in black.
                        TextLayout.Draw(g, textHelpText[GameForm.HelpX], 48, 67, 145, 125,
                            Graphics.GetColorOfRGB(0, 0, 0), 6, 0);
                    }
                }
                // After whichever ModeForm sections drew, these passes always run in this fixed
                // order, with the caller's origin already restored.
                _draw1_1(g);
                _draw1_2(g);
                _draw1_3(g);
                _draw2(g);
                _draw2_1(g);
                _draw2_2(g);
                _draw2_3(g);
                _draw3(g);
            }
        }
    }
}
