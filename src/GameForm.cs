/*
 * Runs one game frame and draws it. Update forces a system-save value to 1 when
 * Config.TRIAL_VERSION is set. It then picks how many times to run _update: two in the fast mode,
 * 60 or 400 while debug keys are held, and one after a skip. A pending autosave follows, once.
 * _update turns a closed dialog's answer into a message dialog, plays BGM, advances frame_ and
 * runs MainProcess, then refreshes soft labels. When a form or menu mode is set, it pushes a
 * SubForm. Draw clamps scale_ before drawing.
 */
using System;

using bririlin.util;
using bririlin.util.converter;
using bririlin.unity;
using bririlin.unity.ui;
using bririlin.unity.form;
using bririlin.unity.util;
using bririlin.common.cfg;
using bririlin.common.nouser;

/// <summary>
/// 最初の画面に当該する Form です。
/// </summary>
namespace form {
	public partial class GameForm:MyFormBase {

		//☆☆☆☆ update ☆☆☆☆
		override public bool Update() {
			base.Update();

			if(Config.TRIAL_VERSION &&
					apdat_.sysSave_.ints[16-4]!=1 ){// システムセーブ(16番目)を復元
				apdat_.sysSave_.ints [16 - 4] = 1;
			}
			int loopmax = 1;
			// Two passes run only when ModeForm and ModeMenu are both 0 and save_.ints[1] is 1.
			// Otherwise there is one pass per frame.
			if( ModeForm == 0 && ModeMenu == 0 &&
				apdat_.save_.ints[1]==1
			){
				// 画面描画等を連続して回してスピードアップをはかる
				loopmax = 2;
			}
			if (Config.DEBUG && canvas_.CheckKeyState(16) ){
				ModeFormZenkai = -1;
				loopmax = 60;
				// デバッグ中はキー入力で60倍速
				// さらに別のキーで400倍速
				if (canvas_.CheckKeyState(32) ){
					loopmax = 400;
				}
			}
			// スキップ中の場合は1回だけ回す
			bool nowSkipped = touchSkip_;
			// touchSkip_ is read and cleared before the loop, so a skip limits only this frame to
			// one pass. It overrides the 2, 60 or 400 chosen above.
			touchSkip_ = false;
			if( nowSkipped ){
				loopmax = 1;
			}

			// k is passed on as frameCount: 0 on the first pass, then 1, 2 and so on.
			for( int k = 0 ; k < loopmax ; k++ ){
				_update( k );
			}
			// オートセーブ実行をここで
			if( autoSave_ ){
				apdat_.SaveGame( true );
				autoSave_ = false;
			}
			return true;
		}

		bool _update( int frameCount ){
			if( Canvas.GetInstance().CheckKeyPulse( 256 ) ){
				AddKaiwa( LT("なんと＜0＞に|＜1＞の事務局から招待状が届いたようです!!"), 0 );
			}

			VIEW_W = view_.GetGameWidth();
			VIEW_H = view_.GetGameHeight();

			// A dialog result is used once: dialog_ is nulled before the push. A result of 0 shows
			// the "yes" message and any other value the "no" message. The rest of this pass is
			// skipped.
			if (dialog_ != null) {
				int x = dialog_.result_;
				dialog_ = null;
				if (x == 0) {
					return Push (SubForm.MakeDialog (LT ("『はい』が選ばれました")));
				} else {
					return Push (SubForm.MakeDialog (LT ("『いいえ』が選ばれました")));
				}
			}

			apdat_.PlayBgm (SoundBGM);
			// The modulo wraps the counter to 0 where frame_ + 1 reaches int.MaxValue.
			frame_ = (frame_ + 1) % int.MaxValue;

			// Exceptions are swallowed so the soft labels below still update. They are logged,
			// with errorFunc_, only when Config.PRINT is set.
			try {
				MainProcess( frameCount );
			}catch(Exception e) {
				// ついでに共通のエラー処理。
				if( Config.PRINT ){
					Log.Info( "GameForm_update \n" + errorFunc_ + " " + e.ToString() );
				}
			}

			SoftKeyChange ();
			SetSoftLabel( SoftLabelTemp1, SoftLabelTemp2 );

			canvas_.UpdateSoftLabel();

			// Both labels are blanked before a default SubForm is pushed. Update ignores this
			// return value.
			if( ModeForm != 0 || ModeMenu != 0 ){
				SoftLabelTemp1 = " ";
				SoftLabelTemp2 = " ";
				return Push( new SubForm( SubForm.TYPE_DEFAULT ) );
			}
			return true;
		}
		//☆☆☆☆ draw ☆☆☆☆
		override public void Draw(Graphics g){
			base.Draw(g);
			VIEW_W = view_.GetGameWidth();
			VIEW_H = view_.GetGameHeight();

			// The upper limit allows PINCH_SCALE_PADDING beyond GetScaleMax(). SetScale is only
			// called when the value actually changes.
			int scale = main.AppData.Clamp( scale_, GetScaleMin(), GetScaleMax() + PINCH_SCALE_PADDING );
			// The scale may exceed GetScaleMax() by up to PINCH_SCALE_PADDING.
			if( scale != scale_ ){
				SetScale( scale );
			}
			_draw(g);

			if( Config.DEBUG_CMD ){
				if( DM_On[0] == 1 ) g.SetColor(30,30,255);
				if( DM_On[1] == 1 ) g.SetColor(30,30,255);
			}
		}

		//☆☆☆☆ works ☆☆☆☆
		/// <summary>
		/// オフスクリーンを解放したので再度確保するように指示する。
		/// </summary>
		public void ResetOffscreen(){
			// This only sets resetOffscreen_.
			resetOffscreen_ = true;
		}

		public void ResetOffscreenImage(){
		}

		/// <summary>
		/// Debug overlay: white ticks and labels at y 0, 240 and the bottom edge, then scale_ and
		/// both size pairs in blue at the right edge.
		/// </summary>
		public void _drawOrigin(Graphics g){
			g.SetColor( 255, 255, 255 );
			g.FillRect(0, 0, 12, 1);
			g.DrawString("0", 16, 0 );
			g.FillRect(0, 240, 12, 1);
			g.DrawString("240", 16, 240 );
			g.FillRect(0, view_.GetGameHeight()-1, 12, 1);
			g.DrawString("view_.getGameHeight()-1", 16, view_.GetGameHeight(), 64 );
			g.FillRect(view_.GetGameWidth()-12, GetGameHeight()-1, 12, 1);
			g.DrawString("getGameHeight()-1",view_.GetGameWidth(), GetGameHeight(), 68 );

			g.SetColor( 0, 0, 255 );
			g.DrawString("" + scale_ + "%",view_.GetGameWidth(), 36, 4 );
			g.SetColor( 0, 0, 255 );
			g.DrawString("getGameWidth() " + GetGameWidth() + ","  + GetGameHeight() , view_.GetGameWidth(), 81, 4 );
			g.DrawString("VIEW_W, VIEW_H " + VIEW_W + ","  + VIEW_H , view_.GetGameWidth(), 96, 4 );
		}
	}
}
