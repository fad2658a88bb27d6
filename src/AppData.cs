using System;
using System.IO;
using bririlin.unity.ad;
using bririlin.unity.form;
using bririlin.unity.ui;
using form;

/// <summary>
/// アプリ全体のデータ: 最初の画面、セーブデータ、マニュアル、共通の画像。
/// </summary>
namespace main {
	public class AppData {

		/// <summary>
		/// セーブされる値。
		/// </summary>
		public class SaveData {
			public int[] ints = new int[16];
		}

		/// <summary>
		/// 共通の画像: seb[0] は矢印(0:上 1:右 2:下 3:左)のコマ。
		/// </summary>
		public class CommonResource {
			public Image img = new Image(32, 8);
			public Sprite[] seb = new Sprite[] {
				new Sprite(new int[][] { new int[] { 0, 0, 8, 8 }, new int[] { 8, 0, 8, 8 }, new int[] { 16, 0, 8, 8 }, new int[] { 24, 0, 8, 8 } })
			};
		}

		static AppData instance_;

		public static string[] softLabels_ = new string[] { "", "", "", "戻る" };

		public GameForm frmGame_;
		public SaveData save_ = new SaveData();
		public SaveData sysSave_ = new SaveData();
		public CommonResource resCom_ = new CommonResource();
		public HouseAd cmBanner_ = new HouseAd();
		public HouseAd cmIcon_ = new HouseAd();
		public int bgm_ = -1;
		public string[] manualTexts_ = new string[] {
			"▼操作<br>\u3000十字キーでカーソルを動かし、決定キーで選びます。<br>\u3000左ソフトキーでメニューを開き、右ソフトキーで戻ります。",
			"▼画面<br>\u3000マップで決定キーを押すとメニューが開きます。<br>\u3000建物の上で押すと施設情報が見れます。",
			""
		};

		AppData() {
			frmGame_ = new GameForm();
		}

		public static AppData GetInstance() {
			if (instance_ == null) {
				instance_ = new AppData();
			}
			return instance_;
		}

		public bool IsTopForm(FormBase form) {
			return FormManager.GetInstance().GetTopForm() == form;
		}

		public void DrawWindow(Graphics g, int w, int h, int kind, string title) {
			MyFormBase.DrawWindow(g, w, h, kind, title);
		}

		public void DrawBox(Graphics g, int x1, int y1, int x2, int y2) {
			MyFormBase.DrawBox(g, x1, y1, x2, y2);
		}

		/// <summary>
		/// 音を鳴らす装置は無いので曲の番号だけ覚えます。
		/// </summary>
		public void PlayBgm(int bgm) {
			bgm_ = bgm;
		}

		public static int Clamp(int v, int min, int max) {
			return Math.Max(min, Math.Min(max, v));
		}

		public static int ClampMin(int v, int min) {
			return Math.Max(min, v);
		}

		//☆☆☆☆ セーブ ☆☆☆☆
		/// <summary>
		/// セーブファイルの場所。環境変数 GAME_SAVE_DIR があればそのフォルダ。
		/// </summary>
		static string SavePath() {
			string dir = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
			if (string.IsNullOrEmpty(dir)) {
				dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "school");
			}
			return Path.Combine(dir, "save.dat");
		}

		public void SaveGame(bool auto) {
			string path = SavePath();
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			using (BinaryWriter w = new BinaryWriter(File.Create(path))) {
				foreach (SaveData d in new SaveData[] { save_, sysSave_ }) {
					w.Write(d.ints.Length);
					foreach (int v in d.ints) {
						w.Write(v);
					}
				}
			}
		}

		/// <summary>
		/// セーブデータを読みます。無ければ false。
		/// </summary>
		public bool LoadGame() {
			string path = SavePath();
			if (!File.Exists(path)) {
				return false;
			}
			using (BinaryReader r = new BinaryReader(File.OpenRead(path))) {
				foreach (SaveData d in new SaveData[] { save_, sysSave_ }) {
					d.ints = new int[r.ReadInt32()];
					for (int i = 0; i < d.ints.Length; i++) {
						d.ints[i] = r.ReadInt32();
					}
				}
			}
			return true;
		}

		public void DeleteGame() {
			File.Delete(SavePath());
		}

		/// <summary>
		/// 最初から: セーブされる値を新しいゲームのものにします。
		/// </summary>
		public void NewGame() {
			save_ = new SaveData();
		}
	}
}
