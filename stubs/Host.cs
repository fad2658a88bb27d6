// Stand-in for the engine's player that hosts the game: a Windows Forms window that runs the
// frame loop 30 times a second, shows the 240x320 frame at 2x with the soft-key labels under it,
// and turns the keyboard and the mouse into the framework's keys and touches.
using System;
using System.Windows.Forms;
using SD = System.Drawing;

namespace bririlin.unity.ui
{
    public class HostWindow : System.Windows.Forms.Form
    {
        const int ZOOM = 2, LABEL_H = 24;
        readonly SD.Bitmap frame_ = new SD.Bitmap(GameView.WIDTH, GameView.HEIGHT);
        readonly SD.Font labelFont_ = new SD.Font("IPAGothic", 16, SD.GraphicsUnit.Pixel);
        readonly Timer timer_ = new Timer { Interval = 1000 / 30 };
        bool down_;

        HostWindow()
        {
            Text = "School";
            ClientSize = new SD.Size(GameView.WIDTH * ZOOM, GameView.HEIGHT * ZOOM + LABEL_H);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            DoubleBuffered = true;
            timer_.Tick += (s, e) => Tick();
            timer_.Start();
        }

        public static void Run()
        {
            Application.Run(new HostWindow());
        }

        /// <summary>One frame: keys, the top form's update, then every form drawn, bottom first.</summary>
        public static void Frame(Graphics g)
        {
            Canvas.GetInstance().LatchKeys();
            FormManager.GetInstance().Update();
            GameView.GetInstance().ClearTouchComponent();
            FormManager.GetInstance().Draw(g);
            GameView.GetInstance().DrawEffects(g);
        }

        void Tick()
        {
            using (SD.Graphics sg = SD.Graphics.FromImage(frame_))
            {
                sg.Clear(SD.Color.Black);
                Frame(new Graphics(sg));
            }
            if (IApplication.GetCurrentApp().Finished || FormManager.GetInstance().GetTopForm() == null) Close();
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            SD.Graphics g = e.Graphics;
            g.InterpolationMode = SD.Drawing2D.InterpolationMode.NearestNeighbor;
            g.PixelOffsetMode = SD.Drawing2D.PixelOffsetMode.Half;
            g.DrawImage(frame_, 0, 0, GameView.WIDTH * ZOOM, GameView.HEIGHT * ZOOM);
            int y = GameView.HEIGHT * ZOOM;
            g.FillRectangle(SD.Brushes.Black, 0, y, ClientSize.Width, LABEL_H);
            Canvas c = Canvas.GetInstance();
            g.DrawString(c.GetSoftLabel(0), labelFont_, SD.Brushes.White, 4, y + 2);
            float w = g.MeasureString(c.GetSoftLabel(1), labelFont_).Width;
            g.DrawString(c.GetSoftLabel(1), labelFont_, SD.Brushes.White, ClientSize.Width - w - 4, y + 2);
        }

        /// <summary>The key code: 0-9 digits, 16-19 arrows, 20 SELECT, 21 SOFT1, 22 SOFT2; -1 none.</summary>
        static int Code(Keys k)
        {
            if (k >= Keys.D0 && k <= Keys.D9) return k - Keys.D0;
            if (k >= Keys.NumPad0 && k <= Keys.NumPad9) return k - Keys.NumPad0;
            switch (k)
            {
                case Keys.Left: return 16;
                case Keys.Up: return 17;
                case Keys.Right: return 18;
                case Keys.Down: return 19;
                case Keys.Enter: return 20;
                case Keys.F1: return 21;
                case Keys.F2:
                case Keys.Escape: return 22;
            }
            return -1;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            int code = Code(keyData & Keys.KeyCode);
            if (code < 0) return base.ProcessCmdKey(ref msg, keyData);
            Canvas.GetInstance().SetKey(1 << code, true);
            return true;
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            int code = Code(e.KeyCode);
            if (code >= 0) Canvas.GetInstance().SetKey(1 << code, false);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            down_ = true;
            GameView.GetInstance().Touch(0, e.X / ZOOM, e.Y / ZOOM);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (down_) GameView.GetInstance().Touch(8, e.X / ZOOM, e.Y / ZOOM);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            down_ = false;
            GameView.GetInstance().Touch(1, e.X / ZOOM, e.Y / ZOOM);
        }
    }
}
