using System;
using System.Runtime.CompilerServices;
using bririlin.unity.ui;
using form;

[assembly: InternalsVisibleTo("Game.Tests")]

namespace main {
	public static class Program {
		/// <summary>
		/// 最初の画面とセーブメニューを積みます。
		/// </summary>
		public static void Start() {
			AppData apdat = AppData.GetInstance();
			FormManager.GetInstance().Push(apdat.frmGame_);
			FormManager.GetInstance().Push(new SubForm(SubForm.TYPE_SAVE_MENU));
		}

		/// <summary>
		/// 最初の画面とセーブメニューを積んでウィンドウを開きます。
		/// </summary>
		[STAThread]
		static void Main() {
			Start();
			HostWindow.Run();
		}
	}
}
