// Stand-in for the rest of the framework that the game is written against (bririlin.*): the form
// base class, offscreens, config, logging, strings, language, math, vectors and the ad. Only the
// members that the game calls; the namespaces that the game only names in a using are empty.
using System;
using System.Collections.Generic;
using System.Text;
using bririlin.unity.surface;
using bririlin.unity.ui;

namespace bririlin.unity.form
{
    /// <summary>A screen or dialog on the FormManager's stack.</summary>
    public class FormBase
    {
        readonly int id_;

        public FormBase(int id) { id_ = id; }

        public int GetId() { return id_; }
        public virtual bool Init() { return true; }
        public virtual bool Update() { return true; }
        public virtual void Draw(Graphics g) { }
        public virtual bool OnTouchEvent(TouchEvent e) { return true; }
        public virtual int GetTouchValue(int type, int index) { return -1; }
        public virtual void SetTouchValue(int type, int value) { }
    }
}

namespace bririlin.unity.graphics
{
    /// <summary>An image drawn once, off the screen.</summary>
    public class Offscreen
    {
        public bool IsEmpty { get; private set; } = true;
        public Image Image { get; private set; }

        /// <summary>Runs draw into a new screen-sized image.</summary>
        public static Offscreen CreateOffscreen(Action<Graphics> draw)
        {
            GameView view = GameView.GetInstance();
            Offscreen o = new Offscreen { Image = new Image(view.GetGameWidth(), view.GetGameHeight()) };
            using (System.Drawing.Graphics sg = System.Drawing.Graphics.FromImage(o.Image.Bitmap)) draw(new Graphics(sg));
            o.IsEmpty = false;
            return o;
        }
    }
}

namespace bririlin.common.cfg
{
    /// <summary>Build switches; plain fields, so a test may set one.</summary>
    public static class Config
    {
#if DEBUG
        public static bool DEBUG = true;
        public static bool PRINT = true;
#else
        public static bool DEBUG = false;
        public static bool PRINT = false;
#endif
        public static bool DEBUG_CMD = false;
        public static bool TRIAL_VERSION = false;
    }
}

namespace bririlin.unity.util
{
    public static class Log
    {
        public static void Info(object message) { Console.WriteLine(message); }
        public static void Info(object message, object arg) { Console.WriteLine(arg == null ? message : message + " " + arg); }
    }

    public static class StringUtil
    {
        public static string[] Split(string text, string separator)
        {
            return text.Split(new string[] { separator }, StringSplitOptions.None);
        }
    }

    public static class Language
    {
        static string code_ = "ja-JP";

        public static string GetLanguageCode() { return code_; }
        public static void SetLanguageCode(string code) { code_ = code; }
    }

    /// <summary>The countries the game is sold in, as language codes.</summary>
    public static class GameInfo
    {
        static readonly string[] countries_ = { "ja-JP" };

        public static int GetCountriesCount() { return countries_.Length; }
        public static string GetCountry(int n) { return countries_[n]; }
    }

    public class FastVector
    {
        readonly List<object> items_ = new List<object>();

        public void RemoveAllElements() { items_.Clear(); }
        public int Size() { return items_.Count; }
    }
}

namespace bririlin.unity.m3d4.util3d
{
    public class Vector3D
    {
        public float x, y, z;

        public void Set(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }
}

namespace bririlin.unity.math
{
    public static class BririlinMath
    {
        public static bool CheckHitPointRect(int px, int py, int x, int y, int w, int h)
        {
            return px >= x && px < x + w && py >= y && py < y + h;
        }
    }
}

namespace bririlin.unity.ad
{
    /// <summary>The full-screen ad: there is no ad service here.</summary>
    public class InterstitialAd { }

    /// <summary>A house-ad image (banner or icon): there is no ad service here, so no image.</summary>
    public class HouseAd
    {
        public Image GetImage() { return null; }
    }
}

namespace bririlin.util { }
namespace bririlin.util.converter { }
namespace bririlin.common.nouser { }
namespace bririlin.unity.sound { }
namespace bririlin.midp.game { }
namespace bririlin.unity.io { }
namespace bririlin.unity.m3d3.unity { }
namespace bririlin.unity.m3d4.core { }
namespace bririlin.unity.m3d4.math3d { }
namespace bririlin.unity.net { }
namespace bririlin.unity.platform.Unity { }
