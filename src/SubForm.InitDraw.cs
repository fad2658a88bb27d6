/*
 * Sets up a sub-form and draws it. Init fetches the shared app, canvas and form-manager instances,
 * then builds content for the current type_: menu entries, manual text layout, soft labels, a test
 * list or a save dialog. Draw offsets the form, centres it on screens larger than 240 pixels, then
 * calls _draw with the graphics origin moved, restoring it afterwards.
 */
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
		
		if(type_ == TYPE_MAIN_MENU){
			menus_ = null;
			AddMenu(MENU_INFO, 1);
			AddMenu(MENU_SYSTEM, 1);
		} else if(type_ == TYPE_SYSTEM_MENU){
			AddMenu(MENU_SAVE, 1);
			AddMenu(MENU_CONFIG, 1);
			
			AddMenu(MENU_TUTORIAL, 1);
			AddMenu(MENU_EXIT, 1);
		} else if(type_ == TYPE_MANUAL){
			// マニュアル説明文
			textLay_ = new TextLayout();
			textLay_.SetSize(146, 124);
			textLay_.SetLineSpace(6);
			textLay_.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
			textLay_.SetText(apdat_.manualTexts_[page_]);
			textLay_.Flush();
		} else if(type_ == TYPE_SAVE_MENU){
			// Each configData_ row holds soft-label indices at positions 0 and 1; Draw reads
			// position 2 as a vertical offset.
			int iSL0 = configData_[type_][0];
			int iSL1 = configData_[type_][1];
			SetSoftLabel(AppData.softLabels_[iSL0], AppData.softLabels_[iSL1],
				null, null);
			AddMenu(MENU_CONTINUE, 1);
			AddMenu(MENU_NEWGAME, 1);
			AddMenu(MENU_DELETE, 1);
		} else if(type_ == TYPE_CONFIG){
		} else if(type_ == TYPE_DEFAULT){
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
				// The post-increment leaves ListMax at 10 after the loop.
				GameForm.List[GameForm.ListMax++] = i;
			}
		} else if(type_ == TYPE_SAVE){
			InitDialog(LT("ゲームセーブ中"), string.Empty);
		}
		return true;
	}
	
	public override void Draw(Graphics g)
	{
		base.Draw(g);
		// 場所計算
		
		errorFunc_ = 1000;
		// The errorFunc_ values record how far Draw got before any failure.
		int iDX = x_;
		int iDY = y_;
		
		errorFunc_ = 1010;
		// The configured vertical offset applies only while the bottom form is the game form.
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
			// A menu over form id 2 is not centred.
			if(iLowerFormId == 2 && IsMenu()){
				iScale = 1;
			} else {
				iScale = 3;
				// For a 480x480 game: iDX grows by 120 and iDY by (480-240-12)/2 = 114, which
				// keeps 12 pixels out of the vertical centring.
				iDX += ((view_.GetGameWidth() - 240) / 2);
				iDY += ((view_.GetGameHeight() - 240 - 12) / 2);
			}
			
			errorFunc_ = 1030;
		}
		
		errorFunc_ = 1040;
		
 		bool isAndroid3 = (IApplication.GetProperty("Platform").IndexOf("Android 3") != -1); //Android3.0かどうか
 		bool isLandscape = IApplication.GetCurrentApp().IsSide();
		
		// Applies only in landscape, on platforms other than Android 3, when the configured offset
		// is 3.
		if(!isAndroid3 && isLandscape && configData_[type_][2] == 3){
			iDY -= 3;
		}
			
		errorFunc_ = 1070;
		
		g.SetOrigin(iDX, iDY);
		errorFunc_ = 1080;
		try{
		_draw(g);
		}
		finally{
		g.SetOrigin(0, 0);
		if(touchInvalidTime_ != 0){
			if(JSystem.CurrentTimeMillis() - touchInvalidTime_ < 500){
				GameView.GetInstance().ClearTouchComponent();
			}
		}
		}
	}
}
}
