/*
 * Handles touch input for SubForm and draws its map overview. GetTouchValue and SetTouchValue
 * connect touch components to the selection, the scroll position and GameForm's static cursor
 * fields, choosing the field from the high 16 bits of a type code. OnTouchEvent gives the ranking
 * form the first look at each event and sends component 17 to OnTouchCamera. In ModeForm 1 it also
 * turns page tabs and arrows into a change of FormX. OnTouchCamera keeps drag state in TDragStart
 * and touchBuildDrag_ between calls, so a down event must come before drag, click and up events.
 * MinimapRenderer draws the isometric map into an offscreen image, keeping its working values in a
 * MinimapState.
 */
using UnityEngine;
using java.lang;
using bririlin.common;
using bririlin.common.cfg;
using bririlin.midp.game;
using bririlin.unity.graphics;
using bririlin.unity.io;
using bririlin.unity.m3d3.unity;
using bririlin.unity.m3d4.core;
using bririlin.unity.m3d4.math3d;
using bririlin.unity.m3d4.util3d;
using bririlin.unity.math;
using bririlin.unity.net;
using bririlin.unity.platform.Unity;
using bririlin.unity.surface;
using bririlin.unity.util;

namespace form
{
    using Color = UnityEngine.Color;
    using Graphics = bririlin.unity.ui.Graphics;
    using Image = bririlin.unity.ui.Image;
    using Canvas = bririlin.unity.ui.Canvas;

    public partial class SubForm : MyFormBase, JRunnable
    {
        public static int errorFunc_ = 0;
        static string CM_URL_APART_JA = "market://details?id=net.example.android.game_ja&referrer=utm_source%3Dappli%26utm_medium%3Dhouse_ad%26utm_content%3Dschool1_ja_title%26utm_campaign%3Dbanner2";
        internal static string CM_URL_KAIROCLUB = "market://details?id=main&referrer=utm_source%3Dappli%26utm_medium%3Dhouse_ad%26utm_content%3Dschool1_ja_title%26utm_campaign%3Dbanner";
        internal static string CM_URL_KAIROCLUB2 = "market://details?id=net.example.android.club&referrer=utm_source%3Dappli%26utm_medium%3Dhouse_ad%26utm_content%3Dschool1_ja_title%26utm_campaign%3Dmaplist";
        static readonly int[][] configData_ = new int[][]{new int[]{0, 0, 13, 0}, new int[]{0, 3, 13, 0}, new int[]{0, 0, 13, 0}, new int[]{7, 3, 3, 1}, new int[]{11, 3, 3, 1}, new int[]{0, 3, 13, 0}, new int[]{0, 3, 13, 0}, new int[]{0, 3, 13, 0}, new int[]{0, 0, 13, 0}, new int[]{0, 0, 13, 0}, new int[]{0, 0, 13, 0}, new int[]{0, 0, 13, 0}, new int[]{0, 3, 13, 0}};
        static readonly string[] MENU_STR = new string[]{"ｼｽﾃﾑ", "セーブ", "設定変更", "遊び方", "Netﾗﾝｷﾝｸﾞ", "ｹﾞｰﾑ終了", "情報", "続きから", "最初から", "削除する"};
        /// <summary>
        /// Indices into the per-setting arrays below; those arrays hold four entries, for indices 0
        /// to 3.
        /// </summary>
        internal static readonly int CONFIG_QUALITY = 0;
        internal static readonly int CONFIG_SPEED = 1;
        internal static readonly int CONFIG_BGM = 2;
        internal static readonly int CONFIG_SE = 3;
        internal static readonly int CONFIG_CURRENCY = 4;
        internal static readonly int CONFIG_ORIENTATION = 5;
        internal static readonly string[] CONFIG_NAMES = new string[]{"画面", "ｽﾋﾟｰﾄﾞ", "BGM", "効果音"};
        /// <summary>
        /// The first two settings each have two named values; the BGM and SE entries are empty
        /// arrays, so those have no names while CONFIG_VALUE_MAX gives them 6.
        /// </summary>
        internal static readonly string[][] CONFIG_VALUE_NAMES = new string[][]{new string[]{"描画優先", "速度優先"}, new string[]{"高速", "普通"}, new string[0], new string[0]};
        internal static readonly int[] CONFIG_VALUES = new int[]{393216, 458752, 524288, 589824};
        internal static readonly bool[] CONFIG_VALUE_REVERSE = new bool[]{true, true, false, false};
        /// <summary>
        /// Upper bound per setting; the first two settings have a bound of 2, which matches their
        /// two names in CONFIG_VALUE_NAMES.
        /// </summary>
        internal static readonly int[] CONFIG_VALUE_MAX = new int[]{2, 2, 6, 6};
        internal static bool invalid_ = false;
        
        /// <summary>
        /// Only the high 16 bits of type pick the case. The index argument goes only to the base
        /// call. The booleans cm_ and cm2_ come back as 1 or 0.
        /// </summary>
        public override int GetTouchValue(int type, int index)
        {
            // Clears the low half, so for example 131077 becomes 131072 and returns select_; the
            // base class also gets this masked type.
            type = type & unchecked((int)0xFFFF0000);
            switch (type)
            {
                
                case 65536:
                    
                    // This code always reads as 0, because its setter fires a key click and stores
                    // nothing.
                    return 0;
                
                case 131072:
                    
                    return select_;
                
                case 786432:
                    
                    return GameForm.MenuSubY;
                
                case 851968:
                    
                    return GameForm.YesNoX;
                
                case 917504:
                    
                    return GameForm.EventYesNo;
                
                case 983040:
                    
                    return GameForm.StatusX;
                
                case 262144:
                    
                    return scrollValue_;
                
                case 327680:
                    
                    return GameForm.FormX;
                
                case 1572864:
                    
                    return cm_ ? 1 : 0;
                
                case 1703936:
                    
                    return cm2_ ? 1 : 0;
                
                default:
                    
                    return base.GetTouchValue(type, index);
                
            }
        }
        
        /// <summary>
        /// Mirrors GetTouchValue, so a write followed by a read with the same code returns the
        /// value written. The exceptions are 65536, which sends a key, and 131072 and 262144, which
        /// also recompute GameForm's cursor fields.
        /// </summary>
        public override void SetTouchValue(int type, int value)
        {
            type = type & unchecked((int)0xFFFF0000);
            switch (type)
            {
                
                case 65536:
                    
                    // The value is a bit position, so a value of 4 clicks key code 16.
                    canvas_.KeyClick(1 << value);
                    break;
                
                case 131072:
                    
                    select_ = value;
                    // In a dialog only select_ is stored; otherwise the selection is turned into
                    // GameForm cursor fields.
                    if (type_ == TYPE_DIALOG)
                    {
                    }
                    else
                    {
                        // In ModeForm 1 the items form two columns and each scroll step skips two
                        // items. For select_ 7 and scrollValue_ 2, 7 - 4 = 3 gives column 1 and
                        // row 1. If select_ is below scrollValue_ * 2, C# truncation gives
                        // negative results: select_ 1 and scroll 1 give StatusX -1.
                        if (GameForm.ModeForm == 1)
                        {
                            GameForm.FormY = 1;
                            GameForm.StatusX = (select_ - scrollValue_ * 2) % 2;
                            GameForm.StatusY = (select_ - scrollValue_ * 2) / 2;
                            GameForm.FormPageNow = scrollValue_;
                        }
                        else
                        {
                            // Single-column list: StatusY is the row relative to the top visible
                            // row, so select_ 5 with scroll 3 gives 2.
                            GameForm.StatusY = select_ - scrollValue_;
                            GameForm.FormY = scrollValue_;
                        }
                    }
                    break;
                
                case 786432:
                    
                    // Choosing a submenu entry restarts MenuSubTime and sets ModeForm to 0.
                    GameForm.MenuSubY = value;
                    GameForm.MenuSubTime = 0;
                    GameForm.ModeForm = 0;
                    break;
                
                case 851968:
                    
                    GameForm.YesNoX = value;
                    break;
                
                case 917504:
                    
                    GameForm.EventYesNo = value;
                    break;
                
                case 983040:
                    
                    GameForm.StatusX = value;
                    break;
                
                case 262144:
                    
                    // Uses the same formulas as the selection case, so the cursor fields agree
                    // whichever of the two values arrives last.
                    scrollValue_ = value;
                    if (GameForm.ModeForm == 1)
                    {
                        GameForm.FormY = 1;
                        GameForm.StatusX = (select_ - scrollValue_ * 2) % 2;
                        GameForm.StatusY = (select_ - scrollValue_ * 2) / 2;
                        GameForm.FormPageNow = scrollValue_;
                    }
                    else
                    {
                        GameForm.StatusY = select_ - scrollValue_;
                        GameForm.FormY = scrollValue_;
                    }
                    break;
                
                case 327680:
                    
                    GameForm.FormX = value;
                    break;
                
                case 1572864:
                    
                    // Any nonzero value turns the flag on.
                    cm_ = value != 0;
                    break;
                
                case 1703936:
                    
                    cm2_ = value != 0;
                    break;
                
                default:
                    
                    base.SetTouchValue(type, value);
                    break;
                
            }
        }
        
        /// <summary>
        /// Returns false whenever the ranking form returns false, or the event went to the camera,
        /// or a page tab or arrow handled it in ModeForm 1. It returns true in every other case.
        /// </summary>
        public override bool OnTouchEvent(TouchEvent e)
        {
            if (!system.form.RankingForm.OnTouchEvent(e))
            {
                return false;
            }
            
            TouchComponent c = e.component;
            if (e.component.id == 17)
            {
                OnTouchCamera(e.type, e.component.value, e);
                return false;
            }
            
            if (GameForm.ModeForm == 1)
            {
                // b stays true unless a tab or arrow takes the event; xo is the page step to
                // apply.
                bool b = true;
                int xo = 0;
                switch (c.id)
                {
                    
                    case 3:
                        
                        // A component 3 value carries the FormX code 327680 in its high half and
                        // the page index in its low half. Other component 3 values fall through
                        // with b still true.
                        if ((c.value & 4294901760L) != 327680L)
                        {
                            break;
                        }
                        
                        if (e.type == 1 || e.type == 2)
                        {
                            // On event types 1 and 2 the step is the tapped page minus the current
                            // page, so tapping tab 2 on page 0 gives 2. Other event types on a tab
                            // are taken without a page change.
                            xo = (c.value & 65535) - GameForm.FormX;
                        }
                        
                        b = false;
                        break;
                    
                    case 18:
                        
                        // Arrows act only on event type 5.
                        if (e.type == 5)
                        {
                            // Arrow component 18 points left when its value is 16, the left key,
                            // and right otherwise. The arrow also gets a slide effect in its own
                            // direction.
                            surface.TouchEffect ef = view_.AddEffect(0, c.paintX, c.paintY, c.value == 16 ? 2 : 3, c);
                            if (c.value == 16)
                            {
                                ef.vx_ = -10.0f;
                                xo = -1;
                            }
                            else
                            {
                                ef.vx_ = 10.0f;
                                xo = 1;
                            }
                            
                            b = false;
                        }
                        
                        break;
                    
                }
                
                if (xo != 0)
                {
                    // Adding 3 keeps the sum non-negative before the modulo. On page 0 a left step
                    // gives (0 - 1 + 3) % 3 = 2 and wraps to the last page; tab step -2 from page
                    // 2 gives 0.
                    GameForm.FormX = (GameForm.FormX + xo + 3) % 3;
                    // The cursor, page, scroll and selection are reset so that the old page's
                    // position does not carry over to the new one.
                    GameForm.StatusX = 0;
                    GameForm.StatusY = 0;
                    GameForm.FormPageNow = 0;
                    scrollValue_ = 0;
                    select_ = 0;
                    // Looks up the tab for the new page by the same combined code that case 3
                    // checks, and adds effect 1 at that tab only if it exists.
                    TouchComponent c2 = view_.GetComponent(3, 327680 | GameForm.FormX);
                    if (c2 != null)
                    {
                        view_.AddEffect(1, c2.paintX, c2.paintY, -1, c2);
                    }
                }
                
                return b;
            }
            
            return true;
        }
        
        /// <summary>
        /// x and y recentre the touch into a 240-wide area around the view centre: with a width of
        /// 480 and e.x 240, x is 120. rx and ry stay raw for the hit test. The log labels name the
        /// types: 0 down, 8 grid drag, 5 click, 1 up, 12 pinch.
        /// </summary>
        public void OnTouchCamera(int type, int v, TouchEvent e)
        {
            int x = e.x - view_.GetGameWidth() / 2 + 120;
            int y = e.y - view_.GetGameHeight() / 2 + 120;
            int rx = e.x;
            int ry = e.y;
            float dx = e.dx;
            float dy = e.dy;
            switch (type)
            {
                
                case 0:
                    
                    // A new touch clears the drag flags, the stored points and the camera speed
                    // left from the previous gesture.
                    TDragOn = 0;
                    TDragStart = 0;
                    if (Config.PRINT)
                    {
                        bririlin.unity.util.Log.Info("TYPE_DOWN " + x + "," + y, null);
                    }
                    
                    touchCameraPoint_.RemoveAllElements();
                    touchCameraSpeed_.Set(0, 0, 0);
                    touchDragCamera_ = true;
                    touchBuildDrag_ = false;
                    // Same map-origin formula as WX in MinimapRenderer.Draw. With MapMaxX and
                    // MapMaxY both 40 and a width of 480, 240 + 160 - 160 - 2 gives 238.
                    int cx = view_.GetGameWidth() / 2 + GameForm.MapMaxY * 4 - (GameForm.MapMaxX * 4 + GameForm.MapMaxY * 4) / 2 - 2;
                    // The rectangle is offset by CameraX / 7 and CameraY / 7 and is a seventh of
                    // the view in size. The pointer conversions below multiply by 7, the inverse
                    // scale.
                    if (BririlinMath.CheckHitPointRect(rx, ry, cx + GameForm.CameraX / 7, view_.GetGameHeight() / 2 - 60 + GameForm.CameraY / 7, view_.GetGameWidth() / 7, view_.GetGameHeight() / 7))
                    {
                        touchBuildDrag_ = true;
                    }
                    
                    break;
                
                case 8:
                    
                    if (Config.PRINT)
                    {
                        bririlin.unity.util.Log.Info("TYPE_GRID_DRAG " + x + "," + y + " " + dx + "," + dy, null);
                    }
                    
                    if (touchBuildDrag_)
                    {
                        // A move of 2 or more on either axis in one event starts a drag; smaller
                        // jitter still counts as a tap. The flag stays set until the next down or
                        // up.
                        if (dx >= 2 || dx <= -2 || dy >= 2 || dy <= -2)
                        {
                            TDragStart = 1;
                        }
                        
                        if (TDragStart == 1)
                        {
                            if (dx != 0 || dy != 0)
                            {
                                // Subtracts the minimap origin, using 120 in place of width / 2
                                // because x is already recentred, then scales by 7. With 40 by 40
                                // maps the origin is 118, so x 128 gives PointerX 70, and y 70
                                // gives PointerY 70.
                                GameForm.PointerX = (x - (120 + GameForm.MapMaxY * 4 - (GameForm.MapMaxX * 4 + GameForm.MapMaxY * 4) / 2 - 2)) * 7;
                                GameForm.PointerY = (y - 60) * 7;
                            }
                        }
                    }
                    
                    break;
                
                case 5:
                    
                    if (Config.PRINT)
                    {
                        bririlin.unity.util.Log.Info("TYPE_CLICK " + x + "," + y + " " + touchCameraPoint_.Size() + " dx=" + dx + "," + dy, null);
                    }
                    
                    // A tap that turned into a drag does nothing on release. A tap inside the
                    // camera rectangle sends SELECT, and a tap elsewhere jumps the
                    // pointer there.
                    if (TDragStart == 0)
                    {
                        if (touchBuildDrag_)
                        {
                            // A tap inside the camera rectangle sends SELECT; a tap outside it
                            // jumps the pointer to the tapped spot.
                            canvas_.KeyClick(KEY_SELECT);
                        }
                        else
                        {
                            GameForm.PointerX = (x - (120 + GameForm.MapMaxY * 4 - (GameForm.MapMaxX * 4 + GameForm.MapMaxY * 4) / 2 - 2)) * 7;
                            GameForm.PointerY = (y - 60) * 7;
                        }
                    }
                    
                    break;
                
                case 1:
                    
                    if (Config.PRINT)
                    {
                        bririlin.unity.util.Log.Info("TYPE_UP " + x + "," + y + "    " + touchCameraPoint_.Size() + "  dx=" + dx + "," + dy, null);
                    }
                    
                    // Release ends the drag, so the next gesture starts with fresh state.
                    touchBuildDrag_ = false;
                    TDragStart = 0;
                    break;
                
                case 12:
                    
                    if (Config.PRINT)
                    {
                        bririlin.unity.util.Log.Info("TYPE_PINCH " + x + "," + y, null);
                    }
                    
                    // Pinch is only logged.
                    break;
                
            }
        }
        
        /// <summary>
        /// Holds Draw's working values: sizes, scale and loop counters. Draw overwrites them on
        /// every call. owner has to be set before drawing, because Draw reads owner.view_.
        /// </summary>
        private sealed class MinimapState
        {
            internal int sw;
            internal int gameWidth;
            internal float s;
            internal int t;
            internal int y1;
            internal int x1;
            internal int t2;
            internal SubForm owner;
            
            public MinimapState()
            {
            }
            
        }
        
        /// <summary>
        /// WX and TMapY hold the map origin from the last Draw. state has to be assigned before
        /// Draw or GetImageSpec is called.
        /// </summary>
        private sealed class MinimapRenderer
        {
            internal int WX;
            internal int TMapY;
            internal SubForm.MinimapState state;
            
            public MinimapRenderer()
            {
            }
            
            /// <summary>
            /// Draws two background panels, a vertical gradient and one icon per inner map cell. It
            /// returns true in every case.
            /// </summary>
            internal bool Draw(Graphics G2, Offscreen ofs)
            {
                state.sw = state.owner.view_.GetSideSoftWidth();
                state.gameWidth = main.AppData.ClampMin(state.owner.view_.GetGameWidth(), 240 + state.sw * 2);
                // This is float division: with gameWidth 540 and sw 30, (540 - 60) / 240 gives
                // 2.0.
                state.s = (state.gameWidth - state.sw * 2) / 240.0f;
                WX = state.gameWidth / 2 + GameForm.MapMaxY * 4 - (GameForm.MapMaxX * 4 + GameForm.MapMaxY * 4) / 2 - 2;
                // The map's top sits 60 above the vertical centre, which is the same offset that
                // OnTouchCamera subtracts from y.
                TMapY = state.owner.view_.GetGameHeight() / 2 - 60;
                G2.SetColor(0, 60, 129);
                G2.FillRect(0, 22, 240, state.owner.view_.GetGameHeight() - 40 - 20);
                G2.SetColor(32, 150, 214);
                G2.FillRect(8, 30, 224, state.owner.view_.GetGameHeight() - 30 - 48);
                G2.SetClip(10, 32, state.gameWidth - 20, state.owner.view_.GetGameHeight() - 50);
                // Draws (height - 82) / 2 bands, each 2 pixels tall, fading from c0 to c1. It
                // multiplies before dividing: with a height of 402 there are 160 bands, and band
                // 80 gets red 48 + 149 * 80 / 160 = 122. For small heights the loop does not run,
                // so there is no divide by zero.
                for (state.t = 0; state.t < (state.owner.view_.GetGameHeight() - 82) / 2; state.t++)
                {
                    int[] c0 = new int[]{48, 162, 224};
                    int[] c1 = new int[]{197, 231, 250};
                    G2.SetColor(c0[0] + (c1[0] - c0[0]) * state.t / ((state.owner.view_.GetGameHeight() - 82) / 2), c0[1] + (c1[1] - c0[1]) * state.t / ((state.owner.view_.GetGameHeight() - 82) / 2), c0[2] + (c1[2] - c0[2]) * state.t / ((state.owner.view_.GetGameHeight() - 82) / 2));
                    G2.FillRect(10, 32 + state.t * 2, 220, 2);
                }
                
                G2.ClearClip();
                for (state.y1 = 0; state.y1 < GameForm.MapMaxY; state.y1++)
                {
                    for (state.x1 = 0; state.x1 < GameForm.MapMaxX; state.x1++)
                    {
                        // Skips a border two cells wide on every side, so only x1 and y1 from 2 to
                        // Max - 3 are drawn.
                        if (state.x1 >= 2 && state.y1 >= 2 && state.x1 < GameForm.MapMaxX - 2 && state.y1 < GameForm.MapMaxY - 2)
                        {
                            // Raises the cell by 2 pixels for each full 20 units of height: a
                            // MapTakasa of 45 gives 45 / 20 * 2 = 4.
                            state.t2 = GameForm.MapTakasa[state.x1][state.y1] / 20 * 2;
                            // MapIndex picks the icon's source x in imgFuki; values other than 0
                            // to 3 draw nothing.
                            if (GameForm.MapIndex[state.x1][state.y1] == 0)
                            {
                                // Isometric placement: screen x is WX - 4 + (x1 - y1) * 4 and y is
                                // TMapY + (x1 + y1) * 2 - t2. Cell (5, 3) lands 8 right of and 16
                                // below the origin, and each icon is 11 by 12.
                                G2.DrawImage(GameForm.imgFuki, WX - 4 + state.x1 * 4 - state.y1 * 4, TMapY + state.x1 * 2 + state.y1 * 2 - state.t2, 159, 0, 11, 12);
                            }
                            else if (GameForm.MapIndex[state.x1][state.y1] == 1)
                            {
                                G2.DrawImage(GameForm.imgFuki, WX - 4 + state.x1 * 4 - state.y1 * 4, TMapY + state.x1 * 2 + state.y1 * 2 - state.t2, 192, 0, 11, 12);
                                G2.SetColor(191, 191, 191);
                            }
                            else if (GameForm.MapIndex[state.x1][state.y1] == 2)
                            {
                                G2.DrawImage(GameForm.imgFuki, WX - 4 + state.x1 * 4 - state.y1 * 4, TMapY + state.x1 * 2 + state.y1 * 2 - state.t2, 181, 0, 11, 12);
                                G2.SetColor(108, 175, 255);
                            }
                            else if (GameForm.MapIndex[state.x1][state.y1] == 3)
                            {
                                // Reads MapData to get a building, then BillKentiku and
                                // KentikuMode to get its mode. Modes 5, 1 and 6 have their own
                                // icons, and every other mode shares the icon at 225.
                                if (GameForm.KentikuMode[GameForm.BillKentiku[GameForm.MapData[state.x1][state.y1]]] == 5)
                                {
                                    G2.DrawImage(GameForm.imgFuki, WX - 4 + state.x1 * 4 - state.y1 * 4, TMapY + state.x1 * 2 + state.y1 * 2 - state.t2, 170, 0, 11, 12);
                                    G2.SetColor(36, 219, 0);
                                }
                                else if (GameForm.KentikuMode[GameForm.BillKentiku[GameForm.MapData[state.x1][state.y1]]] == 1)
                                {
                                    G2.DrawImage(GameForm.imgFuki, WX - 4 + state.x1 * 4 - state.y1 * 4, TMapY + state.x1 * 2 + state.y1 * 2 - state.t2, 203, 0, 11, 12);
                                    G2.SetColor(255, 255, 0);
                                }
                                else if (GameForm.KentikuMode[GameForm.BillKentiku[GameForm.MapData[state.x1][state.y1]]] == 6)
                                {
                                    G2.DrawImage(GameForm.imgFuki, WX - 4 + state.x1 * 4 - state.y1 * 4, TMapY + state.x1 * 2 + state.y1 * 2 - state.t2, 214, 0, 11, 12);
                                    G2.SetColor(255, 0, 255);
                                }
                                else
                                {
                                    G2.DrawImage(GameForm.imgFuki, WX - 4 + state.x1 * 4 - state.y1 * 4, TMapY + state.x1 * 2 + state.y1 * 2 - state.t2, 225, 0, 11, 12);
                                    G2.SetColor(240, 98, 20);
                                }
                            }
                        }
                    }
                }
                
                return true;
            }
            
            /// <summary>
            /// The image matches the full game view, uses RGB888 and uses point filtering, which
            /// does no smoothing between pixels.
            /// </summary>
            internal void GetImageSpec(out int width, out int height, out Image.Format format, out Image.Filter filterMode)
            {
                width = state.owner.view_.GetGameWidth();
                height = state.owner.view_.GetGameHeight();
                format = Image.Format.RGB888;
                filterMode = Image.Filter.POINT;
            }
            
        }
        
    }
    
    
}
