using bririlin.unity.io;
using bririlin.unity.util;
using java.io;
using java.util;

namespace main {

	// ゲームのセーブ: 新しいゲームと書き出し(読み込みは LoadGame)
	public partial class AppData {
		public const int SAVE_LEVEL = 16;			// 今のセーブの形式
		public const int FIRST_AIRPLANE = 0;		// 新しいゲームの機体

		// ゲームのセーブの形: 入れ子の数(pros[0] = イベントの回数)、int / long / 文字列の初期値、バイナリの数
		public static int defSaveP_ = 1;
		public static int[] defSaveI_ = new int[160];
		public static long[] defSaveL_ = new long[SaveData.L_MAX];
		public static string[] defSaveS_ = new string[0];
		public static int defSaveB_ = BIN_MAX;

		// スロットに新しいゲームを作って書く。chara がチームの最初のメンバー
		public void NewGame (int slot, data.Character chara)
		{
			currentSaveSlot_ = slot;
			sysSave_.ints [SystemData.I_SELECT_SAVE] = slot;
			save_ = new SecureProperty (defSaveP_, defSaveI_, defSaveL_, defSaveS_, defSaveB_);
			save_.ints [SECURE_INT_PLAYING] = 1;
			save_.ints [SECURE_INT_LEVEL] = 1;
			NewData ();
			characters_ = new data.Character[characterSource_.Length];
			for (int i = 0; i < characterSource_.Length; ++i)
				characters_ [i] = new data.Character (i, characterSource_ [i]);
			characters_ = (data.Character[])AdjustDataList (characters_, data.IDataSpec.S_FIELD);
			characters_ [chara.id_] = chara;
			chara.state_ = data.Character.STATE_MEMBER;
			members_.AddElement (chara);
			sortiePilots_ [0] = battleTeam_ [0] = chara;

			var airplane = new game.Airplane ();
			airplane.Init (airplaneData_ [FIRST_AIRPLANE]);
			airplanes_.AddElement (airplane);
			PatchAirplaneIds ();
			sortiePlanes_ [0] = airplane;
			SaveAll ();
		}

		private delegate void Writer (OutputStream @out);

		private static byte[] Bin (Writer writer)
		{
			var @out = new ByteArrayOutputStream ();
			writer (@out);
			return @out.ToByteArray ();
		}

		private static void WriteList (OutputStream @out, Vector list)
		{
			StreamUtil.WriteInt (@out, list.Size ());
			for (int i = 0; i < list.Size (); ++i)
				((IStreamObject)list.ElementAt (i)).Serialize (@out);
		}

		private static void WriteInts (OutputStream @out, int[] values)
		{
			foreach (var v in values)
				StreamUtil.WriteInt (@out, v);
		}

		private static int IdOf (object o)
		{
			return o == null ? -1 : o is game.Airplane a ? a.id_ : ((data.Character)o).id_;
		}

		// ゲームのセーブを LoadGame の読む形で書く。前のセーブは RECORD_BACKUP に、写しを RECORD_MIRROR に残し、
		// システムデータにスロットを使っていると書く
		public override void SaveAll ()
		{
			var bins = save_.bins;
			save_.ints [SECURE_INT_SAVELEVEL] = SAVE_LEVEL;
			bins [46] = Bin (o => {
				var list = System.Array.FindAll (stageData_, s => s != null && s.IsChallenge ());
				StreamUtil.WriteInt (o, list.Length);
				foreach (var s in list)
					s.SaveChallenge (o);
			});
			bins [48] = Bin (o => {
				var list = System.Array.FindAll (mapEventData_, e => e != null && e.challenge_);
				StreamUtil.WriteInt (o, list.Length);
				foreach (var e in list)
					e.SaveChallenge (o);
			});
			bins [DI_STR_TABLE] = Bin (o => {
				StreamUtil.WriteInt (o, strTable_.Size ());
				for (int i = 0; i < strTable_.Size (); ++i)
					StreamUtil.WriteString (o, (string)strTable_.ElementAt (i));
			});
			bins [DI_POPUP_BUFFER] = Bin (o => {
				StreamUtil.WriteInt (o, popupScriptBuffer_.Size ());
				for (int i = 0; i < popupScriptBuffer_.Size (); ++i) {
					var pop = (object[])popupScriptBuffer_.ElementAt (i);
					StreamUtil.WriteByte (o, ((int[])pop [0]).Length);
					WriteInts (o, (int[])pop [0]);
					StreamUtil.WriteInt (o, ((java.lang.JInteger)pop [1]).IntValue ());
					StreamUtil.WriteString (o, (string)pop [2]);
					StreamUtil.WriteByte (o, ((int[])pop [3]).Length);
					WriteInts (o, (int[])pop [3]);
				}
			});
			bins [17] = Bin (hangar_.Serialize);
			bins [2] = Bin (o => {
				StreamUtil.WriteInt (o, characters_.Length);
				foreach (var c in characters_) {
					StreamUtil.WriteBoolean (o, c != null);
					if (c != null)
						c.Serialize (o);
				}
			});
			bins [16] = Bin (o => {
				StreamUtil.WriteInt (o, members_.Size ());
				for (int i = 0; i < members_.Size (); ++i)
					StreamUtil.WriteInt (o, IdOf (members_.ElementAt (i)));
			});
			save_.pros [0].ints = System.Array.ConvertAll (eventNum_, v => (SecureInt)v);
			bins [8] = Bin (o => {
				WriteList (o, airplanes_);
				WriteList (o, salvageAirplanes_);
				WriteList (o, trunkAirplanes_);
			});
			bins [9] = Bin (o => WriteList (o, parts_));
			bins [15] = Bin (o => {
				foreach (var a in recordReports_)
					foreach (var b in a)
						foreach (var v in b)
							StreamUtil.WriteLong (o, v);
			});
			foreach (var m in GetDataList ()) {
				var list = (data.BaseData[])m [0];
				var index = ((java.lang.JInteger)m [1]).IntValue ();
				bins [index] = Bin (o => {
					var saved = System.Array.FindAll (list, d => d != null);
					StreamUtil.WriteShort (o, saved.Length);
					foreach (var d in saved) {
						var b = Bin (d.Serialize);
						StreamUtil.WriteShort (o, d.id_);
						StreamUtil.Write (o, b, true);
					}
				});
			}
			bins [13] = Bin (o => {
				StreamUtil.WriteInt (o, hangar_.objects_.Size ());
				for (int i = 0; i < hangar_.objects_.Size (); ++i) {
					var items = (int[])hangar_.objects_.ElementAt (i);
					StreamUtil.WriteInt (o, items.Length);
					WriteInts (o, items);
				}
			});
			bins [14] = Bin (o => {
				StreamUtil.WriteInt (o, fukidashiHideFrame_.Length);
				WriteInts (o, fukidashiHideFrame_);
			});
			bins [20] = Bin (o => WriteList (o, cards_));
			bins [22] = Bin (o => WriteList (o, shopGoods_));
			bins [23] = Bin (o => {
				foreach (var c in sortiePilots_)
					StreamUtil.WriteInt (o, IdOf (c));
				foreach (var a in sortiePlanes_)
					StreamUtil.WriteInt (o, IdOf (a));
				for (int i = 0; i < 3; ++i)
					StreamUtil.WriteInt (o, IdOf (battleTeam_ [i]));
			});
			bins [DI_RESEARCH_BONUS] = Bin (o => {
				StreamUtil.WriteByte (o, researchAirplaneBonus_.Length);
				WriteInts (o, researchAirplaneBonus_);
				StreamUtil.WriteByte (o, researchPartsBonus_.Length);
				WriteInts (o, researchPartsBonus_);
			});
			bins [DI_ROOM_EMPHASIS] = Bin (o => {
				StreamUtil.WriteByte (o, roomObjectEmphasis_.Size ());
				for (int i = 0; i < roomObjectEmphasis_.Size (); ++i) {
					var e = (object[])roomObjectEmphasis_.ElementAt (i);
					StreamUtil.WriteByte (o, ((java.lang.JInteger)e [0]).IntValue ());
					StreamUtil.WriteByte (o, ((java.lang.JInteger)e [1]).IntValue ());
					StreamUtil.WriteBoolean (o, e [2] != null);
					if (e [2] != null)
						((game.DataPack)e [2]).Serialize (o);
				}
			});
			bins [DI_RECRUIT_ENTRY] = Bin (o => {
				StreamUtil.WriteBoolean (o, recruitRun_);
				if (!recruitRun_)
					return;
				StreamUtil.WriteInt (o, recruitRequire_.Length);
				WriteInts (o, recruitRequire_);
				StreamUtil.WriteString (o, recruitUser_);
				StreamUtil.WriteInt (o, recruitEntry_.Length);
				foreach (var b in recruitEntry_)
					StreamUtil.Write (o, b, true);
				StreamUtil.WriteLong (o, recruitTimeMax_);
				StreamUtil.WriteLong (o, recruitBegin_);
			});
			bins [DI_DERIVE_LOG] = Bin (o => WriteLogs (o, mercenaryLog_));
			bins [DI_INT_HELPER_LOG] = Bin (o => WriteLogs (o, helperLog_));
			bins [DI_PUPIL_LOGIN_INFO] = Bin (o => {
				WriteInts (o, pupilLoginInfo_);
				WriteLogs (o, pupilLoginItems_);
			});
			bins [PI_PUPIL_LIST] = Bin (o => {
				StreamUtil.WriteByte (o, pupilList_.Size ());
				for (int i = 0; i < pupilList_.Size (); ++i)
					StreamUtil.WriteInt (o, IdOf (pupilList_.ElementAt (i)));
			});
			bins [PI_QUEST_LIST] = Bin (o => WriteList (o, questList_));
			bins [38] = Bin (o => {
				var list = System.Array.FindAll (items_, item => item != null);
				StreamUtil.WriteInt (o, list.Length);
				foreach (var item in list)
					item.Serialize (o);
			});
			bins [DI_OVERFLOW_GOODS] = Bin (o => WriteList (o, overflowGoods_));
			bins [DI_PLAY_POINT] = Bin (o => {
				StreamUtil.WriteLong (o, lastPlayPoint_);
				foreach (var a in lastPlayPointDetails_)
					foreach (var v in a)
						StreamUtil.WriteLong (o, v);
				WriteInts (o, new[]{ playPointDecoId_, playPointDecoRank_, playPointClearArea_, playPointClearStage_ });
				StreamUtil.WriteLong (o, playPointHighScore_);
			});
			bins [DI_MM_BACKNUMBER] = Bin (o => {
				StreamUtil.WriteInt (o, backnumber_.Size ());
				for (int i = 0; i < backnumber_.Size (); ++i) {
					var b = (object[])backnumber_.ElementAt (i);
					StreamUtil.WriteInt (o, ((java.lang.JInteger)b [0]).IntValue ());
					StreamUtil.WriteString (o, (string)b [1]);
				}
			});
			bins [DI_IT_ADV_RECORD] = Bin (o => {
				StreamUtil.WriteInt (o, advInventoryRecord_.Length);
				WriteInts (o, advInventoryRecord_);
			});
			bins [DI_CHALLENGE_OPTION] = Bin (o => {
				StreamUtil.WriteArray (o, challengePilots_, 4);
				StreamUtil.WriteArray (o, challengePlanes_, 4);
				StreamUtil.WriteInt (o, challengeStage_);
				StreamUtil.WriteInt (o, challengeStart_);
				StreamUtil.WriteArray (o, challengeItems_, 4);
				StreamUtil.WriteInt (o, challengeLunch_);
				StreamUtil.WriteBoolean (o, challengeLunchTicket_);
				StreamUtil.WriteBoolean (o, challengeCoop_ != null);
				if (challengeCoop_ != null)
					challengeCoop_.Serialize (o);
			});
			bins [DI_TOUCH_GUIDE] = Bin (o => StreamUtil.WriteArray (o, touchGuide_, 4));
			bins [DI_LOTTERY_GIFT] = Bin (o => {
				StreamUtil.WriteInt (o, lotteryGiftBuffer_.Count);
				foreach (var pack in lotteryGiftBuffer_)
					pack.Serialize (o);
			});
			bins [DI_USAGE_ITEMS] = Bin (o => StreamUtil.WriteArray (o, usingItems_.ToArray (), 4));
			bins [DI_TRIAL_EVENT] = Bin (o => StreamUtil.WriteArray (o, trialEvents_, 4));
			bins [DI_COMPENSATION] = Bin (o => StreamUtil.WriteArray (o, compensations_.ToArray (), 4));
			bins [DI_ARENA_LOG] = Bin (o => {
				StreamUtil.WriteArray (o, arenaLog_ [0].ToArray (), 4);
				StreamUtil.WriteArray (o, arenaLog_ [1].ToArray (), 4);
			});
			bins [0] = Bin (o => WriteList (o, delayEvents_));
			bins [DI_CHECK_SCRIPT] = Bin (o => {
				StreamUtil.WriteInt (o, checkScriptWait_);
				WriteInts (o, checkScriptIndex_);
			});
			bins [DI_BRIRILIN] = system.BririlinService.GetInstance ().SaveGame ();

			var data = save_.Save ();
			var record = RCI_DATA + currentSaveSlot_;
			var previous = RecordStore.ReadRecord (RC_SAVE, record);
			if (previous != null && previous.Length > 0)
				RecordStore.WriteRecord (RC_SAVE, SaveData.RECORD_BACKUP, previous);
			RecordStore.WriteRecord (RC_SAVE, record, data);
			RecordStore.WriteRecord (RC_SAVE, SaveData.RECORD_MIRROR, data);
			sysSave_.ints [SystemData.I_SAVE_DATA_EXIST_0 + currentSaveSlot_] = currentSaveSlot_;
			SaveSystem ();
		}

		// int[] の並び(数と各 int[] の中身)
		private static void WriteLogs (OutputStream @out, Vector logs)
		{
			StreamUtil.WriteInt (@out, logs.Size ());
			for (int i = 0; i < logs.Size (); ++i)
				WriteInts (@out, (int[])logs.ElementAt (i));
		}
	}
}
