using System.Collections.Generic;
using java.util;

namespace main {

	// ゲームのデータ: マスターデータ(Resources/data/*.txt)と、ゲームのセーブに入る状態
	public partial class AppData : bririlin.unity.ui.SaveRecorder {

		// save_.ints の添字
		public const int SECURE_INT_SAVELEVEL = 0;		// セーブの形式(SAVE_LEVEL)
		public const int SECURE_INT_LEVEL = 1;			// チームのレベル
		public const int SECURE_INT_PHOTO_POINT = 2;
		public const int SECURE_INT_OPEN_MAP_PARTS = 3;
		public const int SECURE_INT_OPEN_MAP_PARTS_T = 4;
		public const int SECURE_INT_MAXFLOORMYROOM = 5;
		public const int SECURE_INT_CHK_INIT = 6;
		public const int SECURE_INT_PLAYING = 8;		// ゲームがある(!= 0)
		// 24: チームのランク、115: もらった新しいフレンドのボーナスの数、154: 紹介した人の数(FriendForm)
		public const int SECURE_INT_FLAGS = 32;			// 進行フラグ 32個ずつ 8 つ(Check)
		// 47: まだコインの口座(MyCoin)に入れていないコイン

		// save_.bins の添字(0, 2, 8, 9, 13-17, 20, 22, 23, 38, 46, 48 は LoadGame が直に使う)
		public const int DI_STR_TABLE = 1;
		public const int DI_POPUP_BUFFER = 3;
		public const int DI_RESEARCH_BONUS = 4;
		public const int DI_ROOM_EMPHASIS = 5;
		public const int DI_RECRUIT_ENTRY = 6;
		public const int DI_DERIVE_LOG = 7;
		public const int DI_INT_HELPER_LOG = 10;
		public const int DI_PUPIL_LOGIN_INFO = 11;
		public const int DI_OVERFLOW_GOODS = 12;
		public const int DI_PLAY_POINT = 18;
		public const int DI_MM_BACKNUMBER = 19;
		public const int DI_IT_ADV_RECORD = 21;
		public const int DI_CHALLENGE_OPTION = 24;
		public const int DI_TOUCH_GUIDE = 25;
		public const int DI_LOTTERY_GIFT = 26;
		public const int DI_USAGE_ITEMS = 27;
		public const int DI_TRIAL_EVENT = 28;
		public const int DI_COMPENSATION = 29;
		public const int DI_ARENA_LOG = 30;
		public const int DI_CHECK_SCRIPT = 31;
		public const int DI_BRIRILIN = 32;
		public const int PI_PUPIL_LIST = 33;
		public const int PI_QUEST_LIST = 34;
		public const int DI_AIRPLANE_DATA = 35;
		public const int DI_PARTS_DATA = 36;
		public const int DI_ITEM_DATA = 37;
		public const int DI_STAGE_DATA = 39;
		public const int DI_MAP_EVENT_DATA = 40;
		public const int DI_AREA_DATA = 41;
		public const int DI_QUEST_DATA = 42;
		public const int DI_CREATURE_DATA = 43;
		public const int DI_CAMPAIGN_DATA = 44;
		public const int DI_DECORATION_DATA = 45;
		public const int DI_TOWN_DATA = 47;
		public const int DI_TECHNOLOGY_DATA = 49;
		public const int BIN_MAX = 50;

		public const int GAME_ROOM_MATHCHIKU = 4;	// 研究ボーナスのある機体の区分
		public const int CMP_INIT_SET = 0;			// campaignData_: 初期セット
		public const int AREA_CHALLENGE = 1;		// areaData_: チャレンジのエリア
		public const int FLAG_LABORATORY = 0;		// 研究所ができた
		public const int TARGET_GOOGLE = 0;
		public const int TARGET_AMAZON = 1;
		public const int TARGET_APPLE = 2;

		private static AppData instance_;

		// マスターデータ
		public string[][] characterSource_;
		public data.AirplaneData[] airplaneData_;
		public data.PartsData[] partsData_;
		public data.ItemData[] itemData_;
		public data.SkillData[] skillData_;
		public data.AreaData[] areaData_;
		public data.AreaData challengeArea_;
		public data.CampaignData[] campaignData_;
		public data.QuestData[] questData_;
		// この版のデータに行の無い表
		public data.StageData[] stageData_ = new data.StageData[0];
		public data.MapEventData[] mapEventData_ = new data.MapEventData[0];
		public data.CreatureData[] creatureData_ = new data.CreatureData[0];
		public data.PhotoBonusData[] photoBonusData_ = new data.PhotoBonusData[0];
		public data.DecorationData[] decorationData_ = new data.DecorationData[0];
		public data.TownData[] townData_ = new data.TownData[0];
		public data.TechnologyData[] technologyData_ = new data.TechnologyData[0];
		public data.BaseData[] eventData_ = new data.BaseData[0];
		public data.BaseData[] partsCategoryData_ = new data.BaseData[0];
		public data.BaseData[] gameData_;			// 売り物になるデータ(機体, パーツ, アイテム)

		// ゲームの状態
		public int currentSaveSlot_;
		public bririlin.unity.util.SecureProperty save_;
		public data.Character[] characters_;
		public Vector members_;
		public Vector strTable_;
		public Vector popupScriptBuffer_;
		public game.room.Hangar hangar_;
		public int[] eventNum_;
		public Vector airplanes_;
		public Vector salvageAirplanes_;
		public Vector trunkAirplanes_;
		public Vector parts_;
		public long[][][] recordReports_;
		public Vector objects_;
		public int[] fukidashiHideFrame_;
		public Vector cards_;
		public Vector shopGoods_;
		public Vector overflowGoods_;
		public data.Character[] sortiePilots_;
		public game.Airplane[] sortiePlanes_;
		public data.Character[] battleTeam_;
		public int[] researchAirplaneBonus_;
		public int[] researchPartsBonus_;
		public Vector roomObjectEmphasis_;
		public bool recruitRun_;
		public int[] recruitRequire_;
		public string recruitUser_;
		public byte[][] recruitEntry_;
		public long recruitTimeMax_;
		public long recruitBegin_;
		public Vector mercenaryLog_;
		public Vector helperLog_;
		public int[] pupilLoginInfo_;
		public Vector pupilLoginItems_;
		public Vector pupilList_;
		public bool isLoginPupil_;
		public Vector questList_;
		public game.Item[] items_;
		public long lastPlayPoint_;
		public long[][] lastPlayPointDetails_;
		public int playPointDecoId_;
		public int playPointDecoRank_;
		public int playPointClearArea_;
		public int playPointClearStage_;
		public long playPointHighScore_;
		public Vector backnumber_;
		public int[] advInventoryRecord_;
		public int[] challengePilots_;
		public int[] challengePlanes_;
		public int challengeStage_;
		public int challengeStart_;
		public int[] challengeItems_;
		public int challengeLunch_;
		public bool challengeLunchTicket_;
		public game.LobbyPlayer challengeCoop_;
		public int[][] touchGuide_;
		public List<game.DataPack> lotteryGiftBuffer_;
		public List<long[]> usingItems_;
		public game.TrialEvent[] trialEvents_;
		public List<string> compensations_;
		public List<game.ArenaLog>[] arenaLog_;
		public Vector delayEvents_;
		public int checkScriptWait_;
		public int[] checkScriptIndex_;
		public int[] airplaneImages_ = new int[0];	// 画像の要る機体データの id

		public AppData ()
		{
			instance_ = this;
			sysSave_ = new bririlin.unity.util.SecureProperty (0, SystemData.defSysI_, new long[0], SystemData.defSysS_, 0);
			characterSource_ = LoadTable ("character");
			airplaneData_ = LoadTable ("airplane", (i, row) => new data.AirplaneData (i, row));
			partsData_ = LoadTable ("parts", (i, row) => new data.PartsData (i, row));
			itemData_ = LoadTable ("item", (i, row) => new data.ItemData (i, row));
			skillData_ = LoadTable ("skill", (i, row) => new data.SkillData (i, row));
			areaData_ = LoadTable ("area", (i, row) => new data.AreaData (i, row));
			campaignData_ = LoadTable ("campaign", (i, row) => new data.CampaignData (i, row));
			questData_ = LoadTable ("quest", (i, row) => new data.QuestData (i, row));
			challengeArea_ = areaData_ [AREA_CHALLENGE];
			var goods = new List<data.BaseData> (airplaneData_);
			goods.AddRange (partsData_);
			goods.AddRange (itemData_);
			gameData_ = goods.ToArray ();
			NewData ();
		}

		public static AppData GetInstance ()
		{
			if (instance_ == null)
				new AppData ();
			return instance_;
		}

		// 表: 1行1データ、列はタブ区切り、# の行は説明
		private static string[][] LoadTable (string name)
		{
			var rows = new List<string[]> ();
			foreach (var line in UnityEngine.Resources.Load<UnityEngine.TextAsset> ("data/" + name).text.Split ('\n')) {
				if (line.Length > 0 && line [0] != '#')
					rows.Add (line.Split ('\t'));
			}
			return rows.ToArray ();
		}

		private static T[] LoadTable<T> (string name, System.Func<int, string[], T> make)
		{
			var rows = LoadTable (name);
			var list = new T[rows.Length];
			for (int i = 0; i < rows.Length; ++i)
				list [i] = make (i, rows [i]);
			return list;
		}

		// セーブごとの状態を新しいゲームの状態にする(読み込んだチャレンジのステージとイベントは残す)
		public void NewData ()
		{
			foreach (var m in GetDataList ()) {
				foreach (var d in (data.BaseData[])m [0]) {
					if (d != null && !(d is data.StageData s && s.IsChallenge ()) && !(d is data.MapEventData e && e.challenge_))
						d.NewGame ();
				}
			}
			items_ = new game.Item[itemData_.Length];
			for (int i = 0; i < items_.Length; ++i) {
				items_ [i] = new game.Item ();
				items_ [i].id_ = i;
				items_ [i].NewGame ();
			}
			members_ = new Vector ();
			strTable_ = new Vector ();
			popupScriptBuffer_ = new Vector ();
			hangar_ = new game.room.Hangar ();
			eventNum_ = new int[eventData_.Length];
			airplanes_ = new Vector ();
			salvageAirplanes_ = new Vector ();
			trunkAirplanes_ = new Vector ();
			parts_ = new Vector ();
			recordReports_ = JTool.MakeArray<long[][][]> (new int[]{ 2, 2, 7 });
			objects_ = new Vector ();
			fukidashiHideFrame_ = new int[8];
			cards_ = new Vector ();
			shopGoods_ = new Vector ();
			overflowGoods_ = new Vector ();
			sortiePilots_ = new data.Character[4];
			sortiePlanes_ = new game.Airplane[4];
			battleTeam_ = new data.Character[3];
			researchAirplaneBonus_ = new int[GAME_ROOM_MATHCHIKU];
			researchPartsBonus_ = new int[partsCategoryData_.Length];
			roomObjectEmphasis_ = new Vector ();
			recruitRun_ = false;
			mercenaryLog_ = new Vector ();
			helperLog_ = new Vector ();
			pupilLoginInfo_ = new int[5];
			pupilLoginItems_ = new Vector ();
			pupilList_ = new Vector ();
			questList_ = new Vector ();
			lastPlayPoint_ = playPointHighScore_ = 0;
			lastPlayPointDetails_ = JTool.MakeArray<long[][]> (new int[]{ 4, 2 });
			playPointDecoId_ = playPointDecoRank_ = playPointClearArea_ = playPointClearStage_ = -1;
			backnumber_ = new Vector ();
			advInventoryRecord_ = new int[0];
			challengePilots_ = new[]{ -1, -1, -1 };
			challengePlanes_ = new[]{ -1, -1, -1 };
			challengeItems_ = new int[0];
			challengeStage_ = challengeStart_ = challengeLunch_ = -1;
			challengeLunchTicket_ = false;
			challengeCoop_ = null;
			touchGuide_ = JTool.MakeArray<int[][]> (new int[]{ 31, 2 });
			lotteryGiftBuffer_ = new List<game.DataPack> ();
			usingItems_ = new List<long[]> ();
			trialEvents_ = new game.TrialEvent[0];
			compensations_ = new List<string> ();
			arenaLog_ = new[]{ new List<game.ArenaLog> (), new List<game.ArenaLog> () };
			delayEvents_ = new Vector ();
			InitCheckScriptData ();
		}

		// セーブする状態を持つマスターデータと、そのセーブの添字
		public object[][] GetDataList ()
		{
			return new object[][] {
				new object[]{ airplaneData_, new java.lang.JInteger (DI_AIRPLANE_DATA) },
				new object[]{ partsData_, new java.lang.JInteger (DI_PARTS_DATA) },
				new object[]{ itemData_, new java.lang.JInteger (DI_ITEM_DATA) },
				new object[]{ stageData_, new java.lang.JInteger (DI_STAGE_DATA) },
				new object[]{ mapEventData_, new java.lang.JInteger (DI_MAP_EVENT_DATA) },
				new object[]{ areaData_, new java.lang.JInteger (DI_AREA_DATA) },
				new object[]{ questData_, new java.lang.JInteger (DI_QUEST_DATA) },
				new object[]{ creatureData_, new java.lang.JInteger (DI_CREATURE_DATA) },
				new object[]{ campaignData_, new java.lang.JInteger (DI_CAMPAIGN_DATA) },
				new object[]{ decorationData_, new java.lang.JInteger (DI_DECORATION_DATA) },
				new object[]{ townData_, new java.lang.JInteger (DI_TOWN_DATA) },
				new object[]{ technologyData_, new java.lang.JInteger (DI_TECHNOLOGY_DATA) },
			};
		}

		// 仕様(IDataSpec)に入っていないデータを外す。配列の型はそのまま
		public object AdjustDataList (data.BaseData[] list, int spec)
		{
			var adjusted = (data.BaseData[])list.Clone ();
			for (int i = 0; i < adjusted.Length; ++i) {
				var c = adjusted [i] as data.Character;
				if (c != null && (c.spec_ & (1 << spec)) == 0)
					adjusted [i] = null;
			}
			return adjusted;
		}

		// id の無い機体、重なった id の機体に新しい id を振る
		public void PatchAirplaneIds ()
		{
			var used = new HashSet<int> ();
			var next = 0;
			foreach (var list in new[]{ airplanes_, salvageAirplanes_, trunkAirplanes_ }) {
				for (int i = 0; i < list.Size (); ++i)
					next = System.Math.Max (next, ((game.Airplane)list.ElementAt (i)).id_ + 1);
			}
			foreach (var list in new[]{ airplanes_, salvageAirplanes_, trunkAirplanes_ }) {
				for (int i = 0; i < list.Size (); ++i) {
					var a = (game.Airplane)list.ElementAt (i);
					if (a.id_ < 0 || !used.Add (a.id_))
						used.Add (a.id_ = next++);
				}
			}
		}

		public game.Airplane SearchAirplane (int id)
		{
			foreach (var list in new[]{ airplanes_, salvageAirplanes_, trunkAirplanes_ }) {
				for (int i = 0; i < list.Size (); ++i) {
					var a = (game.Airplane)list.ElementAt (i);
					if (a.id_ == id)
						return a;
				}
			}
			return null;
		}

		public void InitCheckScriptData ()
		{
			checkScriptWait_ = 0;
			checkScriptIndex_ = new int[data.CheckScript.CRP_MAX];
		}

		// 画像の要る機体(持っている機体の機体データ)を数え直す
		public void UpdateAirplaneImages (bool force)
		{
			var ids = new SortedSet<int> ();
			foreach (var list in new[]{ airplanes_, salvageAirplanes_, trunkAirplanes_ }) {
				for (int i = 0; i < list.Size (); ++i)
					ids.Add (((game.Airplane)list.ElementAt (i)).dataId_);
			}
			if (force || !ids.SetEquals (airplaneImages_))
				airplaneImages_ = new List<int> (ids).ToArray ();
		}

		// 写真ポイントの合計で届いた写真ボーナスを開く
		public void UpdatePhotoBonus ()
		{
			foreach (var bonus in photoBonusData_) {
				if (bonus != null && bonus.points_ <= save_.ints [SECURE_INT_PHOTO_POINT])
					bonus.Find (true);
			}
		}

		public void AddErrorLog (string text)
		{
			if (bririlin.common.cfg.Config.PRINT)
				bririlin.unity.util.Log.Info (text);
		}

		public static int ClampMin (int v, int min)
		{
			return v < min ? min : v;
		}

		public static int ClampMax (int v, int max)
		{
			return v > max ? max : v;
		}

		public static long ClampMax (long v, long max)
		{
			return v > max ? max : v;
		}

		// ゲームの時刻(デバッグで進めた時間を含む)
		public static long GetTimeMillis ()
		{
			var save = instance_ != null ? instance_.save_ : null;
			return java.lang.JSystem.CurrentTimeMillis () + (save != null ? (long)save.lngs [SaveData.L_DEBUG_RESTTIME] : 0L);
		}

		// パックした品(種類 << 24 | id)を戻す。読めなければ null
		public game.DataPack UnpackElements (int packed)
		{
			return game.DataPack.Unpack (packed);
		}

		private static readonly long[] MONEY_CHOICES = { 500, 1000, 1500, 2000, 3000 };

		public long RandomChoiceMoney ()
		{
			return MONEY_CHOICES [Util.Random (MONEY_CHOICES.Length)];
		}

		// ポップアップで見せるスクリプト: theme は {種類(27 = アイテム取得), アイテム, 個数}
		public void AddPopupScriptBuffer (int genre, int[] theme, int wait, string text, int eventId, int count)
		{
			popupScriptBuffer_.AddElement (new object[]{ theme, new java.lang.JInteger (eventId), text, new[]{ genre, wait, count } });
		}

		// 進行フラグ
		public bool Check (int flag)
		{
			return (save_.ints [SECURE_INT_FLAGS + flag / 32] & (1 << (flag % 32))) != 0;
		}

		// スクリプト({遅延イベント id, 待ち})が起こす遅延イベントの id
		public int GetDelayId (int[] script)
		{
			return script.Length > 0 ? script [0] : -1;
		}

		// スクリプトを実行する: 遅延イベントを積む
		public void ExecuteScript (int[] script, bool force)
		{
			if (GetDelayId (script) == -1)
				return;
			var de = new game.DelayEvent ();
			de.delayId_ = script [0];
			de.wait_ = script [1];
			delayEvents_.AddElement (de);
		}

		public int GetPlatform ()
		{
			return bririlin.common.cfg.Config.APPLI_TYPE == bririlin.common.cfg.Config.APPLITYPE_IPHONE ? TARGET_APPLE : TARGET_GOOGLE;
		}

		// チームのリーダー(ゲームが無ければ null)
		public data.Character GetLeader ()
		{
			return save_ != null && members_.Size () > 0 ? (data.Character)members_.ElementAt (0) : null;
		}

		// LoadGame の Util.Random (AppData.cs は bririlin.unity.m3d4.util3d を取り込まない)
		private static class Util {
			public static int Random (int n)
			{
				return bririlin.unity.m3d4.util3d.Util.Random (n);
			}
		}
	}
}
