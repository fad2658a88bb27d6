// Stand-in for the framework's game view (bririlin.unity.ui.GameView), its touch types
// (bririlin.unity.surface) and the touch effect (surface.TouchEffect). It turns the host window's
// mouse into touches on the components that the forms add while they draw.
using System;
using System.Collections.Generic;
using bririlin.unity.form;
using bririlin.unity.surface;
using Effect = surface.TouchEffect;

namespace bririlin.unity.surface
{
    /// <summary>A touch: type 0 down, 8 drag, 5 click, 1 up; x, y, dx, dy in logical pixels.</summary>
    public class TouchEvent
    {
        public int type;
        public int x, y;
        public float dx, dy;
        public TouchComponent component;
    }

    /// <summary>A touch area added for one frame; no rectangle (w &lt; 0) covers the screen.</summary>
    public class TouchComponent
    {
        public int id, value;
        public int paintX, paintY, w = -1, h = -1;
        public TouchOption option;

        public bool Contains(int x, int y)
        {
            if (w < 0) return true;
            TouchOption o = option ?? TouchOption.Create();
            return x >= paintX - o.left && x < paintX + w + o.right && y >= paintY - o.top && y < paintY + h + o.bottom;
        }
    }

    /// <summary>How a touch area answers: margins, drag, scrollbar and extra values.</summary>
    public class TouchOption
    {
        internal int left, right, top, bottom;
        internal bool drag;
        internal int[] scroll;
        internal List<int> extend = new List<int>();

        public static TouchOption Create() { return new TouchOption(); }
        public static TouchOption Create(int kind) { return new TouchOption(); }

        /// <summary>A scrollbar over count rows of which visible show; base is the row touches' kind.</summary>
        public static TouchOption Create(int count, int visible, int baseValue) { return Create(new int[] { count, visible, baseValue }); }
        public static TouchOption Create(int[] scroll) { return new TouchOption { scroll = scroll }; }
        public static TouchOption Drag(int x, int y) { return new TouchOption { drag = true }; }

        public TouchOption Margin(int left, int right, int top, int bottom)
        {
            this.left = left; this.right = right; this.top = top; this.bottom = bottom;
            return this;
        }

        public TouchOption ExtendValues(int value) { extend.Add(value); return this; }
        public TouchOption Flag(int flags) { return this; }
    }
}

namespace surface
{
    /// <summary>A short flash over a touched component that slides by vx_ a frame.</summary>
    public class TouchEffect
    {
        public float vx_;
        internal float x_;
        internal int life_ = 6;
        internal TouchComponent component_;
    }
}

namespace bririlin.unity.ui
{
    /// <summary>The 240x320 portrait game screen and the touch areas of the current frame.</summary>
    public class GameView
    {
        public const int WIDTH = 240, HEIGHT = 320, SELECT = 1 << 20;
        static readonly GameView instance_ = new GameView();
        List<TouchComponent> components_ = new List<TouchComponent>();
        readonly List<Effect> effects_ = new List<Effect>();
        TouchComponent touched_;
        int firstTouchId_ = -1, lastX_, lastY_;

        public static GameView GetInstance() { return instance_; }

        public int GetGameWidth() { return WIDTH; }
        public int GetGameHeight() { return HEIGHT; }
        public int GetSideSoftWidth() { return 0; }

        static TouchComponent Add(TouchComponent c)
        {
            instance_.components_.Add(c);
            return c;
        }

        /// <summary>A tap anywhere confirms (SELECT).</summary>
        public static TouchComponent AddTouch(int id) { return AddTouch(id, 20, null); }
        public static TouchComponent AddTouch(int id, TouchOption option) { return AddTouch(id, 20, option); }
        public static TouchComponent AddTouch(int id, int value, TouchOption option)
        {
            return Add(new TouchComponent { id = id, value = value, option = option });
        }

        public static TouchComponent AddTouch(Graphics g, int id, int x, int y, int w, int h, int value)
        {
            return AddTouch(g, id, x, y, w, h, value, null);
        }

        public static TouchComponent AddTouch(Graphics g, int id, int x, int y, int w, int h, int value, TouchOption option)
        {
            return Add(new TouchComponent { id = id, value = value, option = option, paintX = x + g.GetOriginX(), paintY = y + g.GetOriginY(), w = w, h = h });
        }

        /// <summary>A touch area the size of a sprite frame.</summary>
        public static TouchComponent AddTouch(Graphics g, int id, int x, int y, Sprite sprite, int frame, int value)
        {
            return AddTouch(g, id, x, y, sprite, frame, value, null);
        }

        public static TouchComponent AddTouch(Graphics g, int id, int x, int y, Sprite sprite, int frame, int value, TouchOption option)
        {
            int[] f = sprite.GetFrame(frame);
            return AddTouch(g, id, x, y, f[2], f[3], value, option);
        }

        public void ClearTouchComponent()
        {
            components_ = new List<TouchComponent>();
        }

        /// <summary>The touch under way began on component id.</summary>
        public bool CheckFirstTouch(int id) { return firstTouchId_ == id; }

        public TouchComponent GetComponent(int id, int value)
        {
            return components_.Find(c => c.id == id && c.value == value);
        }

        public Effect AddEffect(int kind, int x, int y, int dir, TouchComponent c)
        {
            Effect e = new Effect { component_ = c };
            effects_.Add(e);
            return e;
        }

        /// <summary>Draws the running effects over their components.</summary>
        public void DrawEffects(Graphics g)
        {
            g.SetOrigin(0, 0);
            g.SetRenderMode(1, 96, 0);
            g.SetColor(255, 255, 255);
            foreach (Effect e in effects_)
            {
                e.x_ += e.vx_;
                TouchComponent c = e.component_;
                if (c.w < 0) g.FillRect(e.x_, 0, WIDTH, HEIGHT); else g.FillRect(c.paintX + e.x_, c.paintY, c.w, c.h);
            }
            g.SetRenderMode(0, 255, 0);
            effects_.RemoveAll(e => --e.life_ <= 0);
        }

        /// <summary>A mouse event from the host: 0 down, 8 move, 1 up, at logical x, y.</summary>
        public void Touch(int type, int x, int y)
        {
            FormBase form = FormManager.GetInstance().GetTopForm();
            if (form == null) return;
            if (type == 0)
            {
                touched_ = components_.FindLast(k => k.Contains(x, y));
                firstTouchId_ = touched_ == null ? -1 : touched_.id;
                lastX_ = x;
                lastY_ = y;
            }
            TouchComponent c = touched_;
            if (c == null) return;
            TouchEvent e = new TouchEvent { x = x, y = y, dx = x - lastX_, dy = y - lastY_, component = c };
            lastX_ = x;
            lastY_ = y;
            TouchOption o = c.option ?? TouchOption.Create();
            if (type != 1)
            {
                e.type = type;
                if (type == 0 || o.drag) form.OnTouchEvent(e);
                if (o.scroll != null) Scroll(form, c, y);
                return;
            }
            touched_ = null;
            e.type = 5;
            if (c.Contains(x, y) && form.OnTouchEvent(e) && o.scroll == null)
            {
                Apply(form, c.value);
                foreach (int v in o.extend) Apply(form, v);
            }
            e.type = 1;
            form.OnTouchEvent(e);
            firstTouchId_ = -1;
        }

        /// <summary>A key code, or a kind and an index: the index is chosen, or confirmed when it already is.</summary>
        static void Apply(FormBase form, int value)
        {
            if (value < 0x10000)
            {
                Canvas.GetInstance().KeyClick(1 << value);
                return;
            }
            int kind = value & unchecked((int)0xFFFF0000), index = value & 0xFFFF;
            if (form.GetTouchValue(kind, index) == index) Canvas.GetInstance().KeyClick(SELECT);
            else form.SetTouchValue(kind, index);
        }

        /// <summary>A scrollbar sets the first visible row from the touch's y.</summary>
        static void Scroll(FormBase form, TouchComponent c, int y)
        {
            int max = Math.Max(0, c.option.scroll[0] - c.option.scroll[1]);
            int pos = c.h <= 0 ? 0 : (y - c.paintY) * (max + 1) / c.h;
            form.SetTouchValue(0x40000, Math.Max(0, Math.Min(max, pos)));
        }
    }
}
