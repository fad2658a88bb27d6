/*
 * Builds and holds the state of one pop-up window that is either a talk window, a button dialog, a
 * wait or one of the menu kinds, picked by the integer type_ and the TYPE_ constants. The static
 * factories each create an instance, set type_ and fill only the fields their kind needs: dialogs
 * get a text string and tab-split button labels, talk windows get tab-split pages fed to a
 * TextLayout, and waits get a counter. type_ is set before InitDialog runs, and the default select
 * index is applied after it, because InitDialog resets selection and position. Every constructor
 * calls the base with 4 and sets untilActiveHide_ to true. The class is partial and implements
 * JRunnable, and the fields here hold state for work done elsewhere in the class.
 */
namespace form
{
    using java.lang;
    using bririlin.unity.ad;
    using bririlin.unity.graphics;
    using bririlin.unity.m3d4.util3d;
    using bririlin.unity.ui;
    using bririlin.unity.util;
    using main;
    using System;
    using system.form;

    public partial class SubForm : MyFormBase , JRunnable
    {
        private AppData apdat_;
        private Canvas canvas_;
        private FormManager formMan_;
        private Offscreen miniMap;
        /// <summary>
        /// Starts at -1, and nothing in the constructors or factories here gives it another value.
        /// </summary>
        public int dialogId_ = -1;
        /// <summary>
        /// Message table indexed by position, public and mutable. Entries hold numbered markers
        /// such as &lt;0&gt;, &lt;1&gt; and &lt;2&gt;, and the separators '|' and '/', as literal
        /// text. Nothing in this block fills the markers or splits on the separators. Some entries
        /// repeat word for word at different indices, so a message can be reached by more than one
        /// index.
        /// </summary>
        public string[] talkLists_ = new string[] { 
            "『<0>』が初誕生しました!!", "<0>がありません!!急いで教室を建てましょう!!", "校内の合計平均点は <0>点でした。", "全国での成績順位は…/", "<0>位だったようです!!", "前回とちょうど同じ点数で、わが校の全国順位は…/", "前回から <0>点増えて、わが校の全国順位は…/", "前回から <0>点減ってしまい、わが校の全国順位は…/", "ありがとうございました!!|教育に対する情熱がみるみる湧き出てきました。/今後は生徒達を早くこの水準に高められるよう頑張ります!!", "<0>は校内に <1>個あり、", "周囲の環境によって植物が収穫できるようです。", "周囲の環境によって収穫される商品の価格が変わるようです。", "教員が", "発見する研究ﾎﾟｲﾝﾄは無いようです…", "の研究ﾎﾟｲﾝﾄを発見する場合があります。", "/生徒の能力は、|", "特に変化が無いようです…", "が高くなる傾向があります。", "が高くなる傾向があり、", "/そしてオーラが非常に発生しやすいようです。", "/そしてオーラが発生しやすいようです。", "/そしてオーラが発生することもあるようです。", "が下がってしまう傾向があるようです。", "/またこの<0>は <1>個の人気スポットの指定を受けており他の場所より効果が高くなっています。", "ひとつの職員室に教員を4人まで所属させることが出来ます。", "これから通路を敷きます!!|敷き始めたい場所をタッチで決めると、そのままドラッグで通路を伸ばせます。", "画面をスクロールしながら建てる場所を選びます。建物をタッチしながら動かせば細かい調整もできます。", "生徒が一人もいません…|このままではわが校の先行きは大変暗いです。/急いで教室を建て魅力的な学校にしましょう!!", "見れる辞典がありません…", "この画面では学科ご とに用意された課題に挑戦します。/挑戦に成功すると私達がもらえる毎月の授業料がアップしていきます。/教育レベルは学校全体で共有されて学力の向上に役立ちます。", "<0>の所属する教室がありません!!急いで教室を建てましょう!!", "憧れの<0>に入学できるなんて夢のようです。|今後はよろしくお願いします。", "初めての転校で緊張していますが、今後はよろしくお願いします。", "昨日は緊張してなかなか眠れませんでした。今後はよろしくお願いします。", "実家の引っ越しで<0>の近所にやって来ました。今後はよろしくお願いします。", "緊張のあまり昨日は一睡もできないと思いきや、熟睡をして参りました。今後はよろしくお願いします。", "/ところで実家の職業が<0>なのですが、両親がぜひ学園に寄付をしたいと言ってました。/こちらの封筒に<1>が入ってますので、学園の発展に役立てて下さい。", "<0>は現在留学中です。", "<0>は現在登校していません。", "初の<0>の開催ですね。必ずや行事を成功に導いて見せます。", "かしこまりました。|必ずや<0>を成功に導いて見せます。", "/着替えもこのように完了しましたので、この姿の生徒が何人まで増えるかご期待下さい。", "<0>のﾚﾍﾞﾙｱｯﾌﾟには<1>ﾎﾟｲﾝﾄが足りません。", "おかげさまで私の指導力は既に最大に達しています。他の方々をﾚﾍﾞﾙｱｯﾌﾟしてあげてください。", "<0>の|指導力が Lv.<1>になりました!!", "/給料が <0>%ｱｯﾌﾟして、|教育ﾎﾟｲﾝﾄを<1>入手しました!!", "新しい教員の候補を探したのですが、システムのオブジェクト数が限界なために雇用できませんでした。/あまり使われない施設や森林などを撤去すると再び雇用できるようになります。", "新しい教員の候補を探したのですが、残念ながら見つかりませんでした…", "新しい教員の候補者を探したところ、<0>名の応募がありました!!", "行事の効果により|学園の入学希望者が|減少傾向にあります…", "行事の効果により|学園の入学希望者が|増えているようです!!", "新しい進路が発見されました!!/発見された進路は学校全体で共有され、他の生徒が目指すことも出来ます。/生徒達は希望進路に沿って能力や学力を高めていきます。目指す進路によっては何かイベントが起きることも…/3年生の卒業前に就職進学試験が行われるので、はたして夢を叶えられるか…たまにサポートしてあげましょう!!", "了解しました。|今回は行事の開催を見送り、次回は盛大に行いましょう!!", "わたしの青春は終わりました。|次の学校では素行良く頑張ります。さようなら…", "残念ですが、わかりました。|また機会があったら<0>に来たいと思います。/生徒の皆にはよろしくお伝えください…", "ノラ犬が校内に侵入中", "<0>は|軽傷を負い 2週間の入院を|余儀なくされました…", "た、大変です!!|近所のノラ犬が校内に|迷い込んで来ました。", "ノラ犬が<0>の|元に駆け寄ってきました!!", "なんと<0>に|ノラ犬がなついています!!", "なんと<0>が|ノラ犬に噛まれました!!", "<0>の|人気が急上昇しました!!", "その後ノラ犬は無事に保護されて行きました。被害がなくて良かったですね。", "その後ノラ犬は無事に保護されて行きました。次回は被害を防ぎたいですね。", "ついに『<0>』の全課題がクリアできましたね!!", 
            "/記念すべき最後の課題を私の手で成功することが出来て本当に嬉しいざます。", "/記念すべき最後の課題を私の手で成功することが出来て本当に嬉しいです。", "/他学科の課題の挑戦もお任せ下さい!!", "わたしの手にかかれば赤子の手をひねるようなもんです。/これからも課題の挑戦はお任せ下さい!!", "いやー、日ごろの勉学の成果が十分に発揮されました。/これからも課題の挑戦はお任せ下さい!!", "無事に成功して学園全体の学力がアップしてよかったです。/これからも課題の挑戦はお任せ下さい!!", "すみません、勉強はしていったのですが…惜しくも不合格でした。/", "おかしいですね、自己採点ではギリギリで合格の可能性があったのですが…/", "失敗しちゃいました…昨日は試験に備えて徹夜で睡眠を取ったのですが…/", "しかし<0>の研究ポイントを|<1>手に入れました!!", "また機会があったら挑戦させて下さい。", "おつかれさまでした。|無事に一学期が終了しました。/このあと生徒と教員は夏休みに入り、休みが明けると二学期に突入します。/二学期は学校生活に慣れてきた生徒たちが最も成長しやすい時期です。", "学校の規模が拡大しました!!/学校の規模が拡大すると生徒が増えたり、建てられる施設などが一気に増えます。/なお次の規模には学園内に『人気スポット』の建設が不可欠ようです。/人気スポットは、いくつかの施設が密集した場所に与えられる名称です。/メニューの中にある人気スポット辞典を見ながら建設に挑戦してみましょう!!", "学校の規模が有望学園になりました!!/実に順調な運営ができており、夢のマンモス校まであと一歩です。/次の規模にはかなりの生徒数と学力水準、人気スポットも多く必要なようです。", "おめでとうございます!!ついにマンモス校になりました!!/ここまで長い道のりでしたが生徒達も立派に育っており、私としてもサポートをした甲斐がありました。/更に新しい施設や職業も発見されると思うので、この後も楽しみですね!!", "なんと、世界でも数少ない伝統と格式のある名門学園になることが出来ました…/ここまで学校が発展するとは正直なところ驚きを隠せません。本当におめでとうございます。/このあとも充実した運営で更なる優秀な生徒を輩出する名門校に君臨し続けましょう!!", "やったぁ!!|みんなに私の腕前を見せるべく頑張ってきます!!", "楽しい青春の思い出になるように頑張って来ます!!", "そうですね、本業の学力向上を優先するために今回はお断りしましょう。", "職員室に空きがありません。|新しい職員を雇うには、今いる人を解雇しましょう。", "グワァンバリグワグワ、グォロシグワグワシマス!!|(がんばりますので、よろしくお願いします!!)", "どうも御無沙汰しております、私の力で<0>が世界的な名門学院になるといいですね。", "わたしが来たからにはバナナ農園の開発に力を入れて頂きたい。/え、そんなものは無いって…？/…/続編に期待ですね。", "やあ、今回も発見してくれてありがとう。/わたしが就任した暁には生徒達の学力が大幅ｱｯﾌﾟの可能性があるかもしれません。/今後もミライスタジオをよろしくお願いします。", "ありがとうございます!!|<0>を立派な学校にするよう頑張ります。", "どうも、わたしの経験を生かして<0>の生徒を立派に成長させて見せます。", "これからよろしくお願いします。/<0>にはどんな生徒さんがいるか、今から楽しみです。", "ありがとうございます。精いっぱい働きますので、よろしくお願いします。", "わたしが来たからには学力の水準が20%くらいアップすること間違いないかもしれません!!", "よろしくお願いします。生徒に愛されるような教師になるよう頑張ります!!", "<0>ﾎﾟｲﾝﾄが足りません…", "<0>の研究をするには、<1>ﾎﾟｲﾝﾄが足りません。", "<0>の研究をするには、資金が足りません。", "よろしくお願いします。生徒に愛されるような教師になるよう頑張ります!!", "おめでとう!!|『<0>』の試験に|成功しました!!", "/<0>の教育レベルが|最高になりました!!", "/<0>の教育レベルが|Lv.<1>になりました!!", "<0>に<1>人の生徒が入学してきました!!/このあと生徒達は教室で勉強したり、施設を利用して成長していきます。/ゲームで困ったことがあれば、いつでもメニューから「ｼｽﾃﾑ」の「遊び方」を開いてくださいね。/まずは新しい施設を作って、|学園の設備を充実させていきましょう!!", "<0>に<1>人の生徒が入学してきました!!/この前まで一年生だった生徒達は二年生に進級してクラスの場所が移動します。/新しい生徒達が増えて学園にも活気が出そうですね。", "<0>に<1>人の生徒が入学してきました!!/そして今年からはいよいよ卒業生が誕生します。無事に希望の進路に進むことは出来るでしょうか…", "<0>に<1>人の生徒が入学してきました!!/新入生を育てながら3年生を立派な進路に導けるよう頑張って行きましょう!!", "立派に成長した顔が実に頼もしいですね…/きっと社会に出てからも様々な活躍をしてくれるに違いありません。", "/また卒業生達が充実した学園生活のお礼としてﾄｰﾃﾑﾎﾟｰﾙを送ってくれました!!", "/また卒業生達が充実した学園生活のお礼として桜の木を送ってくれました!!", "/さて、わたしたちはあまり感動しているヒマはなく…/来月の新入生を迎え入れる準備を始めましょう!!", "どうもお久しぶりです、|<0>に出演してきたのですが…/うっかり宿泊ホテルで寝過して半分しか出演できませんでした…/出演の報酬も半額になってしまいましたが、学園の運営に役立ててください。", "どうもお久しぶりです、|<0>に出演してきたのですが…/どうも出番を間違えたようで半分しか出演できませんでした。/出演の報酬も半額になってしまいましたが、学園の運営に役立ててください。", "どうもお久しぶりです、|無事に<0>に出演してきました!!大変楽しい思い出になりました。/また現地でも大変評判が高くて特別に出演の報酬を二倍に増やしてもらいました。学園の運営に役立ててください。", "どうもお久しぶりです、|無事に<0>に出演してきました!!大変楽しい思い出になりました。/また出演の報酬を受け取ってきましたので、学園の運営に役立ててください。", "/今後はまた<0>に通って勉学にはげみますので、よろしく。", "いやー、大変思い出に残る<0>でした。/今後も充実した学園生活を過ごしていきたいと思います。", "記事の影響により|学園の入学希望者が|減少傾向にあります…", "記事の影響により|学園の入学希望者が|大幅に増加してます!!", "記事の影響により|学園の入学希望者が|増えているようです!!", "就職進学率は <0>%でした!!|合計年収は<1>に達し、|<2>%の<3>を寄付金として手に入れました!!", "/見事全員が夢を実現できましたね!!/来年以降も高い就職進学率を実現できるよう頑張りましょう。", "/かなりの生徒が夢を実現したようですね!!/来年以降も高い就職進学率を実現できるよう頑張りましょう。", "/まあまあな結果でした。/来年以降は高くなるよう気を引き締めて運営をしていきましょう。", "/ちょっと微妙なところでした…/来年以降はもっと高くなるように頑張っていきましょう。", "/悲惨な結果になってしまいました…/まあ…来年以降は頑張りましょう…", "/なお試験に不合格だった生徒は卒業後はフリーターになります。/しかしやがて夢をかなえる日が来るかもしれませんので、陰ながら応援していましょう。", "/あ、あと机を整理してたらこんなパンフレットが見つかりました…", "既に今月は2回課題の挑戦に成功しています。/あまり急激な教育ﾚﾍﾞﾙの成長は生徒がついてこれない場合があるので、来月挑戦しましょう!!", "<0>の課題は既に極めています!!", "なんと教員がおらず挑戦できません!!|急いで雇い入れましょう。", "生徒が一人もいません…|このままではわが校の先行きは大変暗いです。/急いで教室を建て魅力的な学校にしましょう!!", "次の画面では実際に挑戦をする生徒を選びます。/生徒の能力や成績によって成功率は大きく変わります。/また挑戦費用もかかるので資金面には十分にご注意ください。", "<0>は既に極めています。", "初めて全国ランキングの|150位以内に入りました!!", "初めて全国ランキングの|100位以内に入りました!!", "初めて全国ランキングの|50位以内に入りました!!", "初めて全国ランキングの|30位以内に入りました!!", "初めて全国ランキングの|10位以内に入りました!!", "ついに初の全国ランキング|1位を獲得しました!!", "/特別報奨金として|<0>を入手!!", "この点数を基準にして次回はどこまで伸びるか楽しみですね!!", "参加できた生徒がおらず、順位が測定不能でした…/早く転校生が来てくれると良いのですが…", "前回から順調に順位が伸びてますね。このままどこまで行くか楽しみです。", "惜しくも順位が下がってしまいましたが、今後の伸びに期待しましょう。", "現在この席は空いていますが、学園への入学希望者が増えると転校生がやって来るかもしれません。", "なんと教員がいません!!|急いで雇い入れましょう。", "本日は学校がお休みです。", "みんな下校してしまいました。", "この教室に所属している生徒はいません。", "現在参加できる生徒はいません。", "お金が足りません…", "それではさっそく<0>の開催準備にとりかかりましょう。", "/この後は<0>の実行委員長を選びます。/委員長は一ヶ月かけて生徒達の参加意欲を高める役割があり、行事の成功は委員長の腕にかかっています。", "/<0>の実行委員長には誰を選びますか。", "おめでとうございます!!|クリアポイントのハイスコアが更新されました。", "残念ながら今回のゲームではクリアポイントのハイスコア更新はありませんでした。", "/この後もまだまだゲームを遊べます。しかしハイスコアの最高資産は更新されません。/次回ニューゲームでは他マップも共通で施設のレベルが引き継がれていてハイスコアの更新がしやすくなっています!!/ではこの後も引き続きよろしくお願いします。", "了解しました。引き続き<0>を目指して頑張って参ります。/応援よろしくね。", "<0>は予想合格率が低すぎるので目指す自信がありません…|他の進路にしましょう。", "<0>の進路は既に<1>に確定しています。", "この画面では生徒の進路を変更できます。/最初のうちは発見されている進路は少ないかもしれませんが、成長していくと新しい進路を発見していきます!!/種類が増えてきたら生徒が向いてると思う進路に変更してみると良いでしょう。", "<0>へ進路指導を行います。", "えっ、<0>を目指すんですか…/わかりました。絶対合格に決まってますが、機会があったら新しい進路の発掘をして見せます。", "なるほど、<0>という進路も面白そうですね。", "/わが校で初の合格者になれるよう、", "今後は<0>を目指して頑張って行きます。/応援よろしく。", "生徒の情報を表示します。|スクロールバーを上下すれば、より詳しい情報も見れます。/また、左ソフトキーの「追跡」を押して追跡することもできます。", "通路を破壊します。/通路は人が歩くのに必要で、破壊する場所によっては誰も登校できなくなる危険もあります。/校門と施設が道でつながってるかを確認し、途切れてる場合は改めて敷きなおしましょう!!", "<0>を破壊します。/新しい職員室を建てるまで教員が登校できず、学園の運営に悪影響を与える場合があります。/すぐに改めて職員室を建築することをお勧めします。", "この前行われた全国共通試験の結果が集計されました。", "この前行われた今年度最後の全国共通試験の結果が集計されました。", "/なお登校してない生徒は、日ごろの学力を基準に計測されています。", "先日は全国共通試験がありましたが、わが校では参加者がいませんでした…", "一学期が終了しました|夏休みに入ります!!", "二学期が終了しました|冬休みに入ります!!", "三学期が終了しました|春休みに入ります!!", "4月が終了しました。/ご覧のように生徒は月の初めに授業を受けたあとは自由に勉学に励みます。/学力は教室の周りの施設や教員の能力によって変化していきます。/生徒はこのあと下校して来月またやってきます。", "なんと転校生がやってきました!!わが校の評判も上々のようですね。/学校の人気が高くなるとこの後も転校生がやってくるかもしれません。/生徒が多いほど充実した運営ができるので、何人まで増えるか楽しみですね!!", "<0>からオーラが出ました!!/オーラが出ている間は課題の成功率や試験の点数に、普段より能力が高く発揮されます。/オーラは施設の中で自然とひらめいたり特別授業で発生したりと、さまざまなタイミングで発生します。/なお、能力を発揮した後は自然とオーラは消えるようです。", "試験が終了しました。/しばらくすると採点結果が集計され全国の学校で何位だったかの発表もあります!!/このあと教員は採点を開始し、試験を終えた生徒たちは久々にリラックスした生活を送ります。/点数に応じて報奨金がもらえるので、何点になるか楽しみですね!!", "本日は卒業式ですが、今期のわが校には卒業生がいません。", "いよいよ本日は卒業式です…/<0>で輝かしい青春を過ごした <1>名の生徒たちが卒業します。", "こんにちわ。/<0>の教頭を務める秘山ひしょ子と申します。/わが校は今年創立された学校ですが、いつの日か立派な生徒の多くいるマンモス校になるといいですね!!/さて、この後さっそく入学式が行われます。どんな生徒が来るでしょうか…", "本日は、<0>|第 <1>年度の入学式ですが…/なんと今年度のわが校には新規入学生がいませんでした…", "本日は、<0>|第 <1>年度の入学式です…/夢と希望に胸を膨らませた、|<2>名の生徒が入学してきます。", "本日は 3年生の就職試験がありました!!/学園生活の集大成ともいえる行事で、わたし達もドキドキしてしまいます。/そろそろ職員室に報告に来ると思うのですが…/…/あ、生徒達が戻って来ました!!はたしてどんな結果でしょうか…", "<0>年生の数が増えてきましたね。/この前こちらで申請をしていた教室追加が認可されました。/入学希望者がいても教室がないと生徒は増えません。さっそく新しい教室を建ててみましょう!!", "そろそろ年度末が迫って来ましたね。/進級する生徒たちの為に新しい教室の認可が降りました。/さっそく新しい教室を配置してみましょう。", "実はこの前 <0>年生の転入希望者がいたのですが…/システムのオブジェクト数が限界なために断ってしまいました。/あまり使われない施設や森林などを撤去すると再び生徒が増えるようになります。", "実はこの前 <0>年生の転入希望者がいたのですが…/教室が足りないために断ってしまいました。/いまからでも遅くないので、今後にそなえて <1>年生の教室を建設しておきましょう!!", "ついに学園内に『人気ｽﾎﾟｯﾄ』が誕生しました!!/人気ｽﾎﾟｯﾄとは、いくつかの相性の良い施設が密集した場所に与えられる名称です。/ｽﾎﾟｯﾄに指定されると周囲の施設も含めて、研究ﾎﾟｲﾝﾄや生徒への影響が大幅ｱｯﾌﾟします!!/学校の人気も上がり生徒も増える事があるなど良いことづくめです。/一度発見された人気ｽﾎﾟｯﾄはﾒﾆｭｰの人気ｽﾎﾟｯﾄ辞典で確認できます。まだ隠れたｽﾎﾟｯﾄがあるかもしれませんよ。", "先週開催されていた教育サミットに出席してきたのですが、/いま話題の学科『<0>』の教育キットの入手に成功しました!!/ぜひわが校でも課題をこなして更なる教育水準の向上に挑戦しましょう!!", "実に順調な学校の規模拡大を果たしていますね。/次の規模拡大は特に人気スポットの数が重要な要素になるようです。/ちょうど先日バザーで人気スポットに関する書物を手に入れたので参考にしてみてください。/まだ隠れたスポットもあるかもしれませんよ…", "<0>年間が経過しました。/いよいよエンディングまで残すところ1年間です。/この後はハイスコアを狙って最後の追い込みをするのも良いかもしれません。", "<0>が、<1>で初めての収穫を行いました。/収穫された金額は学校に入り運営資金に利用できます。/いっぱい収穫して豊かな学園生活を送らせるのも良いでしょう。", "あの…/", "すみませんけど…/", "わたしたちの通う教室が無くて学校に行けません!!/<0>年生の教室を建てて下さい。お願いします…", "<0>で将来の進路についていろいろと調べていたところ、", "/進学をして『<0>』に進もうかと思いました!!", "/世の中には『<0>』という職業があるようですね!!", "/わたしには『<0>』が向いてるのではないかと思いました!!", "/今後は<0>を目指して頑張っていきたいと思います。", "おはようございます。/今日は普通に登校をしようとしたのですが、<0>と校門が通じておらず、登校が出来ません!!/道を復旧してもらえたらすぐに登校するのでよろしくお願いします。", "おはようございます。/今日は普通に登校をしようとしたのですが、どうも職員室が足りないようで登校が出来ません…/早く生徒達に立派な授業を行いたいと思うので、職員室を作って下さい!!", "おはようございます。/今日は普通に登校をしようとしたのですが、どうも<0>と校門が通じておらず、登校が出来ません…/道を復旧して頂けたらすぐに登校しますのでよろしくお願いします。", "こんにちは、<0>の者ですが。/どうも下校時刻まで待ったのですが、先生が教室に来ることがありませんでした…/もしかしたら職員室と道が通じてなかったり、職員数が足りないのではないでしょうか…/授業を受けるまでは、黙って待つことしかできないので改善してもらえると助かります。", "どうも、うらめし…|いや、こんにちわ!!/あなたの学校には<0>が存在するという噂を聞きつけてやってきました。/もしよろしければ私を先生として雇い入れてください。絶対に後悔はさせません…", "やあ、こんにちわ。/わたしは中東のゲーム好きな国王であるが、/最近は原油価格が下落傾向にあるために、アルバイトをすることにした。/<0>があるこの学校ならば、きっと私の経験も役立つに違いありません。/興味があったら、ぜひ先生として雇ってください。", "初めまして、わたしはサムライです。/この度、近所の寺子屋が駐車場になってしまうために、新しい就職先を探しています。/<0>があるこの学校ならば、きっと私の経験も役立つに違いありません。/興味があったら、ぜひ先生として雇ってください。", "どうも、こんにちわ。/あなたの学校には<0>があるという記事をこの前発見いたしました。/私は昔から教育学を研究していたのですが、そろそろ実際に活かしてみようと考えています。/興味をお持ちでしたら、ぜひ先生として雇い入れてください。", "どうも、こんにちわ。/あなたの学校には<0>があるという記事をこの前駅で読んでいた週刊誌で発見いたしました。/もし私を先生として雇い入れて頂けたら、きっと今よりも充実した学園になるとなりますよ。", "どうも、こんにちわ。/実はあなたの学校の<0>にひかれて少し前から森に住み着いていた者です。/木陰から生徒達を見ていたら私も子供の頃の学校の先生になるという夢を思い出してしまいました。/もしよろしければ私を先生として雇ってください。きっと役立って見せます。", "どうも、こんにちわ。/先日わたしのバナナ農園が株式市場に上場をしまして、事業は引退して余生は教師になろうと考えています。/もしよろしければ私を先生として雇ってください。きっと役立って見せます。", "どうも、こんにちわ。/先日までとある会社のマスコットキャラをやっていた者ですが…/田舎の方にバカンスに行ってた間にクビになってしまいました…/もしよかったら先生として雇ってもらえないでしょうか…", "どうも、こにちんわ。/あたいは世界各地を旅しながら編み物を研究する者ですが、/道に迷ったので少しこの学園で休ませてもらえませんか。/別に秘書が飽きたからでなく…おっと、首がずれても気にしないでくださいね。", "すみません。この前、教員修行時代の仲間たちと同窓会があったのですが。/どうも私より成長している教員がちらほらといまして…/もし良かったら私の指導力もレベルアップを検討して頂けると嬉しいです。", "ついに<0>年目が終了しました。|これでゲームは一区切りになりクリアポイントの計算に入ります。", "運営資金が厳しくなってきました。/しかし先ほど政府から新設学校に関する給付金が<0>支給されました!!/資金の使い道に注意して、生徒のことを第一に考えて運営してきましょう。", "資金がマイナスになっています…/新しい施設も作れなくなり、わが校の将来に暗雲が立ち込めています。/しかし心配することはありません。教員の人件費や施設の維持費を見直して、/不要なものを撤去すれば、やがて黒字にすることも出来るかもしれません!!", "夏の行事の季節になりました。|", "秋の行事の季節になりました。|", "/しかし創立したばかりで、まだ校内の整備も乏しいので無理に開催することもありません。/行事は秋から開催することにしましょう。", "今回は何を開催しましょう。", "/しかし生徒がいないために今回の開催は見送られました…", "ついに<0>の開催日になりました。", "しかしなんと参加できる生徒がおらず、開催が中止になってしまいました…", "/なんと全員が着替えを済ませて盛大に開催されます!!", "/実行委員長を中心に、|<0>人中 <1>人が着替えを済ませて盛大に開催されます。", "なんと<0>に|<1>の事務局から招待状が届いたようです!!", "おつかれさまでした。ここで|Lite版は終了となります。/なお正式版では年数制限なく心ゆくまでゲームが遊べ、５種類のマップで更なる学園の発展が楽しめますよ。/このあと正式版のサイトにアクセスすることが出来ます。/それではまた会いましょう。"
         };
        /// <summary>
        /// These three camera-touch values are allocated with each instance, so they are never null
        /// on a new form even when it is not a camera-driven type.
        /// </summary>
        internal Vector3D touchCameraSpeed_ = new Vector3D();
        internal Vector3D touchCameraDecimal_ = new Vector3D();
        internal FastVector touchCameraPoint_ = new FastVector();
        /// <summary>
        /// Sets type_ to TYPE_DIALOG before InitDialog, which stores the text, zeroes x_, y_ and
        /// select_, and splits buttons on tabs. For example, a buttons argument of "A\tB" gives two
        /// labels with the first selected.
        /// </summary>
        public static SubForm MakeDialog(string text, string buttons)
        {
            SubForm form = new SubForm();
            form.type_ = TYPE_DIALOG;
            form.InitDialog(text, buttons);
            return form;
        }

        /// <summary>
        /// Passes string.Empty, so InitDialog sees a zero length and replaces the buttons with the
        /// single label from LT("了解"). The result is a one-button dialog with select_ 0.
        /// </summary>
        public static SubForm MakeDialog(string text)
        {
            return MakeDialog(text, string.Empty);
        }

        /// <summary>
        /// select_ must be assigned after MakeDialog returns, because InitDialog sets it to 0.
        /// Swapping the order would always select the first button. defaultSelect is stored as
        /// given and is not checked against the number of labels in selectButtons_.
        /// </summary>
        public static SubForm MakeDialog(string text, string buttons, int defaultSelect)
        {
            SubForm form = MakeDialog(text, buttons);
            form.select_ = defaultSelect;
            return form;
        }

        /// <summary>
        /// Builds a two-label dialog through MakeDialog, which sets type_ to TYPE_DIALOG, and then
        /// overwrites it with TYPE_NO_MYMENU. The final kind is therefore only the one set here.
        /// The button string has the same text as BUTTONSTR_HAI_IIE but is passed through LT rather
        /// than referring to the constant.
        /// </summary>
        public static SubForm MakeNoMymenu(string text)
        {
            SubForm form = MakeDialog(text, LT("はい\tいいえ"));
            form.type_ = TYPE_NO_MYMENU;
            return form;
        }

        /// <summary>
        /// Talk windows split their text on tabs into pages held in textAry_, start at page index
        /// 0, and give that first page to a fresh TextLayout. The layout is sized 172 by 60, set to
        /// speed 3000, line spacing 4 and the color from GetColorOfRGB(7, 7, 7). Unlike dialogs,
        /// this path leaves selectButtons_ and text_ unset. It uses the parameterless constructor,
        /// so untilActiveHide_ is true.
        /// </summary>
        public static SubForm MakeTalkForm(string text)
        {
            SubForm form = new SubForm();
            form.type_ = TYPE_TALK;
            form.x_ = 0;
            form.y_ = 0;
            form.select_ = 0;
            form.textAry_ = StringUtil.Split(text, "\t");
            form.textIdx_ = 0;
            form.textLay_ = new TextLayout();
            form.textLay_.SetSize(172f, 60f);
            form.textLay_.SetSpeed(3000);
            form.textLay_.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(7, 7, 7));
            form.textLay_.SetLineSpace(4);
            form.textLay_.SetText(form.textAry_[form.textIdx_]);
            return form;
        }

        /// <summary>
        /// The object initializer runs after the TYPE_WAIT constructor, so wait_ ends up holding
        /// the given count and select_ is 0.
        /// </summary>
        public static SubForm MakeWait(int wait)
        {
            return new SubForm(TYPE_WAIT) { wait_ = wait };
        }

        /// <summary>
        /// Leaves type_ at its default of 0, which equals TYPE_TALK, until a factory overwrites it.
        /// Code that builds a SubForm with this constructor and never sets type_ therefore gets the
        /// talk kind.
        /// </summary>
        public SubForm() : base(4)
        {
            this.untilActiveHide_ = true;
        }

        /// <summary>
        /// Unlike the parameterless constructor, this one sets type_ directly and resets select_ to
        /// 0. x_ and y_ stay at their defaults of 0.
        /// </summary>
        public SubForm(int type) : base(4)
        {
            this.type_ = type;
            this.select_ = 0;
            this.untilActiveHide_ = true;
        }

        /// <summary>
        /// Same as the type constructor, but it also places the window at the given x_ and y_.
        /// </summary>
        public SubForm(int type, int x, int y) : base(4)
        {
            this.type_ = type;
            this.x_ = x;
            this.y_ = y;
            this.select_ = 0;
            this.untilActiveHide_ = true;
        }

        /// <summary>
        /// Public, so it can also turn an existing form back into a fresh dialog. Every call resets
        /// position and selection to 0 and replaces both text_ and selectButtons_. It does not
        /// touch type_, so callers set that separately, as MakeDialog does beforehand.
        /// </summary>
        public void InitDialog(string text, string buttons)
        {
            this.x_ = 0;
            this.y_ = 0;
            this.select_ = 0;
            this.text_ = text;
            // An empty buttons string falls back to one default label. Without this check, Split
            // would be handed an empty string.
            if (StringEx.Length(buttons) == 0)
            {
                buttons = LT("了解");
            }
            this.selectButtons_ = StringUtil.Split(buttons, "\t");
        }

        /// <summary>
        /// Reports only the numeric kind. For example, a form from MakeDialog prints "SubForm:1"
        /// and one from MakeWait prints "SubForm:8".
        /// </summary>
        public override string ToString()
        {
            return ("SubForm:" + this.type_);
        }

        /// <summary>
        /// Two labels separated by a tab, in the same format InitDialog splits on.
        /// </summary>
        public const string BUTTONSTR_HAI_IIE = "はい\tいいえ";
        private bool cm_;
        private bool cm2_;
        private int debugFukidashiId;
        private int debugKadaiId;
        private int debugNameId;
        private int debugSyokuNameId;
        private int debugTalkId;
        /// <summary>
        /// This is the only debug counter given a starting value other than 0.
        /// </summary>
        private int debugZyugyoId = 21;
        private int debugShinbunId;
        /// <summary>
        /// These keyboard input identifiers are 3 and 1. Each is a private constant used only
        /// inside this class.
        /// </summary>
        private const int KEYBOARDINPUT_ID_CHARANAME = 3;
        private const int KEYBOARDINPUT_ID_SCHOOLNAME = 1;
        private KeyboardForm keyboard_;
        private int loopCounter_;
        public int page_;
        private string text_;
        /// <summary>
        /// Kind codes run from 0 to 12 with no gaps. Because TYPE_TALK is 0, an instance whose
        /// type_ was never assigned counts as a talk window.
        /// </summary>
        public const int TYPE_TALK = 0;
        public const int TYPE_DIALOG = 1;
        public const int TYPE_NO_MYMENU = 2;
        public const int TYPE_MAIN_MENU = 3;
        public const int TYPE_SYSTEM_MENU = 4;
        public const int TYPE_CONFIG = 5;
        public const int TYPE_MANUAL = 6;
        public const int TYPE_SAVE = 7;
        public const int TYPE_WAIT = 8;
        public const int TYPE_DEFAULT = 9;
        public const int TYPE_TEST = 10;
        public const int TYPE_TEST2 = 11;
        public const int TYPE_SAVE_MENU = 12;
        public int type_;
        public const int TITLE_HEIGHT = 16;
        private int[][] menus_;
        /// <summary>
        /// Starts at -1, which is outside the range of any button index.
        /// </summary>
        public int result_ = -1;
        private int scrollMaximum_;
        private int scrollValue_;
        /// <summary>
        /// Index into selectButtons_ for dialogs. Constructors and InitDialog reset it to 0, and
        /// the three-argument MakeDialog overrides it.
        /// </summary>
        private int select_;
        /// <summary>
        /// Filled only by InitDialog. Talk, wait and constructor-built forms keep it null.
        /// </summary>
        private string[] selectButtons_;
        public int value1_;
        /// <summary>
        /// Menu item codes. The values skip 4, so 4 is not one of these named items.
        /// </summary>
        private const int MENU_SYSTEM = 0;
        private const int MENU_SAVE = 1;
        private const int MENU_CONFIG = 2;
        private const int MENU_TUTORIAL = 3;
        private const int MENU_EXIT = 5;
        private const int MENU_INFO = 6;
        private const int MENU_CONTINUE = 7;
        private const int MENU_NEWGAME = 8;
        private const int MENU_DELETE = 9;
        private int mapSelectNo;
        /// <summary>
        /// Every constructor in this block sets this to true, so every SubForm starts with it on.
        /// </summary>
        public bool untilActiveHide_;
        private int frame_;
        private int frame2_;
        private JThread th_;
        private int saveState_;
        public int arg1_;
        public int arg2_;
        /// <summary>
        /// Set only through MakeWait among the factories here. Other kinds keep the default of 0.
        /// </summary>
        public int wait_;
        public long touchInvalidTime_;
        public int TSubMenuX;
        public int TSubMenuY;
        private bool gotoTitle_;
        private InterstitialAd interstitial_;
        internal int TDialogSkip;
        internal bool touchDragCamera_;
        internal bool touchBuildDrag_;
        internal int TDragOn;
        internal int TDragStart;
        /// <summary>
        /// Created only by MakeTalkForm. For every other kind it stays null.
        /// </summary>
        private TextLayout textLay_;
        /// <summary>
        /// Pages of the talk text in order. textIdx_ chooses which page the layout was given, and
        /// it starts at 0.
        /// </summary>
        private string[] textAry_;
        private int textIdx_;
        private int textYValue;
        /// <summary>
        /// A second SubForm reference held by this one, null on every path shown here.
        /// </summary>
        private SubForm dialog_;
        private int x_;
        private int y_;
        /// <summary>
        /// Starts at -1 like dialogId_ and result_, and none of the constructors or factories here
        /// changes it.
        /// </summary>
        private int ZenkaiForm = -1;
    }
}
