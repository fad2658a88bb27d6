using System;
using System.Collections.Generic;

using bririlin.unity.ui;
using main;

namespace form {
	public partial class GameForm:MyFormBase {

		public const int PINCH_SCALE_PADDING = 20;
		public static int scale_ = 100;

		AppData apdat_;
		Canvas canvas_ = Canvas.GetInstance();
		SubForm dialog_;
		int frame_;
		int errorFunc_;
		internal bool touchSkip_;
		internal bool autoSave_;
		bool resetOffscreen_;
		string SoftLabelTemp1 = " ";
		string SoftLabelTemp2 = " ";
		int ModeFormZenkai = -1;
		int SoundBGM = 0;
		int[] DM_On = new int[] { 0, 0 };

		public GameForm() : base(2) {
		}

		public override bool Init() {
			base.Init();
			apdat_ = AppData.GetInstance();
			return true;
		}

		//☆☆☆☆ マップ ☆☆☆☆
		/// <summary>
		/// マスの中心のマップ座標。ミニマップ(1/7)で言えば (4(x-y), 2(x+y)+2) です。
		/// </summary>
		static int CellX(int x, int y) {
			return 28 * (x - y);
		}

		static int CellY(int x, int y) {
			return 14 * (x + y) + 14;
		}

		/// <summary>
		/// ポインタのあるマス。
		/// </summary>
		static void PointerCell(out int x, out int y) {
			float u = PointerX / 28f;
			float v = (PointerY - 14) / 14f;
			x = AppData.Clamp((int)Math.Round((u + v) / 2), 0, MapMaxX - 1);
			y = AppData.Clamp((int)Math.Round((v - u) / 2), 0, MapMaxY - 1);
		}

		/// <summary>
		/// カメラをポインタが真ん中に来るように動かします。
		/// </summary>
		internal static void LookAtPointer() {
			CameraX = PointerX - GetGameWidth() / 2;
			CameraY = PointerY - GetGameHeight() / 2;
		}

		/// <summary>
		/// マス x,y にある建物の番号。無ければ -1。
		/// </summary>
		static int BuildAt(int x, int y) {
			for (int j = 0; j < MapBuild; j++) {
				int bszx = (MapBuildSize[j] & 1);
				int bszy = ((MapBuildSize[j] >> 1) & 1);
				if (x >= MapBuildX[j] && x <= MapBuildX[j] + bszx && y >= MapBuildY[j] && y <= MapBuildY[j] + bszy) {
					return j;
				}
			}
			return -1;
		}

		void MainProcess(int frameCount) {
			KeyAnimeT++;
			// キーは一フレームに一度だけ
			if (frameCount != 0 || ModeForm != 0 || ModeMenu != 0) {
				return;
			}
			int x, y;
			PointerCell(out x, out y);
			int nx = x, ny = y;
			if (canvas_.CheckKeyPulse(KEY_LEFT)) nx--;
			if (canvas_.CheckKeyPulse(KEY_RIGHT)) nx++;
			if (canvas_.CheckKeyPulse(KEY_UP)) ny--;
			if (canvas_.CheckKeyPulse(KEY_DOWN)) ny++;
			nx = AppData.Clamp(nx, 0, MapMaxX - 1);
			ny = AppData.Clamp(ny, 0, MapMaxY - 1);
			if (nx != x || ny != y) {
				PointerX = CellX(nx, ny);
				PointerY = CellY(nx, ny);
				LookAtPointer();
			}
			if (canvas_.CheckKeyPulse(KEY_SELECT)) {
				int b = BuildAt(nx, ny);
				if (b >= 0) {
					KentikuIndex = BillKentiku[b];
					FormY = 0;
					ModeForm = 20;
				} else {
					MenuSubY = 0;
					MenuTime[0] = 0;
					ModeMenu = 1;
				}
			} else if (canvas_.CheckKeyPulse(KEY_SOFT1)) {
				Push(new SubForm(SubForm.TYPE_MAIN_MENU));
			} else if (canvas_.CheckKeyPulse(1 << 1)) {
				dialog_ = new SubForm(SubForm.TYPE_TEST);
				Push(dialog_);
			} else if (canvas_.CheckKeyPulse(1 << 2)) {
				StatusY = 0;
				FormY = 0;
				dialog_ = new SubForm(SubForm.TYPE_TEST2);
				Push(dialog_);
			}
		}

		/// <summary>
		/// 学校のマップ: マス、建物、ポインタ。
		/// </summary>
		void _draw(Graphics g) {
			g.SetColor(0x00160808);
			g.FillRect(0, 0, view_.GetGameWidth(), view_.GetGameHeight());
			for (int h = 0; h < MapMaxY; h++) {
				for (int i = 0; i < MapMaxX; i++) {
					int color = 0x00900030;
					if (MapIndex[i][h] == 1) color = 0x00bfbfbf; //通路
					if (MapIndex[i][h] == 2) color = 0x006cafff; //池
					DrawCell(g, i, h, color);
				}
			}
			for (int j = 0; j < MapBuild; j++) {
				if (MapBuildTypeSecond[j] == 0) continue;
				int mode = KentikuMode[BillKentiku[j]];
				int color = 0x00ffff00; //施設
				if (mode == 1) color = 0x00ff00ff; //教室
				if (mode == 5) color = 0x0024db00; //森林
				if (mode == 7) color = 0x00f06214; //校門
				int bszx = (MapBuildSize[j] & 1);
				int bszy = ((MapBuildSize[j] >> 1) & 1);
				for (int x = MapBuildX[j]; x <= MapBuildX[j] + bszx; x++) {
					for (int y = MapBuildY[j]; y <= MapBuildY[j] + bszy; y++) {
						DrawCell(g, x, y, color);
					}
				}
			}
			g.SetColor(255, 255, 255);
			g.DrawRect(ToScreenX(PointerX - 28), ToScreenY(PointerY - 14), 56 * scale_ / 100, 28 * scale_ / 100);
		}

		static int ToScreenX(int mx) {
			return (mx - CameraX) * scale_ / 100;
		}

		static int ToScreenY(int my) {
			return (my - CameraY) * scale_ / 100;
		}

		/// <summary>
		/// マスをひし形(7段)で塗ります。
		/// </summary>
		void DrawCell(Graphics g, int x, int y, int color) {
			int cx = ToScreenX(CellX(x, y));
			int cy = ToScreenY(CellY(x, y));
			int w = 56 * scale_ / 100;
			int hh = 28 * scale_ / 100;
			if (cx + w < 0 || cx - w > view_.GetGameWidth() || cy + hh < 0 || cy - hh > view_.GetGameHeight()) {
				return;
			}
			g.SetColor(color);
			for (int k = 0; k < 7; k++) {
				float bw = w * (7 - Math.Abs(2 * k - 6)) / 7f;
				g.FillRect(cx - bw / 2, cy - hh / 2f + hh * k / 7f, bw, hh / 7f + 1);
			}
		}

		//☆☆☆☆ ソフトキー ☆☆☆☆
		void SoftKeyChange() {
			if (ModeForm == 0 && ModeMenu == 0) {
				SoftLabelTemp1 = LT("ｼｽﾃﾑ");
				SoftLabelTemp2 = AppData.softLabels_[0];
			} else {
				SoftLabelTemp1 = AppData.softLabels_[0];
				SoftLabelTemp2 = AppData.softLabels_[3];
			}
		}

		//☆☆☆☆ 会話 ☆☆☆☆
		/// <summary>
		/// 会話ウィンドウを開きます。'/' でページ、'|' で行を分け、1ページ4行。
		/// n 0 は学校の秘書です。
		/// </summary>
		public void AddKaiwa(string line, int n) {
			Font f = LF("12");
			List<string> lines = new List<string>();
			foreach (string page in line.Split('/')) {
				List<string> pl = new List<string>();
				foreach (string l in page.Split('|')) {
					string s = "";
					foreach (char ch in l) {
						if (s.Length > 0 && f.StringWidthF(s + ch) > 140) {
							pl.Add(s);
							s = "";
						}
						s += ch;
					}
					pl.Add(s);
				}
				while (pl.Count % 4 != 0) {
					pl.Add("");
				}
				lines.AddRange(pl);
			}
			KaiwaLine = lines.ToArray();
			KaiwaPage = 0;
			KaiwaTime = 0;
			if (n == 0) {
				KaiwaName = LT("秘山ひしょ子");
				KaiwaFaceG = -2;
				KaiwaBodyG = -1;
			} else {
				KaiwaName = ZyuminName[(int)HumanZyumin[n]];
				KaiwaFaceG = (int)HumanFace[n];
				KaiwaBodyG = HumanBody(n);
			}
			ModeForm = 14;
		}

		//☆☆☆☆ 拡大率 ☆☆☆☆
		public void SetScale(int scale) {
			scale_ = scale;
		}

		public int GetScaleMin() {
			return 50;
		}

		public int GetScaleMax() {
			return 200;
		}

		/// <summary>
		/// 今の拡大率で画面に入るマップの幅。
		/// </summary>
		public static int GetGameWidth() {
			return GameView.GetInstance().GetGameWidth() * 100 / scale_;
		}

		public static int GetGameHeight() {
			return GameView.GetInstance().GetGameHeight() * 100 / scale_;
		}
	}
}
