/*
 * Restores one save slot into the live game state. It records the slot in the system save, reads
 * the slot's record unless bytes are passed in, and decodes them into a SecureProperty whose
 * `bins` sections are each read through a fresh ByteArrayInputStream. Most sections are
 * count-prefixed lists read in a fixed field order. After the raw reads come several steps:
 * deserialization finalizing between `DataPack.BeginDeserialize` and `EndDeserialize`, discovery
 * and opening of data entries, migrations keyed on `SECURE_INT_SAVELEVEL`, and recomputed photo
 * points. After the record store is closed, the sections are emptied, quest rewards and
 * present-item stocks are reconciled, and a few one-time patches run.
 */
using java.util;

namespace main {

	public partial class AppData : bririlin.unity.ui.SaveRecorder {

			/// <summary>
			/// When `saveData` is null, the bytes come from record `RCI_DATA + slot` of `RC_SAVE`.
			/// There is no outer catch, so a failing read or decode propagates to the caller after
			/// the finally block closes the stream and store. In that case everything after the
			/// finally block is skipped.
			/// </summary>
			public  void  LoadGame (int slot, byte [] saveData = null)
			{
				bririlin.unity.io.RecordStore recordStore = null;
				java.io.ByteArrayInputStream @in = null;
		
				// The slot is written to both `currentSaveSlot_` and the system save. It is
				// persisted through `base.SaveSystem` before anything is read, so the selection is
				// stored even if the load then throws.
				currentSaveSlot_ = slot;
				sysSave_.ints [SystemData.I_SELECT_SAVE] = slot;
		
				base.SaveSystem ();
		
				// Reset before the try so that both goods lists are empty vectors even if loading
				// fails before their own sections are reached.
				shopGoods_ = new java.util.Vector ();
				overflowGoods_ = new java.util.Vector ();
		
				try {
					recordStore = bririlin.unity.io.RecordStore.OpenRecordStore (RC_SAVE);
			
					if (saveData == null)
						saveData = bririlin.unity.io.RecordStore.ReadRecord (RC_SAVE, RCI_DATA + currentSaveSlot_);
			
					var buffer = saveData;
					// A fresh SecureProperty is built from the default tables and then filled by
					// `Load`. Every later section read goes through this `save_`.
					save_ = new bririlin.unity.util.SecureProperty (defSaveP_, defSaveI_, defSaveL_, defSaveS_, defSaveB_);
					save_.Load (buffer);
			
					// A positive amount in `ints[47]` is credited to MyCoin and then zeroed in
					// `save_`, so this same in-memory save cannot credit it a second time.
					if (save_.ints [47] > 0) {
						var coin = system.coin.MyCoin.GetInstance ();
						coin.AddCoin (save_.ints [47], null);
						save_.ints [47] = 0;
					}
			
					// Challenge stages are dropped and replaced by the ones stored in `bins[46]`.
					// An id beyond the array grows it to id + 1. For example, length 10 and id 12
					// give a 13-slot array with the old 10 copied and slots 10 to 11 left null.
					for (int i = 0, length = stageData_.Length; i < length; ++i) {
						if (stageData_ [i] != null && stageData_ [i].IsChallenge ()) {
							stageData_ [i] = null;
						}
					}
			
					@in = new java.io.ByteArrayInputStream (save_.bins [46]);
					{
						var num = bririlin.unity.util.StreamUtil.ReadInt (@in);
				
						for (int i = 0; i < num; ++i) {
							var stageData = new data.StageData ();
							stageData.LoadChallenge (@in);
					
							if (stageData.id_ >= stageData_.Length) {
								var datas = new data.StageData [stageData.id_ + 1];
								System.Array.Copy (stageData_, 0, datas, 0, stageData_.Length);
								stageData_ = datas;
							}
							stageData_ [stageData.id_] = stageData;
						}
					}
					@in.Close ();
			
					// Map events from `bins[48]` use the same grow-and-place rule as the challenge
					// stages above.
					@in = new java.io.ByteArrayInputStream (save_.bins [48]);
					{
						var num = bririlin.unity.util.StreamUtil.ReadInt (@in);
				
						for (int i = 0; i < num; ++i) {
							var mapEventData = new data.MapEventData ();
							mapEventData.LoadChallenge (@in);
					
							if (mapEventData.id_ >= mapEventData_.Length) {
								data.MapEventData[] datas = new data.MapEventData[mapEventData.id_ + 1];
								System.Array.Copy (mapEventData_, 0, datas, 0, mapEventData_.Length);
								mapEventData_ = datas;
							}
							mapEventData_ [mapEventData.id_] = mapEventData;
						}
					}
					@in.Close ();
			
					// `NewData` runs before `DataPack.BeginDeserialize`. Every DataPack read from
					// here on falls inside that bracket, which `EndDeserialize` closes only after
					// characters and hangar are finalized.
					NewData ();
					game.DataPack.BeginDeserialize ();
			
					strTable_ = new java.util.Vector ();
					// An empty string-table section is not read at all and leaves `strTable_` as
					// an empty vector.
					if (save_.bins [DI_STR_TABLE].Length > 0) {
						@in = new java.io.ByteArrayInputStream (save_.bins [DI_STR_TABLE]);
						var size = bririlin.unity.util.StreamUtil.ReadInt (@in);
						for (int i = 0; i < size; ++i)
							strTable_.AddElement (bririlin.unity.util.StreamUtil.ReadString (@in));
						@in.Close ();
					}
			
					{
						// Each popup entry is a byte-counted int array, an int event id, a string,
						// and a second byte-counted int array. It is stored as `object[]{con,
						// JInteger eid, ss, co}`. The present-stock reconciliation near the end
						// reads element 0 of these entries as the theme.
						@in = new java.io.ByteArrayInputStream (save_.bins [DI_POPUP_BUFFER]);
				
						popupScriptBuffer_ = new java.util.Vector ();
						var size = bririlin.unity.util.StreamUtil.ReadInt (@in);
						for (int i = 0; i < size; ++i) {
							var con = new int[bririlin.unity.util.StreamUtil.ReadByte (@in)];
							for (int ci = 0; ci < con.Length; ++ci)
								con [ci] = bririlin.unity.util.StreamUtil.ReadInt (@in);
							var eid = bririlin.unity.util.StreamUtil.ReadInt (@in);
							var ss = bririlin.unity.util.StreamUtil.ReadString (@in);
					
							var code = bririlin.unity.util.StreamUtil.ReadByte (@in);
							var co = new int[code];
							for (int ci = 0; ci < co.Length; ++ci)
								co [ci] = bririlin.unity.util.StreamUtil.ReadInt (@in);
					
							popupScriptBuffer_.AddElement (new object[]{ con, new java.lang.JInteger (eid), ss, co });
						}
				
						@in.Close ();
					}
			
					{
						@in = new java.io.ByteArrayInputStream (save_.bins [17]);
				
						hangar_ = new game.room.Hangar ();
						hangar_.Deserialize (@in);
				
						@in.Close ();
					}
			
					{
						// Characters are first rebuilt from `characterSource_` and
						// `AdjustDataList`. The saved count then decides the final array: existing
						// entries are copied, missing slots get a bare `Character(i)`, saved
						// indexes past the array are skipped, and only entries whose leading
						// boolean is true carry serialized data.
						characters_ = new data.Character[characterSource_.Length];
						for (int i = 0, length = characterSource_.Length; i < length; ++i) {
							characters_ [i] = new data.Character (i, characterSource_ [i]);
						}
						characters_ = (data.Character[])AdjustDataList (characters_, data.IDataSpec.S_FIELD);
				
						@in = new java.io.ByteArrayInputStream (save_.bins [2]);
				
						var num = bririlin.unity.util.StreamUtil.ReadInt (@in);
						var size = ClampMin (characters_.Length, num);
						var datas = new data.Character[size];
						java.lang.JSystem.Arraycopy (characters_, 0, datas, 0, ClampMax (characters_.Length, datas.Length));
						for (int i = 0; i < num; ++i) {
							if (i >= datas.Length)
								continue;
						
							if (datas [i] == null)
								datas [i] = new data.Character (i);
					
							if (bririlin.unity.util.StreamUtil.ReadBoolean (@in))
								datas [i].Deserialize (@in);
						}
						characters_ = datas;
				
						@in.Close ();
					}
					// Member ids index into `characters_`, so this must follow the character
					// section. Out-of-range ids are logged and dropped. Only characters whose
					// `state_` is `STATE_MEMBER` are added.
					@in = new java.io.ByteArrayInputStream (save_.bins [16]);
			
					members_ = new java.util.Vector ();
			
					{
						var num = bririlin.unity.util.StreamUtil.ReadInt (@in);
						for (int i = 0; i < num; ++i) {
							var index = bririlin.unity.util.StreamUtil.ReadInt (@in);
							if (index >= characters_.Length) {
								AddErrorLog ("メンバーが消失:" + index + "/" + characters_.Length);
							}
							if (index < characters_.Length && characters_ [index].state_ == data.Character.STATE_MEMBER) {
								members_.AddElement (characters_ [index]);
							}
						}
					}
			
					@in.Close ();
					
					{
						// Copies the shorter of the saved event counts and `eventData_.Length`.
						// Saved values beyond the table are ignored, and events with no saved
						// value stay 0.
						eventNum_ = new int[eventData_.Length];
						var num = save_.pros [0].ints.Length < eventNum_.Length ? save_.pros [0].ints.Length : eventNum_.Length;
						for (int i = 0; i < num; ++i) {
							eventNum_ [i] = save_.pros [0].ints [i];
						}
					}
					
					// `bins[8]` holds three airplane lists back to back: owned, salvage, then
					// trunk. The read order must match the write order. Saves below level 13 have
					// no trunk list and leave `trunkAirplanes_` empty.
					@in = new java.io.ByteArrayInputStream (save_.bins [8]);
					airplanes_ = new java.util.Vector ();
					var airplaneNum = bririlin.unity.util.StreamUtil.ReadInt (@in);
					for (int j = 0; j < airplaneNum; ++j) {
						var airplane = new game.Airplane ();
						airplane.Deserialize (@in);
						airplanes_.AddElement (airplane);
					}
			
					salvageAirplanes_ = new java.util.Vector ();
					var salvageNum = bririlin.unity.util.StreamUtil.ReadInt (@in);
					for (int j = 0; j < salvageNum; ++j) {
						var airplane = new game.Airplane ();
						airplane.Deserialize (@in);
						salvageAirplanes_.AddElement (airplane);
					}
			
					trunkAirplanes_ = new java.util.Vector ();
					
					if (save_.ints [SECURE_INT_SAVELEVEL] >= 13) {
						int num = bririlin.unity.util.StreamUtil.ReadInt (@in);
						for (int i = 0; i < num; ++i) {
							var airplane = new game.Airplane ();
							airplane.Deserialize (@in);
							trunkAirplanes_.AddElement (airplane);
						}
					}
					
					@in.Close ();
			
					// Runs only once all three airplane lists are in memory.
					PatchAirplaneIds ();
			
					@in = new java.io.ByteArrayInputStream (save_.bins [9]);
			
					parts_ = new java.util.Vector ();
					var partsNum = bririlin.unity.util.StreamUtil.ReadInt (@in);
					for (int j = 0; j < partsNum; ++j) {
						var parts = new game.Parts ();
						parts.Deserialize (@in);
						parts_.AddElement (parts);
					}
			
					@in.Close ();
			
					// The report table is fixed at 2×2×7 longs. Any exception while filling it is
					// swallowed, so a short or damaged section stops the fill without failing the
					// load.
					@in = new java.io.ByteArrayInputStream (save_.bins [15]);
					try {
						recordReports_ = java.util.JTool.MakeArray<long[][][]> (new int[]{
							2,
							2,
							7
						});
						for (int i = 0; i < recordReports_.Length; ++i) {
							for (int j = 0; j < recordReports_ [i].Length; ++j) {
								for (int k = 0; k < recordReports_[i][j].Length; ++k)
									recordReports_ [i][j] [k] = bririlin.unity.util.StreamUtil.ReadLong (@in);
							}
						}
					} catch (System.Exception) {
					}
					@in.Close ();
			
					// Each element of `GetDataList` pairs a `BaseData` array with its section
					// index. The section holds a short count, then per record a short id, an int
					// byte size and the payload. Records whose id is out of range or null are
					// skipped by their size, keeping the stream aligned when a data entry no
					// longer exists.
					var datalist = GetDataList ();
					for (int i = 0; i < datalist.Length; i++) {
						var m = datalist [i];
						var dataList = (data.BaseData[])m [0];
						var idSaveInfo = ((java.lang.JInteger)m [1]).IntValue ();
					
						if (idSaveInfo == -1 || dataList == null)
							continue;
						if (save_.bins [idSaveInfo].Length <= 0)
							continue;
				
						@in = new java.io.ByteArrayInputStream (save_.bins [idSaveInfo]);
						{
							var num = bririlin.unity.util.StreamUtil.ReadShort (@in);
					
							for (int j = 0; j < num; ++j) {
								var dataId = bririlin.unity.util.StreamUtil.ReadShort (@in);
								var size = bririlin.unity.util.StreamUtil.ReadInt (@in);
						
								if (dataId < dataList.Length && dataList [dataId] != null) {
									dataList [dataId].Deserialize (@in);
								} else {
									@in.Skip (size);
								}
							}
						}
						@in.Close ();
					}
			
					// Each object is a length-prefixed int array.
					@in = new java.io.ByteArrayInputStream (save_.bins [13]);
			
					objects_ = new java.util.Vector ();
					var count = bririlin.unity.util.StreamUtil.ReadInt (@in);
					for (int i = 0; i < count; ++i) {
						var items = new int[bririlin.unity.util.StreamUtil.ReadInt (@in)];
						for (int m = 0; m < items.Length; ++m) {
							items [m] = bririlin.unity.util.StreamUtil.ReadInt (@in);
						}
						objects_.AddElement (items);
					}
					@in.Close ();
			
					// Saved hide frames past the length of `fukidashiHideFrame_` are read and
					// discarded so the stream stays aligned.
					@in = new java.io.ByteArrayInputStream (save_.bins [14]);
			
					count = bririlin.unity.util.StreamUtil.ReadInt (@in);
					for (int i = 0; i < count; ++i) {
						var hideFrame = bririlin.unity.util.StreamUtil.ReadInt (@in);
						if (i < fukidashiHideFrame_.Length) {
							fukidashiHideFrame_ [i] = hideFrame;
						}
					}
			
					@in.Close ();
			
					@in = new java.io.ByteArrayInputStream (save_.bins [20]);
					{
						var size = bririlin.unity.util.StreamUtil.ReadInt (@in);
						cards_ = new java.util.Vector ();
				
						for (int i = 0; i < size; ++i) {
							var card = new game.Card ();
							card.Deserialize (@in);
					
							cards_.AddElement (card);
						}
					}
			
					@in.Close ();
			
					@in = new java.io.ByteArrayInputStream (save_.bins [22]);
					{
						var num = bririlin.unity.util.StreamUtil.ReadInt (@in);
						shopGoods_ = new java.util.Vector ();
				
						for (int i = 0; i < num; ++i) {
							var data = new game.DataPack ();
							data.Deserialize (@in);
					
							shopGoods_.AddElement (data);
						}
					}
			
					@in.Close ();
					
					@in = new java.io.ByteArrayInputStream (save_.bins [23]);
					{
						// Both sortie arrays are always rebuilt with 4 slots. The count read is
						// the previous `sortiePilots_.Length`, or 3 for saves below level 16.
						// Unread slots stay null.
						var size = sortiePilots_.Length;
						if (save_.ints [SECURE_INT_SAVELEVEL] < 16) {
							size = 3;
						}
						sortiePilots_ = new data.Character[4];
						sortiePlanes_ = new game.Airplane[4];
				
						for (int i = 0; i < size; ++i) {
							var id = bririlin.unity.util.StreamUtil.ReadInt (@in);
							// Pilot ids of -1 or beyond `characters_` become null. Plane ids other
							// than -1 are resolved through `SearchAirplane` against the lists
							// loaded above.
							if (id != -1 && id < characters_.Length) {
								sortiePilots_ [i] = characters_ [id];
							} else {
								sortiePilots_ [i] = null;
							}
						}
				
						for (int i = 0; i < size; ++i) {
							var id = bririlin.unity.util.StreamUtil.ReadInt (@in);
							if (id != -1) {
								sortiePlanes_ [i] = SearchAirplane (id);
							} else {
								sortiePlanes_ [i] = null;
							}
						}
				
						// The whole battle team is cleared first, and then exactly 3 ids are read
						// and validated the same way as pilots.
						for (int i = 0; i < battleTeam_.Length; ++i) {
							battleTeam_ [i] = null;
						}
						for (int i = 0; i < 3; ++i) {
							var id = bririlin.unity.util.StreamUtil.ReadInt (@in);
							if (id != -1 && id < characters_.Length) {
								battleTeam_ [i] = characters_ [id];
							} else {
								battleTeam_ [i] = null;
							}
						}
					}
			
					@in.Close ();
			
					@in = new java.io.ByteArrayInputStream (save_.bins [DI_RESEARCH_BONUS]);
					{
						// Both bonus arrays are sized from game tables, while each saved count is
						// a single byte.
						researchAirplaneBonus_ = new int[GAME_ROOM_MATHCHIKU];
						researchPartsBonus_ = new int[partsCategoryData_.Length];
				
						var num = bririlin.unity.util.StreamUtil.ReadByte (@in);
						for (int i = 0; i < num; ++i)
							researchAirplaneBonus_ [i] = bririlin.unity.util.StreamUtil.ReadInt (@in);
						num = bririlin.unity.util.StreamUtil.ReadByte (@in);
						for (int i = 0; i < num; ++i)
							researchPartsBonus_ [i] = bririlin.unity.util.StreamUtil.ReadInt (@in);
					}
			
					@in.Close ();
			
					@in = new java.io.ByteArrayInputStream (save_.bins [DI_ROOM_EMPHASIS]);
			
					{
						// Each emphasis entry is two bytes followed by a boolean that says whether
						// a DataPack follows. A false flag stores null in the third element.
						roomObjectEmphasis_ = new java.util.Vector ();
						var num = bririlin.unity.util.StreamUtil.ReadByte (@in);
						for (int i = 0; i < num; ++i) {
							var r = bririlin.unity.util.StreamUtil.ReadByte (@in);
							var c = bririlin.unity.util.StreamUtil.ReadByte (@in);
							game.DataPack pack = null;
							if (bririlin.unity.util.StreamUtil.ReadBoolean (@in)) {
								pack = new game.DataPack ();
								pack.Deserialize (@in);
							}
							roomObjectEmphasis_.AddElement (new object[]{ new java.lang.JInteger (r), new java.lang.JInteger (c), pack });
						}
					}
			
					@in.Close ();
			
					@in = new java.io.ByteArrayInputStream (save_.bins [DI_RECRUIT_ENTRY]);
				
					// When the flag is false, only `recruitRun_` changes and the other recruit
					// fields keep their previous values.
					recruitRun_ = bririlin.unity.util.StreamUtil.ReadBoolean (@in);
					if (recruitRun_) {
						var reqLength = bririlin.unity.util.StreamUtil.ReadInt (@in);
						recruitRequire_ = new int[reqLength];
				
						for (int i = 0; i < recruitRequire_.Length; ++i)
							recruitRequire_ [i] = bririlin.unity.util.StreamUtil.ReadInt (@in);
				
				
						recruitUser_ = bririlin.unity.util.StreamUtil.ReadString (@in);
				
						var entLength = bririlin.unity.util.StreamUtil.ReadInt (@in);
				
						recruitEntry_ = new byte[entLength][];
						for (int i = 0; i < recruitEntry_.Length; ++i)
							recruitEntry_ [i] = bririlin.unity.util.StreamUtil.Read (@in, true);
				
						recruitTimeMax_ = bririlin.unity.util.StreamUtil.ReadLong (@in);
						recruitBegin_ = bririlin.unity.util.StreamUtil.ReadLong (@in);
					}
			
					@in.Close ();
			
					@in = new java.io.ByteArrayInputStream (save_.bins [DI_DERIVE_LOG]);
					{
						// Each log entry is exactly 5 ints. The helper log below uses the same
						// layout.
						mercenaryLog_ = new java.util.Vector ();
						var num = bririlin.unity.util.StreamUtil.ReadInt (@in);
						for (int i = 0; i < num; ++i) {
							var log = new int[5];
							for (int j = 0; j < log.Length; ++j)
								log [j] = bririlin.unity.util.StreamUtil.ReadInt (@in);
							mercenaryLog_.AddElement (log);
						}
					}
			
					@in.Close ();
			
					@in = new java.io.ByteArrayInputStream (save_.bins [DI_INT_HELPER_LOG]);
					{
						helperLog_ = new java.util.Vector ();
						var num = bririlin.unity.util.StreamUtil.ReadInt (@in);
						for (int i = 0; i < num; ++i) {
							var log = new int[5];
							for (int j = 0; j < log.Length; ++j)
								log [j] = bririlin.unity.util.StreamUtil.ReadInt (@in);
							helperLog_.AddElement (log);
						}
					}
			
					@in.Close ();
			
					@in = new java.io.ByteArrayInputStream (save_.bins [DI_PUPIL_LOGIN_INFO]);
			
					// Five fixed ints of login info come first, then a count of two-int item
					// pairs.
					pupilLoginInfo_ = new int[5];
					for (int i = 0; i < pupilLoginInfo_.Length; ++i)
						pupilLoginInfo_ [i] = bririlin.unity.util.StreamUtil.ReadInt (@in);
			
					pupilLoginItems_ = new java.util.Vector ();
					{
						var num = bririlin.unity.util.StreamUtil.ReadInt (@in);
						for (int i = 0; i < num; ++i) {
							var items = new int[2];
							items [0] = bririlin.unity.util.StreamUtil.ReadInt (@in);
							items [1] = bririlin.unity.util.StreamUtil.ReadInt (@in);
							pupilLoginItems_.AddElement (items);
						}
					}
					
					@in.Close ();
					
					@in = new java.io.ByteArrayInputStream (save_.bins [PI_PUPIL_LIST]);
			
					// Pupil ids are validated against `characters_` like members but without a
					// state check. The count is a single byte.
					pupilList_ = new java.util.Vector ();
					{
						var num = bririlin.unity.util.StreamUtil.ReadByte (@in);
						for (int i = 0; i < num; ++i) {
							var id = bririlin.unity.util.StreamUtil.ReadInt (@in);
							if (id >= characters_.Length) {
								AddErrorLog ("弟子が消失:" + id + "/" + characters_.Length);
							}
							if (id < characters_.Length) {
								pupilList_.AddElement (characters_ [id]);
							}
						}
					}
			
					@in.Close ();
			
					@in = new java.io.ByteArrayInputStream (save_.bins [PI_QUEST_LIST]);
			
					questList_ = new java.util.Vector ();
					{
						var num = bririlin.unity.util.StreamUtil.ReadInt (@in);
						for (int i = 0; i < num; ++i) {
							var quest = new game.Quest ();
							quest.Deserialize (@in);
					
							questList_.AddElement (quest);
						}
					}
			
					@in.Close ();
			 
					// Every item is reset through `NewGame` first, and only `stock_` is restored
					// from the saved items. Other saved item fields are read but not applied.
					for (int j = 0; j < items_.Length; ++j) {
						if (items_ [j] != null)
							items_ [j].NewGame ();
					}
			
					@in = new java.io.ByteArrayInputStream (save_.bins [38]);
					{
						var num = bririlin.unity.util.StreamUtil.ReadInt (@in);
				
						for (int i = 0; i < num; ++i) {
							var item = new game.Item ();
							item.Deserialize (@in);
					
							items_ [item.id_].stock_ = item.stock_;
						}
					}
					@in.Close ();
			
					@in = new java.io.ByteArrayInputStream (save_.bins [DI_OVERFLOW_GOODS]);
					{
						var num = bririlin.unity.util.StreamUtil.ReadInt (@in);
						overflowGoods_ = new java.util.Vector ();
				
						for (int i = 0; i < num; ++i) {
							var data = new game.DataPack ();
							data.Deserialize (@in);
					
							overflowGoods_.AddElement (data);
						}
					}
			
					@in.Close ();
			
					// Field order in this section is the last play point, a 4×2 block of longs,
					// then decoration id, rank, cleared area, cleared stage and high score.
					@in = new java.io.ByteArrayInputStream (save_.bins [DI_PLAY_POINT]);
					{
						lastPlayPointDetails_ = java.util.JTool.MakeArray<long[][]> (new int[] {4,2});
						lastPlayPoint_ = bririlin.unity.util.StreamUtil.ReadLong (@in);
						for (int i = 0; i < lastPlayPointDetails_.Length; ++i)
							for (int j = 0; j < lastPlayPointDetails_ [i].Length; ++j)
								lastPlayPointDetails_ [i][j] = bririlin.unity.util.StreamUtil.ReadLong (@in);
				
						playPointDecoId_   = bririlin.unity.util.StreamUtil.ReadInt (@in);
						playPointDecoRank_ = bririlin.unity.util.StreamUtil.ReadInt (@in);
						playPointClearArea_  = bririlin.unity.util.StreamUtil.ReadInt (@in);
						playPointClearStage_ = bririlin.unity.util.StreamUtil.ReadInt (@in);
						playPointHighScore_  = bririlin.unity.util.StreamUtil.ReadLong(@in);
					}
					@in.Close ();
			
					{
						backnumber_ = new java.util.Vector ();
				
						// The back-number section may be null or empty, in which case
						// `backnumber_` stays an empty vector.
						if (save_.bins [DI_MM_BACKNUMBER] != null && 0 < save_.bins [DI_MM_BACKNUMBER].Length) {
							@in = new java.io.ByteArrayInputStream (save_.bins [DI_MM_BACKNUMBER]);
							var num = bririlin.unity.util.StreamUtil.ReadInt (@in);
							for (int i = 0; i < num; ++i) {
								var id = bririlin.unity.util.StreamUtil.ReadInt (@in);
								var name = bririlin.unity.util.StreamUtil.ReadString (@in);
								backnumber_.AddElement (new object[]{ new java.lang.JInteger (id), name });
							}
							@in.Close ();
						}
					}
			
					@in = new java.io.ByteArrayInputStream (save_.bins [DI_IT_ADV_RECORD]);
					{
						var length = bririlin.unity.util.StreamUtil.ReadInt (@in);
						advInventoryRecord_ = new int[length];
				
						for (int i = 0; i < advInventoryRecord_.Length; ++i) {
							advInventoryRecord_ [i] = bririlin.unity.util.StreamUtil.ReadInt (@in);
						}
					}
					@in.Close ();
			
					@in = new java.io.ByteArrayInputStream (save_.bins [DI_CHALLENGE_OPTION]);
					{
						// The coop player is present only when the trailing boolean is true.
						// Otherwise `challengeCoop_` stays null.
						challengePilots_ = bririlin.unity.util.StreamUtil.ReadArray<int[]> (@in, 4);
						challengePlanes_ = bririlin.unity.util.StreamUtil.ReadArray<int[]> (@in, 4);
						challengeStage_ = bririlin.unity.util.StreamUtil.ReadInt (@in);
						challengeStart_ = bririlin.unity.util.StreamUtil.ReadInt (@in);
						challengeItems_ = bririlin.unity.util.StreamUtil.ReadArray<int[]> (@in, 4);
						challengeLunch_ = bririlin.unity.util.StreamUtil.ReadInt (@in);
						challengeLunchTicket_ = bririlin.unity.util.StreamUtil.ReadBoolean (@in);
						challengeCoop_ = null;
				
						if (bririlin.unity.util.StreamUtil.ReadBoolean (@in)) {
							challengeCoop_ = new game.LobbyPlayer ();
							challengeCoop_.Deserialize (@in);
						}
				
					}
					@in.Close ();
			
					@in = new java.io.ByteArrayInputStream (save_.bins [DI_TOUCH_GUIDE]);
					touchGuide_ = (int[][])bririlin.unity.util.StreamUtil.ReadArray (@in, java.util.JTool.MakeArray<int[][]> (new int[]{ 31, 2 }), 4);
					@in.Close ();
			
					// The lottery, usage, trial-event and compensation sections are optional. A
					// missing or empty section leaves the freshly created empty collection.
					lotteryGiftBuffer_ = new System.Collections.Generic.List<game.DataPack> ();
					if (save_.bins [DI_LOTTERY_GIFT].Length > 0) {
						@in = new java.io.ByteArrayInputStream (save_.bins [DI_LOTTERY_GIFT]);
						var num = bririlin.unity.util.StreamUtil.ReadInt (@in);
						for (int i = 0; i < num; ++i) {
							var pack = new game.DataPack ();
							pack.Deserialize (@in);
							lotteryGiftBuffer_.Add (pack);
						}
						@in.Close ();
					}
			
					usingItems_ = new System.Collections.Generic.List<long[]> ();
					if (save_.bins [DI_USAGE_ITEMS] != null && save_.bins [DI_USAGE_ITEMS].Length > 0) {
						@in = new java.io.ByteArrayInputStream (save_.bins [DI_USAGE_ITEMS]);
						usingItems_ = new System.Collections.Generic.List<long[]> (bririlin.unity.util.StreamUtil.ReadArray<long[][]> (@in, 4));
						@in.Close ();
					}
			
					trialEvents_ = new game.TrialEvent[0];
					if (save_.bins [DI_TRIAL_EVENT] != null && save_.bins [DI_TRIAL_EVENT].Length > 0) {
						@in = new java.io.ByteArrayInputStream (save_.bins [DI_TRIAL_EVENT]);
						trialEvents_ = bririlin.unity.util.StreamUtil.ReadArray<game.TrialEvent[]> (@in, 4);
						@in.Close ();
					}
			
					compensations_ = new System.Collections.Generic.List<string> ();
					if (save_.bins [DI_COMPENSATION] != null && save_.bins [DI_COMPENSATION].Length > 0) {
						@in = new java.io.ByteArrayInputStream (save_.bins [DI_COMPENSATION]);
						compensations_ = new System.Collections.Generic.List<string> (bririlin.unity.util.StreamUtil.ReadArray<string[]> (@in, 4));
						@in.Close ();
					}
			
					{
						// Two arena log lists are read in sequence and each entry is unpacked. Any
						// failure in reading or unpacking is logged when `Config.PRINT` is set and
						// empties every arena list instead of aborting the load.
						for (int i = 0; i < arenaLog_.Length; i++)
							arenaLog_ [i] = new System.Collections.Generic.List<game.ArenaLog> ();
				
						try {
							if (save_.bins [DI_ARENA_LOG] != null && save_.bins [DI_ARENA_LOG].Length > 0) {
								@in = new java.io.ByteArrayInputStream (save_.bins [DI_ARENA_LOG]);
								arenaLog_ [0] = new System.Collections.Generic.List<game.ArenaLog> (bririlin.unity.util.StreamUtil.ReadArray<game.ArenaLog[]> (@in, 4));
								arenaLog_ [1] = new System.Collections.Generic.List<game.ArenaLog> (bririlin.unity.util.StreamUtil.ReadArray<game.ArenaLog[]> (@in, 4));
								@in.Close ();
							}
					
							for (int i = 0; i < arenaLog_.Length; i++) {
								for (int j = 0; j < arenaLog_ [i].Count; j++)
									arenaLog_ [i] [j].UnpackInfo ();
							}
						} catch (System.Exception ex) {
							if (bririlin.common.cfg.Config.PRINT)
								bririlin.unity.util.Log.Info (ex);
							for (int i = 0; i < arenaLog_.Length; i++)
								arenaLog_ [i].Clear ();
						}
					}
			
					@in = new java.io.ByteArrayInputStream (save_.bins [0]);
				
					// Delay events come from `bins[0]`. The laboratory patch near the end searches
					// these for a matching delay id.
					delayEvents_ = new java.util.Vector ();
					var num_ = bririlin.unity.util.StreamUtil.ReadInt (@in);
					for (int i = 0; i < num_; ++i) {
						var de = new game.DelayEvent ();
						de.Deserialize (@in);
					
						delayEvents_.AddElement (de);
					}
			
					@in.Close ();
					
					// `InitCheckScriptData` must run first, because the number of indexes read is
					// taken from the length of `checkScriptIndex_`.
					InitCheckScriptData ();
			
					@in = new java.io.ByteArrayInputStream (save_.bins [DI_CHECK_SCRIPT]);
			
					checkScriptWait_ = bririlin.unity.util.StreamUtil.ReadInt (@in);
					for (int i = 0; i < checkScriptIndex_.Length; ++i) {
						checkScriptIndex_ [i] = bririlin.unity.util.StreamUtil.ReadInt (@in);
					}
			
					@in.Close ();
			
					system.BririlinService bririlinService = system.BririlinService.GetInstance ();
					// BririlinService reads its own section independently of the other fields.
					bririlinService.LoadGame (save_.bins [DI_BRIRILIN]);
			
					{
						// Characters and hangar are finalized before `EndDeserialize` closes the
						// bracket opened after `NewData`.
						for (int i = 0, length = characters_.Length; i < length; ++i) {
							if (characters_ [i] != null)
								characters_ [i].DeserializeFinal ();
						}
				
						hangar_.DeserializeFinal ();
				
						game.DataPack.EndDeserialize ();
					}
			
					{
						// Hidden airplanes, parts and items whose `TRIG_DISCOVER` check now passes
						// are found silently through `Find(false)`.
						for (int a = airplaneData_.Length - 1; 0 <= a; a--) {
							if (airplaneData_ [a] != null && airplaneData_ [a].state_ == data.BaseData.STATE_HIDDEN && airplaneData_ [a].Check (data.BaseData.TRIG_DISCOVER)) {
								airplaneData_ [a].Find (false);
							}
						}
						for (int a = partsData_.Length - 1; 0 <= a; a--) {
							if (partsData_ [a] != null && partsData_ [a].state_ == data.BaseData.STATE_HIDDEN && partsData_ [a].Check (data.BaseData.TRIG_DISCOVER)) {
								partsData_ [a].Find (false);
							}
						}
						for (int a = itemData_.Length - 1; 0 <= a; a--) {
							if (itemData_ [a] != null && itemData_ [a].state_ == data.BaseData.STATE_HIDDEN && itemData_ [a].Check (data.BaseData.TRIG_DISCOVER)) {
								itemData_ [a].Find (false);
							}
						}
					}
			 
					UpdateAirplaneImages (true);
					
					// Skill caps are refreshed, and equipped skills whose type is not 1 are
					// unequipped to -1.
					for (int i = 0; i < characters_.Length; i++) {
						if (characters_ [i] == null)
							continue;
				
						var ch = characters_ [i];
						ch.UpdateSkillLevelMax ();
				
						for (int j = 0; j < ch.equipSkill_.Length; j++) {
							if (ch.equipSkill_ [j] != -1 && skillData_ [ch.equipSkill_ [j]].GetSkillType () != 1)
								ch.equipSkill_ [j] = -1;
						}
					}
			
					{
						// Migration for saves below level 11 opens creatures already met. This
						// covers random creatures and bosses of cleared stages in visible areas,
						// enemies of visible map events, bosses of cleared quests, and any
						// creature with a photo rank.
						if (save_.ints [SECURE_INT_SAVELEVEL] < 11) {
							for (int i = 0; i < areaData_.Length; i++) {
								data.AreaData areaData = areaData_ [i];
						
								if (areaData == null || areaData.state_ == data.BaseData.STATE_HIDDEN)
									continue;
						
								{
									if (areaData.state_ == data.BaseData.STATE_HIDDEN)
										continue;
							
									for (int j = 0; j < areaData.stages_.Length; j++) {
										data.StageData stageData = stageData_ [areaData.stages_ [j]];
									
										if (stageData.state_ != data.StageData.STATE_CLEAR)
											continue;
							
										var creatures = stageData.GetCreatures ();
										for (int m = 0; m < creatures.Length; m++) {
											var creature = creatures [m];
									
											if (creature [0] == -1)
												continue;
									
											var id = creature [0];
											var cr = creatureData_ [id];
											if (cr.lockRandomAppear_)
												continue;
									
											// The probability column is `4 + stageNo_`, passed
											// through `ClampMax` with the creature's last index. A
											// creature opens only if that value is positive and
											// `creature[3]` is not 1.
											var prob = creature [ClampMax (4 + stageData.stageNo_, creature.Length - 1)];
											if (creature [3] != 1 && prob > 0) {
												cr.ChangeState (data.BaseData.STATE_OPEN);
											}
										}
							
							
										for (int m = 0; m < stageData.boss_.Length; m++) {
											var id = stageData.boss_ [m] [0];
											if (id != -1) {
												creatureData_ [id].ChangeState (data.BaseData.STATE_OPEN);
											}
										}
									}
								}
							}
					
							for (int i = 0; i < mapEventData_.Length; i++) {
								data.MapEventData mapEventData = mapEventData_ [i];
						
								if (mapEventData == null || mapEventData.state_ == data.BaseData.STATE_HIDDEN)
									continue;
						
								if (mapEventData.enemy_ == null)
									continue;
						
								for (int j = 0; j < mapEventData.enemy_.Length; j++) {
									var id = mapEventData.enemy_ [j] [0];
							
									if (id != -1) {
										creatureData_ [id].ChangeState (data.BaseData.STATE_OPEN);
									}
								}
							}
					
							for (int i = 0; i < questData_.Length; i++) {
								data.QuestData questData = questData_ [i];
						
								if (questData == null || questData.state_ != data.QuestData.STATE_CLEAR)
									continue;
						
								if (questData.boss_ == null)
									continue;
						
								for (int j = 0; j < questData.boss_.Length; j++) {
									var id = questData.boss_ [j] [0];
							
									if (id != -1) {
										creatureData_ [id].ChangeState (data.BaseData.STATE_OPEN);
									}
								}
							}
					
							for (int i = 0; i < creatureData_.Length; i++) {
								var cr = creatureData_ [i];
						
								if (cr == null)
									continue;
						
								if (cr.photoBestRank_ != -1) {
									cr.ChangeState (data.BaseData.STATE_OPEN);
								}
							}
						}
				
						{
							// Every bonus tier's points are recomputed from the sum of
							// `GetPhotoPointMax` over non-stock creatures. For example, a sum of
							// 2000 with `pointRatio_` 15 gives 2000 × 15 / 100 = 300.
							var dayPhotoPointMax = 0;
							for (int i = 0; i < creatureData_.Length; i++) {
								if (creatureData_ [i] != null && !creatureData_ [i].Check (data.BaseData.TRIG_STOCK))
									dayPhotoPointMax += creatureData_ [i].GetPhotoPointMax ();
							}
					
							for (int i = 0; i < photoBonusData_.Length; i++) {
								if (photoBonusData_ [i] != null)
									photoBonusData_ [i].points_ = dayPhotoPointMax * photoBonusData_ [i].pointRatio_ / 100;
							}
						}
				
						{
							// The photo point total is rebuilt from scratch as the sum of
							// `photoPoint_` over non-stock creatures that have a photo rank.
							// `UpdatePhotoBonus` then runs on the new total.
							save_.ints [SECURE_INT_PHOTO_POINT] = 0;
							for (int i = 0; i < creatureData_.Length; i++) {
								if (creatureData_ [i] != null && !creatureData_ [i].Check (data.BaseData.TRIG_STOCK) && creatureData_ [i].photoBestRank_ != -1)
									save_.ints [SECURE_INT_PHOTO_POINT] += creatureData_ [i].photoPoint_;
							}
							UpdatePhotoBonus ();
						}
					
						{
							// Older saves gain map-part bits: bit 0x01 below level 7, and bit 0x02
							// below level 9 when the challenge area is not hidden. The `_T` value
							// is then OR-ed with the current bits, so it always contains them.
							if (save_.ints [SECURE_INT_SAVELEVEL] < 7)
								save_.ints [SECURE_INT_OPEN_MAP_PARTS] |= 0x01;
							if (save_.ints [SECURE_INT_SAVELEVEL] < 9 && challengeArea_.state_ != data.BaseData.STATE_HIDDEN)
								save_.ints [SECURE_INT_OPEN_MAP_PARTS] |= 0x02;
							save_.ints [SECURE_INT_OPEN_MAP_PARTS_T] |= save_.ints [SECURE_INT_OPEN_MAP_PARTS];
						}
					}
				} finally {
					// Runs on success and on failure alike, closing the last open stream and the
					// record store and nulling both references.
					if ((@in != null)) {
						@in.Close ();
					}
					@in = null;
					if ((recordStore != null)) {
						recordStore.CloseRecordStore ();
					}
					recordStore = null;
				}
				objects_.RemoveAllElements ();
				{
					// With loading done, each `bins` section is replaced by an empty array. Only
					// the decoded runtime fields and the other `save_` tables keep the data.
					for (int i = 0; i < save_.bins.Length; i++)
						save_.bins [i] = new byte[0];
				}
				isLoginPupil_ = false;
				{
					// When the initial-set campaign has been used at least once, every game data
					// entry with `PID_CAMPAIGN` is opened.
					if (campaignData_ [CMP_INIT_SET].totalCount_ [0] > 0) {
						for (int j = 0; j < gameData_.Length; j++) {
							if (gameData_ [j] != null && gameData_ [j].pid_ == data.BaseData.PID_CAMPAIGN) {
								gameData_ [j].ChangeState (data.BaseData.STATE_OPEN);
							}
						}
					}
				}
		
				// A stored floor index that no longer fits `characters_` is reset to -1.
				if (save_.ints [SECURE_INT_MAXFLOORMYROOM] >= characters_.Length)
					save_.ints [SECURE_INT_MAXFLOORMYROOM] = -1;
		
				// `lngs[14]` is stamped with the load time.
				save_.lngs [14] = GetTimeMillis ();
		
				// Quests whose first prize unpacks to money with an amount of 0 or less get an
				// amount rolled by `RandomChoiceMoney`. It is scaled by p = 100 + 10 × (quest
				// level − player level). The part of p below 50 or above 200 is halved, and p is
				// never below 20. For example, a difference of −8 gives 20, then 50 + (−30) / 2 =
				// 35.
				for (int i = 0; i < questList_.Size (); ++i) {
					game.Quest quest = (game.Quest)questList_.ElementAt (i);
					
					if (quest.prizeItems_.Length >= 2) {
						var pack = UnpackElements (quest.prizeItems_ [0]);
						
						var itemData = pack.GetItemData (true);
						if (itemData != null && itemData.id_ == data.ItemData.ID_MONEY && quest.prizeItems_ [1] <= 0) {
							long money = RandomChoiceMoney ();
				
							int l = quest.level_ - save_.ints [SECURE_INT_LEVEL];
							int p = 100 + l * 10;
							if (p < 50) {
								p = 50 + (p - 50) / 2;
							}
							if (p > 200) {
								p = 200 + (p - 200) / 2;
							}
							
							if (p < 20) {
								p = 20;
							}
							// With money 1234 and p 35, the scaled amount is 1234 × 35 / 100 =
							// 431. It is passed through `ClampMax`, then rounded down to a
							// multiple of 50, giving 400.
							money = money * p / 100;
							money = (ClampMax (money, 1073741823L)) / 50L * 50L;
							quest.prizeItems_ [1] = (int)money;
						}
					}
				}
			
				// Unlike the level-11 migration, this runs for every save: any hidden creature
				// that has a photo rank is opened.
				for (int id = 0; id < creatureData_.Length; id++) {
					var cr = creatureData_ [id];
			
					if (cr != null && cr.state_ == data.BaseData.STATE_HIDDEN && cr.photoBestRank_ != -1) {
						cr.ChangeState (data.BaseData.STATE_OPEN);
					}
				}
				
				for (int i = 0; i < characters_.Length; i++) {
					// Negative experience is floored at 0.
					if (characters_ [i] != null && characters_ [i].exp_ < 0L) {
						characters_ [i].exp_ = 0L;
					}
				}

					checkScriptIndex_ [data.CheckScript.CRP_DATA] = 0;
					{
						// Per-item columns: [0] is the owned stock plus amounts already queued in
						// popups, [1] is what unclaimed rewards can still give, [2] is the total
						// from those rewards, [3] is what pending technology level-ups still need,
						// and [4] is the total all level-ups need.
						var stocks = java.util.JTool.MakeArray<int[][]> (new int[]{ itemData_.Length, 5 });
						
						for (int i = 0; i < itemData_.Length; i++) {
							if (itemData_ [i] != null) {
								stocks [i] [0] = (int)itemData_ [i].GetStock ();
							}
						}
					
						for (int i = 0; i < questData_.Length; i++) {
							data.QuestData questData = questData_ [i];
					
							if (questData == null || questData.prizeItems_.Length == 0)
								continue;
							
							var decoded = UnpackElements (questData.prizeItems_ [0]);
							if (decoded == null)
								continue;
							
							var itemData = decoded.GetItemData (true);
					
							// Only present-category prizes are counted. Uncleared quests add to
							// column [1] as well as [2].
							if (itemData != null && itemData.category_ == data.ItemData.CAT_PRESENT) {
								stocks [itemData.id_] [2] += questData.prizeItems_ [1];
								if (questData.state_ != data.QuestData.STATE_CLEAR) {
									stocks [itemData.id_] [1] += questData.prizeItems_ [1];
								}
							}
						}
				
						for (int i = 0; i < stageData_.Length; i++) {
							data.StageData stageData = stageData_ [i];
					
							if (stageData == null)
								continue;
					
							// First and achievement prizes count toward [1] only while unacquired.
							// An unpackable prize skips the rest of that stage, including its
							// achievement prize.
							if (stageData.firstPrizeItem_ != -1) {
								var decoded = UnpackElements (stageData.firstPrizeItem_);
								if (decoded == null)
									continue;
								
								var itemData = decoded.GetItemData (true);
						
								if (itemData != null && itemData.category_ == data.ItemData.CAT_PRESENT) {
									stocks [itemData.id_] [2] += stageData.firstPrizeItemNum_;
									if (!stageData.acquireFirstPrize_) {
										stocks [itemData.id_] [1] += stageData.firstPrizeItemNum_;
									}
								}
							}
					
							if (stageData.achievePrizeItem_ != -1) {
								var decoded = UnpackElements (stageData.achievePrizeItem_);
								if (decoded == null)
									continue;
								
								var itemData = decoded.GetItemData (true);
						
								if (itemData != null && itemData.category_ == data.ItemData.CAT_PRESENT) {
									stocks [itemData.id_] [2] += stageData.achievePrizeItemNum_;
									if (!stageData.acquireAchievePrize_) {
										stocks [itemData.id_] [1] += stageData.achievePrizeItemNum_;
									}
								}
							}
						}
						
						for (int i = 0; i < decorationData_.Length; i++) {
							var decorationData = decorationData_ [i];
					
							if (decorationData == null)
								continue;
					
							for (int j = 0; j < decorationData.GetRankMax(); j++) {
								var decoded = UnpackElements (decorationData.prizeItems_ [j] [0]);
								if (decoded == null)
									continue;
								
								var itemData = decoded.GetItemData (true);
						
								if (itemData != null && itemData.category_ == data.ItemData.CAT_PRESENT) {
									stocks [itemData.id_] [2] += decorationData.prizeItems_ [j] [1];
									// Decoration ranks at or above `acquireRank_` are still
									// unclaimed.
									if (decorationData.acquireRank_ <= j) {
										stocks [itemData.id_] [1] += decorationData.prizeItems_ [j] [1];
									}
								}
							}
						}
				
						for (int i = 0; i < townData_.Length; i++) {
							var townData = townData_ [i];
					
							if (townData == null)
								continue;
							
							for (int j = 0; j < townData.items_.Length; j++) {
								var decoded = UnpackElements (townData.items_ [j] [0]);
								if (decoded == null)
									continue;
								
								var itemData = decoded.GetItemData (true);
								
								if (itemData != null && itemData.category_ == data.ItemData.CAT_PRESENT) {
									// The town's remaining buyable amount is `items_[j][5]` minus
									// `buyItemNum_[j]`.
									var buy = townData.items_ [j] [5] - townData.buyItemNum_ [j];
									stocks [itemData.id_] [2] += townData.items_ [j] [5];
									stocks [itemData.id_] [1] += buy;
								}
							}
						}
				
						for (int i = 0; i < technologyData_.Length; i++) {
							var technologyData = technologyData_ [i];
							for (int j = 0; j < technologyData.levelups_.Length; j++) {
								if (technologyData.levelups_ [j] [0] != -1) {
									stocks [technologyData.levelups_ [j] [0]] [4] += technologyData.levelups_ [j] [1];
									// Level-ups at indexes at or above the current `level_` still
									// need their items. Column [3] is filled for every item here
									// and filtered to presents only in the final loop.
									if (technologyData.level_ <= j) {
										stocks [technologyData.levelups_ [j] [0]] [3] += technologyData.levelups_ [j] [1];
									}
								}
							}
						}
				
						for (int i = 0; i < popupScriptBuffer_.Size (); i++) {
							var pops = (object[])popupScriptBuffer_.ElementAt (i);
							var theme = (int[])pops [0];
							// Queued popups with theme code 27, the same code used for the grant
							// below, count as already held. `theme[1]` is tried as a packed
							// element first and otherwise used directly as an item index.
							if (0 < theme.Length && theme [0] == 27) {
								data.ItemData itemData = null;
								
								var itemPack = UnpackElements (theme [1]);
								if (itemPack != null) {
									itemData = itemPack.GetItemData (true);
								} else {
									itemData = itemData_ [theme [1]];
								}
								
								if (itemData != null && itemData.category_ == data.ItemData.CAT_PRESENT) {
									stocks [itemData.id_] [0] += theme [2];
								}
							}
						}
						
						for (int i = 0; i < stocks.Length; i++) {
							if (itemData_ [i] != null) {
								if (itemData_ [i].category_ == data.ItemData.CAT_PRESENT) {
									// The shortfall is [3] − [1] − [0]. For example, needing 10
									// with 3 still obtainable and 4 held grants 3 through a popup.
									// Items with no shortfall are skipped.
									var num = stocks [i] [3] - stocks [i] [1] - stocks [i] [0];
									if (num <= 0)
										continue;
							
									var itemData = itemData_ [i];
							
									int genre = -1;
									int[] theme = {
										27,
										itemData.id_,
										num
									};
									// The popup's theme carries code 27, the item id and the
									// amount. The item name and amount are joined by a tab as
									// arguments for `Language.LT`.
									AddPopupScriptBuffer (genre, theme, 0, bririlin.unity.util.Language.LT ("『<co=60,100,200><0></co> <1>個』を取得", itemData.name_ + "\t" + num), -1, 1);
								}
							}
						}
					}
					
					// For saves below level 14, an open initial-set campaign has its second
					// counters zeroed. `SECURE_INT_CHK_INIT` is set to 1 when its first total
					// count is positive.
					if (save_.ints [SECURE_INT_SAVELEVEL] < 14) {
						var c = campaignData_[CMP_INIT_SET];
						if (c.state_ == data.BaseData.STATE_OPEN && c.totalCount_[1] > 0) {
							c.totalCount_[1] = 0;
							c.dayCount_[1] = 0;
							c.periodCount_[1] = 0;
						}

						if (c.totalCount_ [0] > 0) {
							save_.ints [SECURE_INT_CHK_INIT] = 1; 
						}
					}
			
					for (int i = 0; i < questList_.Size (); i++) {
						game.Quest quest = (game.Quest)questList_.ElementAt (i);
							
						// A quest client whose character has no name is replaced by a character
						// drawn through `Util.Random(list.Count)` from those with `GROUP_STUDENT`
						// in `groupBits_`.
						if (0 <= quest.client_ && quest.client_ < characters_.Length) {
							data.Character client = characters_ [quest.client_];
							if (client.name_ == null || client.name_.Length <= 0) {
								System.Collections.Generic.List<data.Character> list = new System.Collections.Generic.List<data.Character> ();
								for (int j = 0; j < characters_.Length; j++) {
									if (characters_ [j] != null && 0 != (characters_ [j].groupBits_ & (int)data.Character.GROUP_STUDENT))
										list.Add(characters_ [j]);
								}
								
								quest.client_ = list[Util.Random(list.Count)].id_;
							}
						}
					}
			
					// With `PATCH` set, a cleared quest at `ID_RYUUICHIRO_OFF` without
					// `FLAG_LABORATORY` has its success script re-run, unless a pending delay
					// event already carries that script's delay id. The newest delay event's wait
					// is then passed through `ClampMax` with 5.
					if(cfg.MyConfig.PATCH)
					{
						var quest = questData_[game.Quest.ID_RYUUICHIRO_OFF];
						if (!Check(FLAG_LABORATORY) && quest.state_ == data.QuestData.STATE_CLEAR) {
							bool find = false;
							for (int i = 0; i < delayEvents_.Size (); i++) {
								var de = (game.DelayEvent)delayEvents_.ElementAt (i);
								if (de.delayId_ != -1 && de.delayId_ == GetDelayId(quest.successScript_)) {
									find = true;
									break;
								}
							}
							if (!find) {
								ExecuteScript (quest.successScript_, true);
								if (delayEvents_.Size () > 0) {
									var last = (game.DelayEvent)delayEvents_.LastElement ();
									last.wait_ = ClampMax (last.wait_, 5);
								}
							}
						}
					}
			
					// On one target platform, a still-hidden test camera item is found silently.
					if(GetPlatform () == TARGET_AMAZON && itemData_[data.ItemData.ID_TEST_CAMERA].state_ == data.ItemData.STATE_HIDDEN) {
						itemData_[data.ItemData.ID_TEST_CAMERA].Find(false);
					}
			}
	}
}
