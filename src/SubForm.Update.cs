using bririlin.common.cfg;
using bririlin.unity.ui;
using java.lang;

namespace form{
public partial class SubForm : MyFormBase , JRunnable{

	// 本体がこのコードに無い描画です。
	partial void _draw1_1(Graphics g);
	partial void _draw1_2(Graphics g);
	partial void _draw2(Graphics g);
	partial void _draw2_1(Graphics g);
	partial void _draw2_2(Graphics g);
	partial void _draw2_3(Graphics g);
	partial void _draw3(Graphics g);

	public bool IsMenu()
	{
		return type_ == TYPE_MAIN_MENU || type_ == TYPE_SYSTEM_MENU || type_ == TYPE_SAVE_MENU;
	}

	/// <summary>
	/// This grows menus_ by one entry per call by copying into a new array. Each entry is {id,
	/// enabled}. A null menus_ counts as empty.
	/// </summary>
	void AddMenu(int id, int enabled)
	{
		int n = menus_ == null ? 0 : menus_.Length;
		int[][] m = new int[n + 1][];
		for(int i = 0; i < n; i++){
			m[i] = menus_[i];
		}
		m[n] = new int[]{ id, enabled };
		menus_ = m;
	}

	/// <summary>
	/// menus_ の項目を MENU_STR の名前で並べます。kind 1 はシステムメニューで右に寄ります。
	/// </summary>
	void DrawMenu(Graphics g, int kind)
	{
		// menus_ must not be null here. Each entry's id indexes MENU_STR. The x is 4 + 86 * kind,
		// so kind 0 gives 4 and kind 1 gives 90.
		string[] items = new string[menus_.Length];
		for(int i = 0; i < items.Length; i++){
			items[i] = LT(MENU_STR[menus_[i][0]]);
		}
		DrawMenu(g, items, 4 + 86 * kind, 24, select_);
	}

	/// <summary>
	/// 一行 26 ドットのメニューを画面の x,y に描きます(サブメニューの位置 TSubMenuX/Y と同じ座標)。
	/// 行のタッチは 0x00020000 | 行 で、二度目のタッチで決定します。
	/// </summary>
	void DrawMenu(Graphics g, string[] items, int x, int y, int selected)
	{
		// The origin is saved and cleared so that x and y are screen coordinates. It is restored
		// at the end.
		int now_x = g.GetOriginX();
		int now_y = g.GetOriginY();
		g.SetOrigin(0, 0);
		int w = 80;
		// 20 * 130 / 100 = 26, so four items make a box 3 + 4 * 26 = 107 high.
		int rowH = 20 * 130 / 100;
		g.SetColor(83, 54, 13);
		g.FillRect(x, y, w, 3 + items.Length * rowH);
		g.SetColor(254, 252, 208);
		g.FillRect(x + 1, y + 1, w - 2, 1 + items.Length * rowH);
		for(int i = 0; i < items.Length; i++){
			g.SetColor(60, 40, 10);
			if(i == selected){
				g.SetColor(210, 136, 32);
				g.FillRect(x + 2, y + 2 + rowH * i, w - 4, rowH - 1);
				g.SetColor(255, 255, 255);
			}
			g.DrawString(items[i], x + w / 2, y + 2 + rowH * i + 7, 2);
			// The low bits of the touch value carry the row index.
			GameView.AddTouch(g, 2, x + 2, y + 2 + rowH * i, w - 4, rowH - 1, 0x00020000 | i);
		}
		g.SetOrigin(now_x, now_y);
	}

	/// <summary>
	/// 保存のスレッド(TYPE_SAVE)。
	/// </summary>
	public void Run()
	{
		// This runs on the thread started by Update. Until saveState_ becomes 2, SELECT does not
		// close the form.
		apdat_.SaveGame(false);
		saveState_ = 2;
	}

	void Close()
	{
		formMan_.Pop();
	}

	bool Pulse(int key)
	{
		return canvas_.CheckKeyPulse(key);
	}

	/// <summary>
	/// ↑↓でカーソルを 0 から max-1 の中で動かします。
	/// </summary>
	int MoveY(int y, int max)
	{
		// The cursor stops at both ends and does not wrap. With max 0 or 1, y is returned
		// unchanged. UP and DOWN in the same frame cancel out.
		if(Pulse(KEY_UP) && y > 0){
			y--;
		}
		if(Pulse(KEY_DOWN) && y < max - 1){
			y++;
		}
		return y;
	}

	public override bool Update()
	{
		base.Update();
		untilActiveHide_ = false;
		frame_++;
		loopCounter_++;

		if(type_ == TYPE_DIALOG || type_ == TYPE_NO_MYMENU){
			if(Pulse(KEY_LEFT) && select_ > 0){
				select_--;
			}
			if(Pulse(KEY_RIGHT) && select_ < selectButtons_.Length - 1){
				select_++;
			}
			// SOFT2 closes without writing result_.
			if(Pulse(KEY_SELECT)){
				result_ = select_;
				Close();
			} else if(Pulse(KEY_SOFT2)){
				Close();
			}
		} else if(type_ == TYPE_TALK){
			if(Pulse(KEY_SELECT)){
				textIdx_++;
				if(textIdx_ >= textAry_.Length){
					Close();
				} else {
					textLay_.SetText(textAry_[textIdx_]);
				}
			}
		} else if(type_ == TYPE_SAVE){
			// th_ stays set after the first frame, so the save runs only once per form.
			if(th_ == null){
				saveState_ = 1;
				th_ = new JThread(this);
				th_.Start();
			}
			if(saveState_ == 2 && Pulse(KEY_SELECT)){
				Close();
			}
		} else if(type_ == TYPE_WAIT){
			// wait_ counts frames. A value of 0 or less closes the form on the first frame.
			wait_--;
			if(wait_ <= 0){
				Close();
			}
		} else if(type_ == TYPE_MAIN_MENU || type_ == TYPE_SYSTEM_MENU){
			UpdateMenu();
		} else if(type_ == TYPE_CONFIG){
			if(Pulse(KEY_SELECT) || Pulse(KEY_SOFT2)){
				Close();
			}
		} else if(type_ == TYPE_MANUAL){
			// n must be above 0, or the % below throws DivideByZeroException. Adding n - 1 steps
			// back with wrap: with n 5, page 0 becomes 4. LEFT wins if both keys are pressed.
			int n = apdat_.manualTexts_.Length;
			if(Pulse(KEY_LEFT) || Pulse(KEY_RIGHT)){
				page_ = (page_ + (Pulse(KEY_LEFT) ? n - 1 : 1)) % n;
				textLay_.SetText(apdat_.manualTexts_[page_]);
				textLay_.Flush();
			}
			if(Pulse(KEY_SOFT2)){
				Close();
			}
		} else if(type_ == TYPE_TEST){
			// StatusY is the row on screen (up to 5) and FormY is the scroll. UP moves the cursor
			// before scrolling. DOWN stops at row ListMax - 1.
			if(Pulse(KEY_UP)){
				if(GameForm.StatusY > 0){
					GameForm.StatusY--;
				} else if(GameForm.FormY > 0){
					GameForm.FormY--;
				}
			}
			if(Pulse(KEY_DOWN) && GameForm.StatusY + GameForm.FormY < GameForm.ListMax - 1){
				if(GameForm.StatusY < 5){
					GameForm.StatusY++;
				} else {
					GameForm.FormY++;
				}
			}
			if(Pulse(KEY_LEFT)){
				// Adding 2 then taking % 3 steps left with wrap: 0 becomes 2.
				GameForm.FormX = (GameForm.FormX + 2) % 3;
			}
			if(Pulse(KEY_RIGHT)){
				GameForm.FormX = (GameForm.FormX + 1) % 3;
			}
			UpdateListSelect();
		} else if(type_ == TYPE_TEST2){
			// FormY is a section here: section 0 has 3 rows and section 1 has 4. Moving past a
			// section's edge goes to the adjoining row of the other section.
			int rows = GameForm.FormY == 0 ? 3 : 4;
			if(Pulse(KEY_UP)){
				if(GameForm.StatusY > 0){
					GameForm.StatusY--;
				} else if(GameForm.FormY > 0){
					GameForm.FormY = 0;
					GameForm.StatusY = 2;
				}
			} else if(Pulse(KEY_DOWN)){
				if(GameForm.StatusY < rows - 1){
					GameForm.StatusY++;
				} else if(GameForm.FormY == 0){
					GameForm.FormY = 1;
					GameForm.StatusY = 0;
				}
			}
			if(GameForm.FormY == 0 && GameForm.StatusY >= 1){
				// Rows 1 and 2 of section 0 edit SetSeifukuIndex entries 0 and 1. LEFT stops at 0.
				if(Pulse(KEY_LEFT) && GameForm.SetSeifukuIndex[GameForm.StatusY - 1] > 0){
					GameForm.SetSeifukuIndex[GameForm.StatusY - 1]--;
				}
				if(Pulse(KEY_RIGHT)){
					GameForm.SetSeifukuIndex[GameForm.StatusY - 1]++;
				}
			}
			UpdateListSelect();
		} else if(type_ == TYPE_SAVE_MENU){
			GameForm.StatusY = MoveY(GameForm.StatusY, menus_.Length);
			select_ = GameForm.StatusY;
			if(Pulse(KEY_SELECT)){
				int id = menus_[GameForm.StatusY][0];
				if(id == MENU_CONTINUE){
					// If the load fails, a dialog is pushed over this menu and the menu stays
					// open. Delete does not close it either.
					if(apdat_.LoadGame()){
						Close();
					} else {
						Push(MakeDialog(LT("ロードできるデータ") + "<br>" + LT("がありません")));
					}
				} else if(id == MENU_NEWGAME){
					apdat_.NewGame();
					Close();
				} else if(id == MENU_DELETE){
					apdat_.DeleteGame();
				}
			}
		} else if(type_ == TYPE_DEFAULT){
			UpdateMode();
		}
		return true;
	}

	/// <summary>
	/// リストの選択行が決まったら答えて閉じます(TYPE_TEST、TYPE_TEST2)。
	/// </summary>
	void UpdateListSelect()
	{
		scrollValue_ = GameForm.FormY;
		select_ = GameForm.StatusY + scrollValue_;
		if(Pulse(KEY_SELECT)){
			result_ = select_;
			Close();
		}
	}

	/// <summary>
	/// TYPE_MAIN_MENU、TYPE_SYSTEM_MENU のメニュー。
	/// </summary>
	void UpdateMenu()
	{
		// dialog_ is set only by the exit entry below. A result of 0 (the first button) ends the
		// app. Any other result just drops the dialog.
		if(dialog_ != null){
			// ゲーム終了の確認から戻った
			if(dialog_.result_ == 0){
				IApplication.GetCurrentApp().Exit();
			}
			dialog_ = null;
		}
		select_ = MoveY(select_, menus_.Length);
		if(Pulse(KEY_SELECT)){
			int id = menus_[select_][0];
			if(id == MENU_SYSTEM){
				Push(new SubForm(TYPE_SYSTEM_MENU));
			} else if(id == MENU_INFO || id == MENU_TUTORIAL){
				SubForm manual = new SubForm(TYPE_MANUAL);
				// Info opens the last manual page, and the tutorial opens page 0.
				manual.page_ = id == MENU_INFO ? apdat_.manualTexts_.Length - 1 : 0;
				Push(manual);
			} else if(id == MENU_SAVE){
				Push(new SubForm(TYPE_SAVE));
			} else if(id == MENU_CONFIG){
				Push(new SubForm(TYPE_CONFIG));
			} else if(id == MENU_EXIT){
				dialog_ = MakeNoMymenu(LT("ゲームを終了します"));
				Push(dialog_);
			}
		} else if(Pulse(KEY_SOFT2)){
			Close();
		}
	}

	/// <summary>
	/// TYPE_DEFAULT: メインメニューと、その画面(ModeForm)。
	/// </summary>
	void UpdateMode()
	{
		if(GameForm.ModeForm == 0 && GameForm.ModeMenu == 1){
			GameForm.MenuSubY = MoveY(GameForm.MenuSubY, 6);
			if(Pulse(KEY_SELECT)){
				// Row r of the six-row main menu opens ModeForm modes[r]; for example, row 0 opens
				// 1.
				int[] modes = new int[]{ 1, 19, 0, 17, 16, 6 };
				OpenMode(modes[GameForm.MenuSubY]);
			} else if(Pulse(KEY_SOFT2)){
				GameForm.ModeMenu = 0;
			}
		} else if(GameForm.ModeForm == 1){
			UpdateBuildList();
		} else if(GameForm.ModeForm == 6){
			// With 5 rows, StatusY never reaches 5. Rows 1 and 3 do nothing here.
			int n = Config.DEBUG || cfg.MyConfig.IsiOS() ? 6 : 5;
			if(UpdateSubMenu(n)){
				if(GameForm.StatusY == 0){
					apdat_.SaveGame(false);
					ShowMessage(51);
				} else if(GameForm.StatusY == 2){
					GameForm.HelpX = 0;
					// ZenkaiForm 6 makes SOFT2 in help (7) come back to this menu.
					ZenkaiForm = 6;
					GameForm.ModeForm = 7;
				} else if(GameForm.StatusY == 4){
					ShowMessage(153);
				} else if(GameForm.StatusY == 5){
					ShowMessage(150);
				}
			}
		} else if(GameForm.ModeForm == 7){
			if(Pulse(KEY_LEFT)){
				// There are 27 help pages. Adding 26 steps back with wrap: 0 becomes 26.
				GameForm.HelpX = (GameForm.HelpX + 26) % 27;
			} else if(Pulse(KEY_RIGHT) || Pulse(KEY_SELECT)){
				GameForm.HelpX = (GameForm.HelpX + 1) % 27;
			} else if(Pulse(KEY_SOFT2)){
				GameForm.ModeForm = ZenkaiForm;
			}
		} else if(GameForm.ModeForm == 13){
			if(Pulse(KEY_LEFT)){
				GameForm.StatusX = (GameForm.StatusX + 2) % 3;
			} else if(Pulse(KEY_RIGHT)){
				GameForm.StatusX = (GameForm.StatusX + 1) % 3;
			} else if(Pulse(KEY_SOFT2)){
				GameForm.StatusY = 0;
				GameForm.ModeForm = 17;
			}
		} else if(GameForm.ModeForm == 14){
			if(Pulse(KEY_SELECT)){
				int p = GameForm.KaiwaPage * 4;
				int len = 0;
				for(int i = 0; i < 4; i++){
					len += GameForm.KaiwaLine[p + i].Length;
				}
				if(GameForm.KaiwaTime < len){
					GameForm.KaiwaTime = len;
				} else if(p + 4 < GameForm.KaiwaLine.Length){
					GameForm.KaiwaPage++;
					GameForm.KaiwaTime = 0;
				} else {
					GameForm.ModeForm = 0;
				}
			}
		} else if(GameForm.ModeForm == 15){
			// Captions 150 and up are yes/no questions. YesNoX 0 is the first choice and is
			// preselected by ShowMessage.
			if(GameForm.ModeCaption >= 150){
				if(Pulse(KEY_LEFT)){
					GameForm.YesNoX = 0;
				} else if(Pulse(KEY_RIGHT)){
					GameForm.YesNoX = 1;
				}
			}
			if(Pulse(KEY_SELECT)){
				GameForm.ModeForm = ZenkaiForm;
				if(GameForm.ModeCaption >= 150 && GameForm.YesNoX == 0){
					if(GameForm.ModeCaption == 150){
						IApplication.GetCurrentApp().Exit();
					} else if(GameForm.ModeCaption == 153){
						GameForm.ModeForm = 0;
						GameForm.ModeMenu = 0;
						GameForm.StatusY = 0;
						Close();
						Push(new SubForm(TYPE_SAVE_MENU));
						// Without this return, the check at the end would see ModeForm 0 and
						// ModeMenu 0 and call Close a second time.
						return;
					}
				}
			}
		} else if(GameForm.ModeForm == 16){
			if(Pulse(KEY_SELECT)){
				GameForm.LookAtPointer();
				GameForm.ModeForm = 0;
				GameForm.ModeMenu = 0;
			} else if(Pulse(KEY_SOFT2)){
				GameForm.ModeForm = 0;
			}
		} else if(GameForm.ModeForm == 17){
			// Screen 13 returns here with StatusY 0 on SOFT2.
			if(UpdateSubMenu(3) && GameForm.StatusY == 0){
				GameForm.StatusX = 0;
				GameForm.FormY = 0;
				GameForm.ModeForm = 13;
			}
		} else if(GameForm.ModeForm == 19){
			UpdateSubMenu(3);
		} else if(GameForm.ModeForm == 20){
			if(Pulse(KEY_SOFT2)){
				GameForm.ModeForm = 0;
			}
		}
		// This form closes only when both ModeForm and ModeMenu are 0, for example after SOFT2 in
		// the main menu.
		if(GameForm.ModeForm == 0 && GameForm.ModeMenu == 0){
			Close();
		}
	}

	/// <summary>
	/// メインメニューから画面を開きます。
	/// </summary>
	void OpenMode(int mode)
	{
		// Every screen opens with its cursors and scroll at the top.
		GameForm.StatusX = 0;
		GameForm.StatusY = 0;
		GameForm.FormY = 0;
		GameForm.FormPageNow = 0;
		GameForm.MenuTime[1] = 0;
		scrollValue_ = 0;
		select_ = 0;
		GameForm.ModeForm = mode;
	}

	void ShowMessage(int caption)
	{
		// ZenkaiForm remembers the current screen so that mode 15 can restore it on SELECT.
		GameForm.ModeCaption = caption;
		GameForm.YesNoX = 0;
		ZenkaiForm = GameForm.ModeForm;
		GameForm.ModeForm = 15;
	}

	/// <summary>
	/// サブメニュー(6、17、19): ↑↓で StatusY、右ソフトキーで閉じます。決定したら true。
	/// </summary>
	bool UpdateSubMenu(int n)
	{
		GameForm.StatusY = MoveY(GameForm.StatusY, n);
		select_ = GameForm.StatusY;
		// SOFT2 and SELECT pressed in the same frame both act.
		if(Pulse(KEY_SOFT2)){
			GameForm.ModeForm = 0;
		}
		return Pulse(KEY_SELECT);
	}

	/// <summary>
	/// 建築リスト: FormY 0 はタブの行、1 は二列のマス目。
	/// </summary>
	void UpdateBuildList()
	{
		if(GameForm.FormY == 0){
			int xo = 0;
			if(Pulse(KEY_LEFT)){
				xo = -1;
			} else if(Pulse(KEY_RIGHT)){
				xo = 1;
			} else if(Pulse(KEY_DOWN) && GameForm.ListMax > 0){
				GameForm.FormY = 1;
			}
			if(xo != 0){
				// The + 3 keeps the sum non-negative, because C# % keeps the sign of a negative
				// operand: 0 - 1 + 3 gives 2.
				GameForm.FormX = (GameForm.FormX + xo + 3) % 3;
				GameForm.StatusX = 0;
				GameForm.StatusY = 0;
				GameForm.FormPageNow = 0;
			}
		} else {
			if(Pulse(KEY_LEFT)){
				GameForm.StatusX = 0;
			} else if(Pulse(KEY_RIGHT)){
				GameForm.StatusX = 1;
			} else if(Pulse(KEY_UP)){
				if(GameForm.StatusY > 0){
					GameForm.StatusY--;
				} else if(GameForm.FormPageNow > 0){
					GameForm.FormPageNow--;
				} else {
					GameForm.FormY = 0;
				}
			} else if(Pulse(KEY_DOWN) && (GameForm.FormPageNow + GameForm.StatusY + 1) * 2 < GameForm.ListMax){
				if(GameForm.StatusY < 2){
					GameForm.StatusY++;
				} else if(GameForm.FormPageNow < GameForm.FormPageMax){
					GameForm.FormPageNow++;
				}
			}
		}
		scrollValue_ = GameForm.FormPageNow;
		// On page 1, row 2, column 1, this gives (2 + 1) * 2 + 1 = 7.
		select_ = (GameForm.StatusY + scrollValue_) * 2 + GameForm.StatusX;
		if(Pulse(KEY_SOFT2)){
			GameForm.ModeForm = 0;
		}
	}
}
}
