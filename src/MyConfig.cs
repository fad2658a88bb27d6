/// <summary>
/// このゲームの設定。
/// </summary>
namespace cfg {
	public static class MyConfig {
		/// <summary>
		/// iOS で動いているか。ここでは iOS ではありません。
		/// </summary>
		public static bool IsiOS() {
			return false;
		}
	}
}
