// Stand-in for the framework's bririlin.unity.ui (drawing, text, keys, forms, touches).
// It draws with System.Drawing into the host window's frame bitmap; it is not the framework.
using System;
using System.Collections.Generic;
using bririlin.unity.form;
using bririlin.unity.surface;
using SD = System.Drawing;

namespace bririlin.unity.ui
{
    /// <summary>Draws into a bitmap with an origin, a clip, a colour and an alpha.</summary>
    public class Graphics
    {
        readonly SD.Graphics g_;
        int ox_, oy_, color_, alpha_ = 255;
        Font font_ = new Font(12);

        public Graphics(SD.Graphics g)
        {
            g_ = g;
        }

        public static int GetColorOfRGB(int r, int g, int b)
        {
            return ((r & 255) << 16) | ((g & 255) << 8) | (b & 255);
        }

        public void SetOrigin(int x, int y) { ox_ = x; oy_ = y; }
        public int GetOriginX() { return ox_; }
        public int GetOriginY() { return oy_; }
        public void SetClip(int x, int y, int w, int h) { g_.SetClip(new SD.Rectangle(x + ox_, y + oy_, w, h)); }
        public void ClearClip() { g_.ResetClip(); }
        public void SetColor(int rgb) { color_ = rgb & 0xFFFFFF; }
        public void SetColor(int r, int g, int b) { color_ = GetColorOfRGB(r, g, b); }
        public int GetColor() { return color_; }
        public Font GetFont(Font f) { return f ?? font_; }

        /// <summary>Mode 1 blends what follows at alpha a; any other mode draws opaque.</summary>
        public void SetRenderMode(int mode, int a, int b) { alpha_ = mode == 1 ? Math.Max(0, Math.Min(255, a)) : 255; }

        SD.Color Color() { return SD.Color.FromArgb(alpha_, (color_ >> 16) & 255, (color_ >> 8) & 255, color_ & 255); }

        public void FillRect(float x, float y, float w, float h)
        {
            using (SD.SolidBrush b = new SD.SolidBrush(Color())) g_.FillRectangle(b, x + ox_, y + oy_, w, h);
        }

        public void DrawRect(int x, int y, int w, int h)
        {
            using (SD.Pen p = new SD.Pen(Color())) g_.DrawRectangle(p, x + ox_, y + oy_, w, h);
        }

        public void DrawImage(Image img, int x, int y)
        {
            DrawImage(img, x, y, 0, 0, img.GetWidth(), img.GetHeight());
        }

        public void DrawImage(Image img, int x, int y, int sx, int sy, int w, int h)
        {
            DrawScaledImage(img, x, y, w, h, sx, sy, w, h);
        }

        public void DrawScaledImage(Image img, int x, int y, int w, int h, int sx, int sy, int sw, int sh)
        {
            if (img == null || w <= 0 || h <= 0) return;
            g_.DrawImage(img.Bitmap, new SD.Rectangle(x + ox_, y + oy_, w, h), sx, sy, sw, sh, SD.GraphicsUnit.Pixel);
        }

        public void DrawString(string s, int x, int y) { DrawString(font_, s, x, y, 0); }
        public void DrawString(string s, int x, int y, int anchor) { DrawString(font_, s, x, y, anchor); }
        public void DrawString(Font f, string s, int x, int y) { DrawString(f, s, x, y, 0); }

        /// <summary>y is the top of the text; anchor 2 centres it on x, 4 ends it at x.</summary>
        public virtual void DrawString(Font f, string s, int x, int y, int anchor)
        {
            float w = f.StringWidthF(s);
            float px = anchor == 2 ? x - w / 2 : anchor == 4 ? x - w : x;
            using (SD.SolidBrush b = new SD.SolidBrush(Color()))
                g_.DrawString(s, f.SysFont, b, px + ox_, y + oy_, SD.StringFormat.GenericTypographic);
        }
    }

    /// <summary>A font of a pixel size that measures strings.</summary>
    public class Font
    {
        static readonly SD.Graphics measure_ = SD.Graphics.FromImage(new SD.Bitmap(1, 1));
        internal readonly SD.Font SysFont;

        public Font(int size)
        {
            SysFont = new SD.Font("IPAGothic", size, SD.GraphicsUnit.Pixel);
        }

        public int GetHeight() { return (int)Math.Ceiling(SysFont.GetHeight()); }

        public float StringWidthF(string s)
        {
            if (string.IsNullOrEmpty(s)) return 0;
            return measure_.MeasureString(s, SysFont, int.MaxValue, SD.StringFormat.GenericTypographic).Width;
        }

        public int StringWidth(string s) { return (int)Math.Ceiling(StringWidthF(s)); }
    }

    /// <summary>Text wrapped to a width ("&lt;br&gt;" and '\n' break lines), drawn in one colour.</summary>
    public class TextLayout
    {
        float w_ = 240, h_ = 320;
        int lineSpace_, color_, speed_;
        string text_ = "";
        List<string> lines_ = new List<string>();
        readonly Font font_ = new Font(12);

        public TextLayout() { }
        public TextLayout(bool autoWidth, bool autoHeight) { }

        public void SetSize(float w, float h) { w_ = w; h_ = h; }
        public void SetLineSpace(int space) { lineSpace_ = space; }
        public void SetColor(int color) { color_ = color; }
        public void SetSpeed(int speed) { speed_ = speed; }
        public void SetText(string text) { text_ = text ?? ""; Flush(); }
        public void SetTextCheckSize(int size) { }

        /// <summary>Lays the text out again in lines no wider than the width.</summary>
        public void Flush()
        {
            lines_ = new List<string>();
            foreach (string para in text_.Replace("<br>", "\n").Split('\n'))
            {
                string line = "";
                foreach (char ch in para)
                {
                    if (line.Length > 0 && font_.StringWidthF(line + ch) > w_)
                    {
                        lines_.Add(line);
                        line = "";
                    }
                    line += ch;
                }
                lines_.Add(line);
            }
        }

        public float GetTextWidth()
        {
            float w = 0;
            foreach (string l in lines_) w = Math.Max(w, font_.StringWidthF(l));
            return w;
        }

        public float GetHeight() { return lines_.Count * (font_.GetHeight() + lineSpace_); }

        public void Draw(Graphics g, int x, int y)
        {
            g.SetColor(color_);
            for (int i = 0; i < lines_.Count; i++) g.DrawString(font_, lines_[i], x, y + i * (font_.GetHeight() + lineSpace_));
        }

        public static void Draw(Graphics g, string text, int x, int y, float w, float h, int color, int lineSpace, int flags)
        {
            TextLayout lay = new TextLayout();
            lay.SetSize(w, h);
            lay.SetLineSpace(lineSpace);
            lay.SetColor(color);
            lay.SetText(text);
            lay.Draw(g, x, y);
        }
    }

    /// <summary>An image, blank when made; the game's art is missing, so its images stay blank.</summary>
    public class Image
    {
        public enum Format { RGB888 }
        public enum Filter { POINT }

        internal readonly SD.Bitmap Bitmap;

        public Image(int w, int h)
        {
            Bitmap = new SD.Bitmap(w, h);
        }

        public int GetWidth() { return Bitmap.Width; }
        public int GetHeight() { return Bitmap.Height; }
    }

    /// <summary>Frames cut from an image: each frame is {x, y, w, h}.</summary>
    public class Sprite
    {
        readonly int[][] frames_;

        public Sprite(int[][] frames) { frames_ = frames; }

        public int[] GetFrame(int n) { return frames_[n]; }

        public void DrawFrame(Graphics g, int x, int y, Image img, int n, int flags)
        {
            int[] f = frames_[n];
            g.DrawImage(img, x, y, f[0], f[1], f[2], f[3]);
        }
    }

    /// <summary>The keys: bit masks 1 &lt;&lt; code, latched once a frame; and the soft-key labels.</summary>
    public class Canvas
    {
        static readonly Canvas instance_ = new Canvas();
        int held_, pressed_, clicked_, state_, pulse_;
        readonly string[] softLabels_ = { "", "" };

        public static Canvas GetInstance() { return instance_; }

        /// <summary>The host's key went down (true) or up (false).</summary>
        public void SetKey(int mask, bool down)
        {
            if (down) { held_ |= mask; pressed_ |= mask; } else held_ &= ~mask;
        }

        /// <summary>A press delivered to the next frame.</summary>
        public void KeyClick(int mask) { clicked_ |= mask; }

        /// <summary>Called once at the start of a frame.</summary>
        public void LatchKeys()
        {
            pulse_ = pressed_ | clicked_;
            state_ = held_ | pulse_;
            pressed_ = clicked_ = 0;
        }

        public bool CheckKeyState(int mask) { return (state_ & mask) != 0; }
        public bool CheckKeyPulse(int mask) { return (pulse_ & mask) != 0; }

        /// <summary>Forgets the presses so far.</summary>
        public void DecideKeyState()
        {
            pulse_ = state_ = pressed_ = clicked_ = 0;
        }

        public void SetSoftLabel(string left, string right) { softLabels_[0] = left ?? ""; softLabels_[1] = right ?? ""; }
        public string GetSoftLabel(int n) { return softLabels_[n]; }

        /// <summary>The host window shows the labels every frame; nothing is pending here.</summary>
        public void UpdateSoftLabel() { }

        public void SetLinearFilterEnable(bool on) { }
    }

    /// <summary>The stack of forms: the top one is updated, all are drawn from the bottom up.</summary>
    public class FormManager
    {
        static readonly FormManager instance_ = new FormManager();
        readonly List<FormBase> forms_ = new List<FormBase>();
        readonly HashSet<FormBase> inited_ = new HashSet<FormBase>();

        public static FormManager GetInstance() { return instance_; }

        public void Push(FormBase f) { forms_.Add(f); }

        /// <summary>Takes the top form off the stack.</summary>
        public void Pop()
        {
            if (forms_.Count > 0)
            {
                inited_.Remove(forms_[forms_.Count - 1]);
                forms_.RemoveAt(forms_.Count - 1);
            }
        }

        public FormBase GetForm(int n) { return n < forms_.Count ? forms_[n] : null; }
        public FormBase GetTopForm() { return forms_.Count > 0 ? forms_[forms_.Count - 1] : null; }

        /// <summary>A form is initialised once, before it is first updated or drawn.</summary>
        void Ready(FormBase f)
        {
            if (inited_.Add(f)) f.Init();
        }

        public void Update()
        {
            FormBase top = GetTopForm();
            if (top == null) return;
            Ready(top);
            top.Update();
        }

        public void Draw(Graphics g)
        {
            foreach (FormBase f in forms_.ToArray())
            {
                Ready(f);
                f.Draw(g);
            }
        }
    }

    /// <summary>The application: portrait, on this runtime.</summary>
    public class IApplication
    {
        static readonly IApplication current_ = new IApplication();

        public static IApplication GetCurrentApp() { return current_; }

        public static string GetProperty(string name)
        {
            return name == "Platform" ? "Mono " + Environment.OSVersion : "";
        }

        public bool IsSide() { return false; }

        /// <summary>Asks the host to end the program.</summary>
        public void Exit() { Finished = true; }

        public bool Finished { get; set; }
    }
}
