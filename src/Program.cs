using System;
using bririlin.unity.ui;
using form;

namespace main {
	static class Program {
		/// <summary>
		/// 最初の画面とセーブメニューを積んでウィンドウを開きます。
		/// </summary>
		[STAThread]
		static void Main() {
			AppData apdat = AppData.GetInstance();
			FormManager.GetInstance().Push(apdat.frmGame_);
			FormManager.GetInstance().Push(new SubForm(SubForm.TYPE_SAVE_MENU));
			HostWindow.Run();
		}
	}
}
