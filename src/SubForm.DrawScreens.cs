/*
 * Draws one of several game screens into g, chosen by ModeForm: the multi-page school panel (13),
 * a conversation window that reveals text over successive draws (14), a message box picked by
 * ModeCaption (15), the map view with a cached mini map (16), two three-item submenus (17, 19) and
 * the facility window frame (20). Each screen registers its tap and drag regions through
 * GameView.AddTouch while it draws. Drawing also changes state: KaiwaTime advances, GameForm.List,
 * ListMax, scrollValue_ and select_ are rebuilt, and miniMap is created on first use.
 */
using bririlin;
using bririlin.unity;
using bririlin.unity.graphics;
using bririlin.unity.ui;
using bririlin.unity.surface;
using bririlin.unity.util;
using java.lang;
using static java.lang.StringEx;

namespace form
{
public partial class SubForm : MyFormBase, JRunnable {
	/// <summary>
	/// Each block tests ModeForm on its own, so only the matching screen is drawn. The width and
	/// scale values before the map block are computed on every call.
	/// </summary>
	void _draw1_3(Graphics g) {
	//■シーン13：学校
	if (ModeForm==13) {
		// The title's page counter is StatusX+1, shown out of 3.
		DrawWindow(g,220,170,11,LT("学校情報")+" "+(StatusX+1)+"/3");
		DrawBox(g,17,85,219,195);
		// KeyAnimeT/4%3 cycles 0, 1, 2, so every four ticks the left arrow steps up to 2 px left
		// and the right arrow up to 2 px right.
		GameView.AddTouch(g, 1, 30-KeyAnimeT/4%3,53, apdat_.resCom_.seb[ 0],3, 16);
		GameView.AddTouch(g, 1, 206+KeyAnimeT/4%3,53, apdat_.resCom_.seb[ 0],1, 18);
		if (StatusX==0) {
			//基本情報
			GameView.AddTouch(g, 12, 219,86, 3,106, 0x00100000, TouchOption.Create(1,1,0));
			g.DrawImage(imgMain, 23,50+18, 38,68, 19,16);
			g.SetColor(30,30,30);
			// Integer division: TimeDay 0 to 47 gives 1, and TimeDay 100 gives 100/48+1 = 3.
			g.DrawString(LT("創立 <0>年", TimeDay/48+1), 212,70, 4);
			if (SchoolStar<=4) {
				for (int i=0; i<4; i++)
					g.DrawImage(imgFuki, 148+12*i,99, 159,13, 11,10);
				for (int i=0; i<SchoolStar; i++)
					g.DrawImage(imgFuki, 148+12*i,99, 170,13, 11,10);
			}
			else {//超満員
				for (int i=0; i<5; i++) {
					g.DrawImage(imgFuki, 148+12*i-6,99, 159,13, 11,10);
					g.DrawImage(imgFuki, 148+12*i-6,99, 170,13, 11,10);
				}
			}
			for (int i=0; i<5; i++) {
				g.DrawImage(imgDataIcon, 72+29*i,140, 23*i,33, 23,12);
				// Index [0] holds the latest subject score and [1] the previous one. The
				// difference is drawn only when both are positive; for example, 72 against 65
				// draws 7.
				DrawYen(g, 92+29*i,158, SchoolKamokuTest[i][0], 0, 1,1);
				if (SchoolKamokuTest[i][1]>0&&SchoolKamokuTest[i][0]>0) {
					int n=SchoolKamokuTest[i][0]-SchoolKamokuTest[i][1];
					if (n>0) DrawYen(g, 92+29*i,158+17, n, 2, 1,1);
					else if (n<0) DrawYen(g, 92+29*i,158+17, n, 2, 1,1);
					else DrawYen(g, 92+29*i,158+17, n, 2, 1,1);
				}
			}
			g.SetColor(60,100,200);
			g.DrawString(SchoolName, 48,70);
			g.DrawString(LT("規模"), 28,97);
			g.DrawString(LT("毎月の授業料 <0>人 ×", SchoolHumanMax[0]), 28,117);
			g.DrawString(LT("平均点"), 28,156);
			g.DrawString(LT("前回比"), 28,173);
			g.SetColor(30,30,30);
			g.DrawString(LT(StarName[SchoolStar-1]), 100,97, 2);
			g.DrawString(YEN(SchoolGessya()), 212,117, 4);
			g.SetColor(60,100,200); g.DrawString(LT("人気ｽﾎﾟｯﾄ"), 24,198); g.DrawString(LT("就職進学率"), 122,198);
			// Counts the SenmonPointList entries above zero among the first SenmonMax and passes
			// that count to LT.
			int sdCnt=0;
			for (int i=0; i<SenmonMax; i++) {
				if (SenmonPointList[i]>0) sdCnt ++;
			}
			// A SchoolSingakuPer of zero or below draws "--" at x 212 instead of a percentage at x
			// 216.
			g.SetColor(30,30,30); g.DrawString(LT("", sdCnt), 110,198, 4); if (SchoolSingakuPer<=0) g.DrawString(LT("--")+" ",212,198, 4); else g.DrawString(SchoolSingakuPer+"%",216,198, 4);
		}
		else if (StatusX==1) {
			//発展情報
			DrawNinki(g,0);
		}
		else if (StatusX == 20) { //試験の結果
			GameView.AddTouch(g, 12, 219,86, 3,106, 0x00100000, TouchOption.Create(1,1,0));
			g.SetColor(60,100,200);
			g.DrawString(LT("試験の結果"),38,70);
			g.DrawString(LT("前回比"),202,70,4);
			for (int i=0; i<5; i++) {
				g.SetColor(60,100,200); g.DrawString(LT(KamokuName[i]), 38,111+18*i-12);
				g.SetColor(30,30,30);
				// A score of 0 counts as no result and draws the placeholder text instead of a
				// number.
				if (SchoolKamokuTest[i][0]==0) g.DrawString(LT("--点"), 104,111+18*i-12, 4);
				else g.DrawString(LT("<0>点", SchoolKamokuTest[i][0]), 104,111+18*i-12, 4);
				// The bar is a 51 px track plus a 1 px cap at x 161. The fill width is
				// score*52/101: 100 gives 51 px, exactly filling the track, and 50 gives 25 px.
				g.DrawImage(imgMain, 110,111+18*i-9, 131,107, 51,8);
				g.DrawImage(imgMain, 161,111+18*i-9, 131,107, 1,8);
				g.DrawImage(imgMain, 110,111+18*i-9, 131,115, SchoolKamokuTest[i][0]*52/101,7);
				if (SchoolKamokuTest[i][1]>0&&SchoolKamokuTest[i][0]>0) {
					// A positive difference is drawn blue with an explicit "+", a negative one red
					// with the number's own minus sign, and zero dark grey. If either score is 0,
					// the placeholder is drawn instead.
					if (SchoolKamokuTest[i][0]-SchoolKamokuTest[i][1]>0) { g.SetColor(30,30,255); g.DrawString("+"+ LT("<0>点", SchoolKamokuTest[i][0]-SchoolKamokuTest[i][1]), 202,111+18*i-12, 4); }
					else if (SchoolKamokuTest[i][0]-SchoolKamokuTest[i][1]<0) { g.SetColor(255,30,30); g.DrawString(LT("<0>点", SchoolKamokuTest[i][0]-SchoolKamokuTest[i][1]), 202,111+18*i-12, 4); }
					else { g.SetColor(30,30,30); g.DrawString(LT("<0>点", SchoolKamokuTest[i][0]-SchoolKamokuTest[i][1]), 202,111+18*i-12, 4); }
				}
				else { g.SetColor(30,30,30); g.DrawString(LT("--点"), 202,111+18*i-12, 4); }
			}
			g.SetColor(159,189,255); g.FillRect(52,50+147, 136,14);
			// The arrow on the highlighted strip moves 0 to 2 px, stepping every six ticks.
			g.DrawImage(imgMain,183+KeyAnimeT/6%3,50+151, 66,0, 16,10);
			g.SetColor(30,30,30); g.DrawString(LT("過去の試験結果を表示"),120,50+148, 2);
		}
		else if (StatusX == 2) { //卒業生
			// The graduate list is rebuilt on every draw. It takes each DreamMax index whose
			// DreamPoint is nonzero, DreamEnabled is at least 2 and DreamSyurui is at most 1.
			// GameForm.List must hold at least DreamMax entries.
			ListMax=0;
			for (int i=0; i<DreamMax; i++) {
				if (DreamPoint[i]!=0 && DreamEnabled[i]>=2 && DreamSyurui[i]<=1) GameForm.List[ListMax++] = i;
			}
			DrawBox(g,17,85,219,195);
			// Resyncs the selection when the visible row or the scroll has changed, so select_
			// holds the absolute row. For example, FormY 3 and StatusY 2 give select_ 5.
			if (StatusY!=select_-scrollValue_ || FormY!=scrollValue_) { scrollValue_=FormY; select_=StatusY+scrollValue_; }
			// Registers a list of ListMax rows with six visible at a time.
			GameView.AddTouch(g, 12, 219,86, 3,107, 0x00040000, TouchOption.Create(ListMax,6,0x00020000).Flag(4));
			g.SetColor(60,100,200); g.DrawString(LT("進路"), 28,70); g.DrawString(LT("年収"), 136,70,4); g.DrawString(LT("志望"), 176,70,4); g.DrawString(LT("卒業"), 212,70,4);
			// Tallies enabled humans with HumanSyurui 0 by their HumanDream index. Each HumanDream
			// value must lie within 0 to DreamMax-1.
			int[] cnt = new int[DreamMax]; for (int i=0; i<HumanMax; i++) { if (HumanEnabled[i]>0 && HumanSyurui[i]==0) cnt[(int)HumanDream[i]]++; }
			for (int i=0; i<6; i++) {
				// With no graduates, this message is drawn once per loop pass at the same spot,
				// and no rows follow.
				g.SetColor(30,30,30); if (ListMax==0) g.DrawString(LT("まだ卒業生はいません"), 120,50+44, 2);
				//さらっと全表示
				if (FormY+i<ListMax) {
					g.SetColor(60,100,200); g.DrawString(YEN("万", DreamNenpo[List[FormY+i]]), 138,106+16*i-12, 4);
					g.SetColor(30,30,30); g.DrawString(DreamName[List[FormY+i]], 28,106+16*i-12);
					g.DrawString(LT("<0>人", cnt[List[FormY+i]]), 176,106+16*i-12, 4);
					g.DrawString(LT("<0>人", DreamOB[List[FormY+i]]), 212,106+16*i-12, 4);
				}
			}
			// In C#, string == compares content. For en-US, the kind count is laid out in a 45x12
			// box at x 81; other languages draw it at x 98 and move the total label to x 112.
			if (Language.GetLanguageCode()=="en-US") {
				g.SetColor(60,100,200); g.DrawString(LT("発見"), 26,198);
				g.DrawString(LT("卒業生累計"), 132,198);
				g.SetColor(30,30,30); TextLayout.Draw(g, LT("<0>種類", ListMax), 81,197, 45,12, g.GetColor(), 0, 64+4);
				g.DrawString(LT("<0>人",SchoolSotugyoMax),214,198, 4);
			} else {
				g.SetColor(60,100,200); g.DrawString(LT("発見"), 26,198);
				g.DrawString(LT("卒業生累計"), 112,198);
				g.SetColor(30,30,30); g.DrawString(LT("<0>種類", ListMax), 98,198, 4);
				g.DrawString(LT("<0>人",SchoolSotugyoMax),214,198, 4);
			}
		}
	}

	//■シーン14：会話
	if (ModeForm==14) {
		// Each page is four consecutive KaiwaLine entries starting at KaiwaPage*4, so KaiwaLine
		// needs at least KaiwaPage*4+4 entries.
		int iTalkPageNum=4;
		// KaiwaTime grows by three characters per draw and is then clamped to the page's total
		// length. With a total of 10 it runs 0, 3, 6, 9, 12 and is clamped to 10.
		if (KaiwaTime<Length(KaiwaLine[KaiwaPage*iTalkPageNum+0]+KaiwaLine[KaiwaPage*iTalkPageNum+1]+KaiwaLine[KaiwaPage*iTalkPageNum+2]+KaiwaLine[KaiwaPage*iTalkPageNum+3])) KaiwaTime+= 3;//3文字送りにする
		if (KaiwaTime>Length(KaiwaLine[KaiwaPage*iTalkPageNum+0]+KaiwaLine[KaiwaPage*iTalkPageNum+1]+KaiwaLine[KaiwaPage*iTalkPageNum+2]+KaiwaLine[KaiwaPage*iTalkPageNum+3])) KaiwaTime=Length(KaiwaLine[KaiwaPage*iTalkPageNum+0]+KaiwaLine[KaiwaPage*iTalkPageNum+1]+KaiwaLine[KaiwaPage*iTalkPageNum+2]+KaiwaLine[KaiwaPage*iTalkPageNum+3]);
		DrawWindow(g,204,132,0,LT("会話ウィンドウ"));
		DrawBox(g,25,81,214,158);
		// A non-negative face or body draws the character, -2 draws a fixed sprite instead, and
		// any other negative pair draws neither.
		if (KaiwaFaceG>=0 || KaiwaBodyG>=0) {
			DrawHuman(g,182,50+101, KaiwaFaceG,KaiwaBodyG, 6);
		} else if (KaiwaFaceG==-2) {
			g.DrawImage(imgMain, 180,161, 78,191, 31,21);
		}
		g.DrawImage(imgMain, 170,50+105, 115,0, 7,6);
		int[] iOut=new int[iTalkPageNum];
		// Splits KaiwaTime across the lines: earlier lines show in full and the current line shows
		// the remainder. With line lengths 5 and 8 and KaiwaTime 9, this gives iOut 5, 4, 0, 0;
		// later entries keep the array's default 0.
		if (KaiwaTime<=Length(KaiwaLine[KaiwaPage*iTalkPageNum+0])) {
			iOut[0]=KaiwaTime;
		} else if (KaiwaTime<=Length(KaiwaLine[KaiwaPage*iTalkPageNum+0])+Length(KaiwaLine[KaiwaPage*iTalkPageNum+1])) {
			iOut[0]=Length(KaiwaLine[KaiwaPage*iTalkPageNum+0]);
			iOut[1]=KaiwaTime-Length(KaiwaLine[KaiwaPage*iTalkPageNum+0]);
		} else if (KaiwaTime<=Length(KaiwaLine[KaiwaPage*iTalkPageNum+0])+Length(KaiwaLine[KaiwaPage*iTalkPageNum+1])+Length(KaiwaLine[ KaiwaPage*iTalkPageNum+ 2])) {
			iOut[0]=Length(KaiwaLine[KaiwaPage*iTalkPageNum+0]);
			iOut[1]=Length(KaiwaLine[KaiwaPage*iTalkPageNum+1]);
			iOut[2]=KaiwaTime-Length(KaiwaLine[KaiwaPage*iTalkPageNum+0])-Length(KaiwaLine[KaiwaPage*iTalkPageNum+1]);
		} else {
			iOut[0]=Length(KaiwaLine[KaiwaPage*iTalkPageNum+0]);
			iOut[1]=Length(KaiwaLine[KaiwaPage*iTalkPageNum+1]);
			iOut[2]=Length(KaiwaLine[ KaiwaPage*iTalkPageNum+ 2]);
			iOut[3]=KaiwaTime-Length(KaiwaLine[KaiwaPage*iTalkPageNum+0])-Length(KaiwaLine[KaiwaPage*iTalkPageNum+1])-Length(KaiwaLine[ KaiwaPage*iTalkPageNum+ 2]);
		}
		g.SetColor(30,70,170);
		// Each line is drawn as a prefix of iOut[i] characters, taken by SubstringJ.
		for (int i=0; i<=iTalkPageNum-1; i++) g.DrawString(SubstringJ(KaiwaLine[KaiwaPage*iTalkPageNum+i],0,iOut[i]), 36,102+16*i-12);
		// Once the whole page is revealed, the marker's height toggles between 0 and 3 every eight
		// ticks.
		if (Length(KaiwaLine[KaiwaPage*iTalkPageNum+0]+KaiwaLine[KaiwaPage*iTalkPageNum+1]+KaiwaLine[KaiwaPage*iTalkPageNum+ 2]+KaiwaLine[KaiwaPage*iTalkPageNum+ 3])<=KaiwaTime) {
			g.DrawImage(imgMain, 197,149, 60,0, 6,3*(KeyAnimeT/8%2));
		}
		g.SetColor(60,100,200); g.DrawString(KaiwaName, 104,166, 2);
		GameView.AddTouch(2);
	}

	//■シーン15：メッセージ
	if (ModeForm==15) {
		//ウィンドウタイトル.
		DrawWindow(g,200,110,0,LT("メッセージ"));
		DrawBox(g,26,90,213,148);
		g.SetColor(30,30,30);
		// ModeCaption picks the text. A value matching no case draws only the frame and the
		// buttons.
		if (ModeCaption==1) {
			g.DrawString(LT("このデータは既に"), 120,105, 2); g.DrawString(LT("登録されています"), 120,121, 2);
		}
		if (ModeCaption==2) {
			g.DrawString(LT("ランキングに登録を"), 120,105, 2); g.DrawString(LT("先に行って下さい"), 120,121, 2);
		}
		if (ModeCaption==3) {
			g.DrawString(LT("通信を許可し電波状況"), 120,105, 2); g.DrawString(LT("を確認して下さい"), 120,121, 2);
		}
		if (ModeCaption==4) {
			g.DrawString(LT("ロードできるデータ"), 120,105, 2); g.DrawString(LT("がありません"), 120,121, 2);
		}
		if (ModeCaption==5) {
			g.DrawString(LT("学校新聞の最新号が"), 120,105, 2); g.DrawString(LT("貼り出されました"), 120,121, 2);
		}
		if (ModeCaption==50) {
			g.DrawString(LT("ゲームセーブ中"),120,113,2);
		}
		if (ModeCaption==51) {
			g.DrawString(LT("ゲームセーブ完了"),120,113,2);
		}
		if (ModeCaption==52) { //資金不足
			g.DrawString(LT("資金が足りません"),120,113,2);
		}
		if (ModeCaption==58) {
			g.DrawString(LT("0Pは登録できません"),120,113, 2);
		}
		if (ModeCaption==59) {
			g.DrawString(LT("<0>は登録できません", YEN("万円", 0)), 120,113, 2);
		}
		if (ModeCaption==100) { //地区
			// The building name and its count are passed to a two-placeholder format as one
			// tab-joined argument.
			g.DrawString(LT("<0>は<1>個あります", KentikuName[KentikuIndex]+"\t"+KaishaPListMax[KentikuPoint[KentikuIndex]]), 120,105, 2);
			g.DrawString(LT("その他詳細は工事中"),120,123, 2);
		}
		if (ModeCaption==150) {
			g.DrawString(LT("ゲームを終了します"), 120,114, 2);
		}
		if (ModeCaption==151) {
			g.DrawString(LT("ゲームを終了して"), 120,105, 2); g.DrawString(LT("カイロパークへ接続します"), 120,123, 2);
		}
		if (ModeCaption==152) {
			g.DrawString(LT("前回と違うｾｰﾌﾞｽﾛｯﾄですが"), 120,105, 2); g.DrawString(LT("ここに保存しますか"), 120,123, 2);
		}
		if (ModeCaption==153) {
			g.DrawString(LT("ゲームを終了して"), 120,105, 2); g.DrawString(LT("タイトルへ戻ります"), 120,123, 2);
		}
		if (ModeCaption==154) {
			g.DrawString(LT("行事の開催を見送ります"), 120,114, 2);
		}
		if (ModeCaption==155) {
			g.DrawString(LT("教育ﾎﾟｲﾝﾄが余ってますが"), 120,105, 2); g.DrawString(LT("割り振りを終了します"), 120,123, 2);
		}
		if (ModeCaption==200) {
			g.DrawString(LT("本当に <0>を", Seibetu(HumanZyumin[HumanIndex], ZyuminName[(int)HumanZyumin[HumanIndex]])), 120,105, 2); g.DrawString(LT("退学させますか"), 120,123, 2);
		}
		if (ModeCaption==201) {
			g.DrawString(LT("退職金を <0>支払い", YEN(ZyuminKyuyo[(int)HumanZyumin[HumanIndex]])), 120,105, 2);
			g.DrawString(LT("<0>を解雇します", Seibetu(HumanZyumin[HumanIndex], ZyuminName[(int)HumanZyumin[HumanIndex]])), 120,123, 2);
		}
		if (ModeCaption==202) {
			g.DrawString(LT("<0>に", SisterName[SisterIndex]), 120,105, 2);
			g.DrawString(LT("留学させますか"), 120,123, 2);
		}

		// Captions below 150 get a single button registered with AddTouch(2). Captions of 150 and
		// above get two buttons with codes 0x000d0000 and 0x000d0001. The highlight sits at
		// 59+72*YesNoX: x 59 for 0 and x 131 for 1.
		if (ModeCaption<150) {
			g.SetColor(175,175,255); g.FillRect(101,50+105, 38,14);
			g.SetColor(0,0,0); g.DrawString(LT("了解"), 120,50+106, 2);
			GameView.AddTouch(2);
		} else {
			g.SetColor(175,175,255); g.FillRect(59+72*YesNoX,154, 50,16);
			GameView.AddTouch(g, 3, 65 ,50+105, 38,14, 0x000d0000);
			GameView.AddTouch(g, 3, 137,50+105, 38,14, 0x000d0001);
			g.SetColor(0,0,0); g.DrawString(LT("はい"), 85,50+106, 2); g.DrawString(LT("いいえ"), 155,50+106, 2);
		}
	}

	int sw = view_.GetSideSoftWidth();
	// The width passes through ClampMin with 240+sw*2. The scale s compares the width between the
	// side strips with 240: width 480 and sw 0 give s = 2.0.
	int gameWidth = main.AppData.ClampMin(view_.GetGameWidth(), 240+sw*2);
	float s = (gameWidth-sw*2)/240f;
	//■シーン：通常マップ
	if (ModeForm==16) {
		// Saves the origin and draws this screen from 0,0; the origin is restored at the end of
		// the block.
		int iTochiX=g.GetOriginX(), iTochiY=g.GetOriginY();
		g.SetOrigin(0,0);
		// When CheckFirstTouch(17) is true, a 2000x2000 drag area centred on the origin is
		// registered; otherwise the area only covers the view.
		if (view_.CheckFirstTouch(17)) {
			GameView.AddTouch(g, 17, -1000,-1000, 2000,2000, 0x00000000, TouchOption.Drag(1,1).Flag(40));
		} else {
			GameView.AddTouch(g, 17, 0,0, VIEW_W,VIEW_H+23, 0x00000000, TouchOption.Drag(1,1));
		}
		// Horizontal offset used by the mini map and the viewport box. For gameWidth 240 and a 40
		// by 40 map: 120+160-160-2 = 118.
		int WX = gameWidth/2+MapMaxY*4-(MapMaxX*4+MapMaxY*4)/2-2;
		int TMapY = view_.GetGameHeight()/2-60;
		// The mini map is built once. The delegate keeps the WX value from the draw that created
		// it.
		if(miniMap==null){
					miniMap=Offscreen.CreateOffscreen(delegate(Graphics og){
						og.SetOrigin(7,7+25);

						og.SetColor(0x00160808);
						og.FillRect(0,0,200+SIDE_SOFT_WIDTH*2+4,116*SCREEN_RES_NO);
						og.SetColor(0x00c08060);
						og.FillRect(5,5,200+SIDE_SOFT_WIDTH*2-6,116*SCREEN_RES_NO-6);

						//ベース
						for(int h=0;h<MapMaxY;h++){
							for(int i=0;i<MapMaxX;i++){
								og.SetColor(0x00500030);
								// Each base tile is an 8x6 dark rectangle with a lighter 6x4
								// rectangle inset by one pixel.
								og.FillRect(0+i*8+h*8,WX-((MapMaxY-h)*4)-120+240+(SIDE_SOFT_WIDTH*2), 8,6);
								og.SetColor(0x00900030);
								og.FillRect(1+i*8+h*8,WX-((MapMaxY-h)*4)-120+1+240+(SIDE_SOFT_WIDTH*2), 8-2,6-2);
							}
						}
						//施設配置
						string lang=Language.GetLanguageCode();
						for(int i=0;i<GameInfo.GetCountriesCount();i++){
							try{
								SetLanguageByCountry(GameInfo.GetCountry(i));
							}catch(ThreadDeath e){throw e;}
							catch(Exception e){ e.PrintStackTrace(); }
							// The loop stops once mStopThread_ is set and skips buildings whose
							// MapBuildTypeSecond is 0.
							for(int j=0;j<MapBuild && !mStopThread_;j++){
								if (MapBuildTypeSecond[j]==0) continue;
								// Bit 0 of MapBuildSize widens the footprint and bit 1 flattens
								// it. Top widths are 4, 12, 6 and 14 px for sizes 0 to 3, heights
								// 10 px when bit 1 is clear and 4 px when set, and MapBuildZ lifts
								// the shape 4 px per level.
								int bszx=(MapBuildSize[j]&1); int bszy=((MapBuildSize[j]>>1)&1);
								og.SetColor(0x00d08080);
								og.FillRect(1+MapBuildX[j]*8-MapBuildY[j]*8+80,WX+(MapBuildX[j]+MapBuildY[j])*4-(0*4)-120+1+240+(SIDE_SOFT_WIDTH*2)-MapBuildZ[j]*4, 8+8*(bszx)-2-2+2*bszy,6-2+6*(1-bszy));
								og.SetColor(0x00b04040);
								og.FillRect(1+MapBuildX[j]*8-MapBuildY[j]*8+80,WX+(MapBuildX[j]+MapBuildY[j])*4-(0*4)-120+1+240+(SIDE_SOFT_WIDTH*2)-MapBuildZ[j]*4+6-2, (bszx)*8+2*bszy, 4+6*(1-bszy));
								og.SetColor(0x00b04040);
								og.FillRect(1+MapBuildX[j]*8-MapBuildY[j]*8+80+8+8*(bszx)-2-2+2*bszy,WX+(MapBuildX[j]+MapBuildY[j])*4-(0*4)-120+1+240+(SIDE_SOFT_WIDTH*2)-MapBuildZ[j]*4, 2,6-2+6*(1-bszy)+4); //右の柱
							}
						}
						Language.SetLanguageCode(lang);
					});
				}

		if(miniMap!=null&&!miniMap.IsEmpty){
			// The copy starts at source row 25 and is placed at y 22.
			g.DrawImage(miniMap.Image,0,0+22,0,25,view_.GetGameWidth(),view_.GetGameHeight()-25);
		}

		//ウィンドウ
		g.SetColor(252,240,180); g.FillRect(0,view_.GetGameHeight()-40, gameWidth,40);
		g.SetColor(207,158,78); g.FillRect(1,view_.GetGameHeight()-40+1, gameWidth-2,37);
		g.SetColor(112,80,52); g.FillRect(0,view_.GetGameHeight()-40-1, gameWidth,1);
		//説明
		for (int i=0; i<6; i++) {
			// Legend swatches sit in three columns 52 units apart, scaled by s and offset by sw,
			// and move 10 px left for non-Japanese. There are two rows 16 px apart, each a black
			// 9x9 square with a 7x7 colour inset by one pixel.
			g.SetColor(0,0,0); g.FillRect((47+52*(i%3))*s+sw+(Jp() ? 0 : -10), view_.GetGameHeight()-240+180+27+16*(i/3),  9,9); //雑MAP
			if (i==0) g.SetColor(0x00bfbfbf); //通路
			if (i==1) g.SetColor(0x00ffff00); //施設
			if (i==2) g.SetColor(0x00ff00ff); //教室
			if (i==3) g.SetColor(0x0024db00); //森林
			if (i==4) g.SetColor(0x006cafff); //池
			if (i==5) g.SetColor(0x00f06214); //校門
			g.FillRect((47+52*(i%3)+1)*s+sw+(Jp() ? 0 : -10), view_.GetGameHeight()-240+180+27+16*(i/3)+1,  7,7);
		}
		// The name is drawn twice, a darker copy one pixel lower first, as a shadow.
		g.SetColor(0x009d805f); g.DrawString(MapFieldName[MapFieldIndex]+" "+SchoolName, 120,TMapY-24+1, 2);
		g.SetColor(0x00f0f0f0); g.DrawString(MapFieldName[MapFieldIndex]+" "+SchoolName, 120,TMapY-24, 2);
		int iTSashikomi=0;
		// The en-US labels are moved 11 px left.
		if (Language.GetLanguageCode()=="en-US") iTSashikomi=11;
		g.SetColor(0x00fafafa);
		g.DrawString(LT("通路"), 60-iTSashikomi, view_.GetGameHeight()-7-16-12);
		g.DrawString(LT("森林"), 60-iTSashikomi, view_.GetGameHeight()-7-12);
		g.DrawString(LT("施設"), 112-iTSashikomi, view_.GetGameHeight()-7-16-12);
		g.DrawString(LT("池"),  112-iTSashikomi, view_.GetGameHeight()-7-12);
		g.DrawString(LT("教室"), 164-iTSashikomi, view_.GetGameHeight()-7-16-12);
		g.DrawString(LT("校門"), 164-iTSashikomi, view_.GetGameHeight()-7-12);
		g.SetColor(0x00717cff);
		// The viewport box is drawn in a different colour while touchBuildDrag_ is set.
		if(this.touchBuildDrag_){
			g.SetColor(0x00ff7c71);
		}
		// Camera position and view size at 1/7 scale, with scale_ treated as a percentage: width
		// 240 at scale_ 100 gives a 34 px box. The next two calls draw a 4 px cross at the
		// pointer.
		g.DrawRect(WX+(GameForm.CameraX/7), TMapY+(GameForm.CameraY/7), view_.GetGameWidth()*100/(GameForm.scale_)/7,view_.GetGameHeight()*100/(GameForm.scale_)/7);
		g.DrawRect(WX+GameForm.PointerX/7, TMapY+GameForm.PointerY/7-2, 0, 4);
		g.DrawRect(WX+GameForm.PointerX/7-2, TMapY+GameForm.PointerY/7, 4, 0);
		// WalkAnime steps through four entries, advancing every 12 ticks.
		DrawHuman(g, 9,view_.GetGameHeight()-37, 0,(int)SeifukuKigae[0][0], 3+WalkAnime[KeyAnimeT/12%4]); //左女子
		DrawHuman(g, 216,view_.GetGameHeight()-37, 35,(int)SeifukuKigae[1][0], 6+WalkAnime[KeyAnimeT/12%4]);//右女子
		g.SetOrigin(iTochiX,iTochiY);
	}
	
	//■モード17：サブメニュー
	if (ModeForm==17) {
		// Highlights the item at GameForm.StatusY.
		string[] sMode=new string[]{LT("学校情報"), LT("運営予算"), LT("ｽﾎﾟｯﾄ辞典")};
		DrawMenu(g, sMode, TSubMenuX,TSubMenuY, GameForm.StatusY);
	}

	//■モード19：サブメニュー
	if (ModeForm==19) {
		string[] sMode=new string[]{LT("課題挑戦"), LT("施設研究"), LT("特別授業")};
		DrawMenu(g, sMode, TSubMenuX,TSubMenuY, GameForm.StatusY);
	}
	//■モード20：施設情報
	if (ModeForm==20) {
		DrawWindow(g,220,170,11,LT("施設情報"));
		// Draws only the frame, the scroll bar at FormY and two arrow sprites; no touch areas are
		// registered on this screen.
		DrawScrollBarY(g,219,86,107,1, FormY,2); DrawBox(g,17,85,219,195);
		g.DrawImage(imgMain, 30-KeyAnimeT/4%3,50, 20,0, 4,8);
		g.DrawImage(imgMain, 206+KeyAnimeT/4%3,50, 16,0, 4,8);
	}
	}
}
}
