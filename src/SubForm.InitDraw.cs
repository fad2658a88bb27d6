using System;
using bririlin.unity.sound;
using bririlin.unity.form;
using bririlin.unity.ui;
using main;
using java.lang;
using java.io;
using surface;

namespace form{
public partial class SubForm : MyFormBase , JRunnable{
	
	public override bool  Init()
	{
		base.Init();
		
		apdat_ = AppData.GetInstance();
		canvas_ = Canvas.GetInstance();
		formMan_ = FormManager.GetInstance();
		
		canvas_.DecideKeyState();
		
		frame_ = 0;
		
		if(type_ == 3){
			// ジャンル選択
			menus_ = null;
			AddMenu(6, 1);
			AddMenu(0, 1);
		} else if(type_ == 4){
			// FWinディスク2を見ましたか?
			AddMenu(1, 1);	// はい
			AddMenu(2, 1);	// いいえ
			
			// もう見ない
			AddMenu(3, 1);
			AddMenu(5, 1);
		} else if(type_ == 6){
			// マニュアル説明文
			textLay_ = new TextLayout();
			textLay_.SetSize(146, 124);
			textLay_.SetLineSpace(6);
			textLay_.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
			textLay_.SetText(apdat_.manualTexts_[page_]);
			textLay_.Flush();
		} else if(type_ == TYPE_SAVE_MENU){
			int iSL0 = configData_[type_][0];
			int iSL1 = configData_[type_][1];
			SetSoftLabel(AppData.softLabels_[iSL0], AppData.softLabels_[iSL1],
				null, null);
			AddMenu(7, 1);
			AddMenu(8, 1);	// TGP
			AddMenu(9, 1);	// Man
		} else if(type_ == 5){
			// E125
		} else if(type_ == 9){
			if(GameForm.ModeForm == 9){
				value1_ = apdat_.save_.ints[3];
			}
		} else if(type_ == TYPE_TEST){
			
			// リスト作り
			GameForm.ListMax = 0;
			GameForm.StatusY = 0;
			GameForm.FormY = 0;
			// Fills the list with the indices 0 to 9.
			for(int i = 0; i < 10; i++){
				GameForm.List[GameForm.ListMax++] = i;
			}
		} else if(type_ == 7){
			InitDialog(LT("ゲームセーブ中"), string.Empty);
		}
		return true;
	}
	
	public override void Draw(Graphics g)
	{
		base.Draw(g);
		// 場所計算
		
		errorFunc_ = 1000;
		int iDX = x_;
		int iDY = y_;
		
		errorFunc_ = 1010;
		// Only when the game form is the lowest form does the per-type vertical offset from
		// configData_ column 2 apply.
		if(formMan_.GetForm(0) == apdat_.frmGame_){
			iDY += configData_[type_][2];
		}
		
		errorFunc_ = 1011;
		
		int iScale = 0;
		
		if((view_.GetGameWidth() > 240) ||
				(view_.GetGameHeight() > 240)){ 
			
			errorFunc_ = 1015;
			
			FormBase frm = formMan_.GetForm(0);
			int iLowerFormId = frm.GetId();
			errorFunc_ = 1020;
			if(iLowerFormId == 2 && IsMenu()){
				iScale = 1;
			} else {
				iScale = 3;
				// Centres a 240-pixel layout on a larger screen; for a 320x320 view this adds 40
				// to x and 34 to y, the extra 12 keeping room below.
				iDX += ((view_.GetGameWidth() - 240) / 2);
				iDY += ((view_.GetGameHeight() - 240 - 12) / 2);
			}
			
			errorFunc_ = 1030;
		}
		
		errorFunc_ = 1040;
		
 		bool isAndroid3 = (IApplication.GetProperty("Platform").IndexOf("Android 3") != -1); //Android3.0かどうか
 		bool isLandscape = IApplication.GetCurrentApp().IsSide();
		
		// Landscape screens other than Android 3 lift dialogs whose offset is exactly 3 back up by
		// 3 pixels.
		if(!isAndroid3 && isLandscape && configData_[type_][2] == 3){
			iDY -= 3;
		}
			
		errorFunc_ = 1070;
		FormBase frmTop = formMan_.GetTopForm();
		
		g.SetOrigin(iDX, iDY);
		errorFunc_ = 1080;
		try{
		_draw(g);
		}
		finally{
		g.SetOrigin(0, 0);
		if(touchInvalidTime_ != 0){
			// For 500 ms after touchInvalidTime_ is set, touches are cleared on every draw so a
			// tap that opened the window cannot also select in it.
			if(JSystem.CurrentTimeMillis() - touchInvalidTime_ < 500){
				GameView.GetInstance().ClearTouchComponent();
			}
		}
		}
	}
}
}
