/*
 * Declares the SubForm screen class, which derives from MyFormBase and implements JRunnable,
 * together with the integer codes and lookup tables its screens share and its per-instance state.
 * type_ holds one TYPE_ code. MENU_ ids are positions in MENU_STR. SHOPTYPE_, SHOPEVENT_,
 * ADVRESULT_ and CONFIG_ codes line up with the tables declared further down. The th fields hold a
 * JThread reference with its mode, argument, result, error and a THSTATE_ status. Static arrays
 * are built once when the type initializes and are shared by every instance, which is why
 * CONFIG_VALUES reads MyApp.sound_ at that moment.
 */
using System;

using java.lang;
using java.util;

using bririlin.unity.app;
using bririlin.unity.data;
using bririlin.unity.ui;
using bririlin.unity.util;
using bririlin.unity.graphics;

using data;
using game;
using game.ui;
using game.sort;
using game.room;
using game.@field;
using game.dialog;
using system;
using system.form;
using system.task2;
using system.billing;
using system.billing.ui;

namespace form
{
	public partial class SubForm : MyFormBase, JRunnable
	{
		//--------------------------------------------------------------------------------
		/// <summary>
		///		subtype.
		/// </summary>
		//--------------------------------------------------------------------------------
		public const int TYPE_TALK					=	0;
		/// <summary>
		/// TYPE_ codes are plain int constants rather than an enum, so type_ accepts any int
		/// whether or not a TYPE_ constant names it.
		/// </summary>
		public const int TYPE_DIALOG				=	1;
		public const int TYPE_MAIN_MENU				=	2;
		public const int TYPE_ACTION_MENU			=	3;		//!< メインメニューのアクションメニュー
		public const int TYPE_SYSTEM_MENU			=	4;		//!< メインメニューのシステムメニュー
		public const int TYPE_SAVE_MENU				=	5;		//!< セーブ画面用メニュー
		public const int TYPE_TEAM_MENU				=	6;		//!< メインメニューのチームメニュー
		public const int TYPE_EVENT					=	7;
		public const int TYPE_CONFIG				=	8;		//!< 設定メニュー
		public const int TYPE_MANUAL				=	9;		//!< 操作方法
		public const int TYPE_SAVE					=	10;		//!< セーブ画面
		public const int TYPE_NEWS					=	11;		//!< ニュース
		public const int TYPE_WAIT					=	12;
		public const int TYPE_CLEARPOINT			=	13;		//!< アドベンチャークリアー画面
		public const int TYPE_NO_MYMENU				=	14;
		public const int TYPE_CHARA_INFO			=	15;		//!<キャラカード情報画面
		public const int TYPE_CHARA_RECRUIT			=	16;
		public const int TYPE_CHARA_LAYOFF			=	17;
		public const int TYPE_CHARALIST				=	18;
		public const int TYPE_AIRPLANE_INFO			=	19;
		/// <summary>
		/// The sequence skips 20, since TYPE_AIRPLANE_INFO is 19 and TYPE_PUMPKIN_SHOP is 21. As a
		/// result the codes from TYPE_TALK (0) to TYPE_METHODLOAD (213) number 213, not 214, and an
		/// array indexed by them needs 214 slots with slot 20 left unused.
		/// </summary>
		public const int TYPE_PUMPKIN_SHOP			=	21;
		public const int TYPE_GET_AIRPLANE			=	22;
		public const int TYPE_BOARD_AIRPLANE		=	23;
		public const int TYPE_EQUIP_PARTS			=	24;
		public const int TYPE_EQUIP_ARMS			=	25;
		public const int TYPE_FIELD_SELECT			=	26;
		public const int TYPE_STAGE_SELECT			=	27;
		public const int TYPE_AIRPLANE_LIST			=	28;
		public const int TYPE_BOARD_AIRPLANELIST	=	29;
		public const int TYPE_QUEST_LIST			=	30;
		public const int TYPE_QUEST_INFO			=	31;
		public const int TYPE_NOTICE				=	32;
		public const int TYPE_WORKSHOP				=	33;
		public const int TYPE_IMPROVE_PLANE_SELECT	=	34;
		public const int TYPE_IMPROVE_PLANE			=	35;
		public const int TYPE_WORKSHOP_START		=	36;
		public const int TYPE_REINFORCE_PARTS_SELECT=	37;
		public const int TYPE_REINFORCE_PARTS_ITEM	=	38;
		public const int TYPE_REINFORCE_PARTS		=	39;
		public const int TYPE_REINFORCE_REMOVE		=	40;
		public const int TYPE_REINFORCE_FINISH		=	41;
		public const int TYPE_LABORATORY			=	42;
		public const int TYPE_QUEST_PRIZE			=	43;
		public const int TYPE_PILOT_SELECT			=	44;
		public const int TYPE_CONSORT_SELECT		=	45;
		public const int TYPE_EQUIP_SKILL			=	46;
		public const int TYPE_ACQUIRE_SKILL			=	47;
		public const int TYPE_DYMMY2				=	48;
		public const int TYPE_CHARA_JOB				=	49;
		public const int TYPE_JOB_SELECT			=	50;
		public const int TYPE_SKILL_SELECT			=	51;
		public const int TYPE_SKILL_CHARA			=	52;
		public const int TYPE_ARMS_SELECT			=	53;
		public const int TYPE_TARGET_SELECT			=	54;
		public const int TYPE_ESCAPE_SELECT			=	55;
		public const int TYPE_CREATE_PC				=	56;
		public const int TYPE_EMPLOY				=	57;
		public const int TYPE_TRAINING				=	58;
		public const int TYPE_RANKUP				=	59;
		public const int TYPE_NEW_FIELD				=	60;
		public const int TYPE_IMPROVE_CONFIRM		=	61;
		public const int TYPE_IMPROVE_FINISH		=	62;
		public const int TYPE_REINFORCE_CONFIRM		=	63;
		public const int TYPE_ADVENTURE_RESULT		=	64;
		public const int TYPE_SE_BOOK				=	65;
		public const int TYPE_SALVAGE				=	66;
		public const int TYPE_DUMMY1				=	67;
		public const int TYPE_REPAIR_FINISH			=	68;
		public const int TYPE_SALE_PLANE_SELECT		=	69;
		public const int TYPE_LOTTERY_SELECT		=	70;
		public const int TYPE_LOTTERY				=	71;
		public const int TYPE_TOWN					=	72;
		public const int TYPE_TOWN_SHOP				=	73;
		public const int TYPE_ANALYZE				=	74;
		public const int TYPE_ANALYZE_ITEM			=	75;
		public const int TYPE_ANALYZE_CONFIRM		=	76;
		public const int TYPE_ANALYZE_FINISH		=	77;
		public const int TYPE_TEAM_INFO				=	78;
		public const int TYPE_LVUP_TECHNOLOGY_LIST	=	79;
		public const int TYPE_LVUP_TECHNOLOGY_CONFIRM=	80;
		public const int TYPE_BELONGINGS			=	81;
		public const int TYPE_CREATE_PUPIL			=	82;
		public const int TYPE_MERCENARY_REQUIRE		=	83;
		public const int TYPE_TEAM_REGIST			=	84;
		public const int TYPE_EMBLEM_SELECT			=	85;
		public const int TYPE_RECRUIT_LIST			=	86;
		public const int TYPE_MERCENARY_EXPIRED		=	87;
		public const int TYPE_CONTRACT_CONTINUE		=	88;
		public const int TYPE_LOGIN					=	89;
		public const int TYPE_POWERUP_CHARA_PLAN	=	90;
		public const int TYPE_POWERUP_CHARA_EXEC	=	91;
		public const int TYPE_LUNCH_SELECT			=	92;
		public const int TYPE_FIGHTER_STATUS_LIST	=	93;
		public const int TYPE_FIGHTER_STATUS		=	94;
		public const int TYPE_ADVENTURE_PLAN		=	95;
		public const int TYPE_LOGIN_NEWS			=	96;
		public const int TYPE_PLANE_SHOP			=	97;
		public const int TYPE_WEAPON_SHOP			=	98;
		public const int TYPE_CUSTOM_SHOP			=	99;
		public const int TYPE_PAWN_SHOP				=	100;
		public const int TYPE_FLOOR_EDIT			=	101;
		public const int TYPE_FLOOR_INFO			=	102;
		public const int TYPE_FLOOR_BUILD			=	103;
		public const int TYPE_CREATE_FLOOR_SELECT	=	104;
		public const int TYPE_SWEEP_ITEM			=	105;
		public const int TYPE_CHOOSE_PARTS_SE		=	106;
		public const int TYPE_CHOOSE_PARTS_ATTRIBUTE=	107;
		public const int TYPE_PAINT_COLOR			=	108;
		public const int TYPE_PAINT_PLANE			=	109;
		public const int TYPE_PAINT_EXEC			=	110;
		public const int TYPE_PUPIL_MANAGER			=	111;
		public const int TYPE_PUPIL_SELECT			=	112;
		public const int TYPE_PUPIL_DELETE			=	113;
		public const int TYPE_MEDAL_SHOP			=	114;
		public const int TYPE_CONSORT_RESULT		=	115;
		public const int TYPE_AIRPLANE_BOOKLIST		=	116;
		public const int TYPE_ADD_FLOOR				=	117;
		public const int TYPE_NEW_FLOOR				=	118;
		public const int TYPE_NEW_LUNCH				=	119;
		public const int TYPE_CARD_SELECT			=	120;
		public const int TYPE_CARD_REPAINT			=	121;
		public const int TYPE_TOWN_GROWTH			=	122;
		public const int TYPE_ADV_SPECIAL_BONUS		=	123;
		public const int TYPE_NEW_TRAINING			=	124;
		public const int TYPE_AUTO_SAVE				=	125;
		public const int TYPE_GIFT					=	126;
		public const int TYPE_DECORATION_LIST		=	127;
		public const int TYPE_DECORATION_INFO		=	128;
		public const int TYPE_RATING_UP				=	129;
		public const int TYPE_ACQUIRE_DECORATION	=	130;
		public const int TYPE_BELL_FIELD			=	131;
		public const int TYPE_BELL_STAGE			=	132;
		public const int TYPE_BELL_EXEC				=	133;
		public const int TYPE_NEW_AIRPLANE			=	134;
		public const int TYPE_NEW_PARTS				=	135;
		public const int TYPE_PUPIL_SELECT_LIST		=	136;
		public const int TYPE_PUPIL_DELETE_LIST		=	137;
		public const int TYPE_DEBUG_TIMEADVANCE		=	138;
		public const int TYPE_MINSTREL				=	139;
		public const int TYPE_LOGIN_BONUS			=	140;
		public const int TYPE_BUY_PLANE_SELECT		=	141;
		public const int TYPE_PLANE_COMMAND_MENU	=	142;
		public const int TYPE_CHARA_COMMAND_MENU	=	143;
		public const int TYPE_PLANE_SORT_MENU		=	144;
		public const int TYPE_SALEPLANE_LIST		=	145;
		public const int TYPE_ESTIMATE_BONUS		=	146;
		public const int TYPE_ATTRIBUTE_CHART		=	147;
		public const int TYPE_TOWN_INFO				=	148;
		public const int TYPE_ENDING				=	149;
		public const int TYPE_AIRPLANE_BOOK			=	150;
		public const int TYPE_EQUIP_ITEM			=	151;
		public const int TYPE_DYMMY					=	152;
		public const int TYPE_TOOL_SHOP				=	153;
		public const int TYPE_INVENTORY_SELECT		=	154;
		public const int TYPE_USE_INVENTORY_SELECT	=	155;
		public const int TYPE_USE_TOOL_SELECT		=	156;
		public const int TYPE_USE_TOOL_CHARA		=	157;
		public const int TYPE_USE_TOOL				=	158;
		public const int TYPE_PARTS_LIST			=	159;
		public const int TYPE_COMPOSE_MENU			=	160;
		public const int TYPE_COMPOSE_PLANE_SELECT	=	161;
		public const int TYPE_COMPOSE_PARTS_SELECT	=	162;
		public const int TYPE_COMPOSE_MATERIAL		=	163;
		public const int TYPE_COMPOSE_EXECUTE		=	164;
		public const int TYPE_CHALLENGE_AREA		=	165;
		public const int TYPE_LOBBY					=	166;
		public const int TYPE_CONTACT				=	167;
		public const int TYPE_CREATURE_LIST			=	168;
		public const int TYPE_CREATURE_BOOK			=	169;
		public const int TYPE_PHOTO_BONUS			=	170;
		public const int TYPE_MARKET_NOTES			=	171;
		public const int TYPE_BILLING_ERR			=	172;
		public const int TYPE_BUY_BILLING_ITEM		=	173;
		public const int TYPE_RECEIVED_MARKET		=	174;
		public const int TYPE_RECEIVED_INSTALLBONUS	=	175;
		public const int TYPE_WAIRO_GIFT			=	176;
		public const int TYPE_GUEST					=	177;
		public const int TYPE_KIYAKU				=	178;
		public const int TYPE_ACQUIRE_SKILL_TRY		=	179;
		public const int TYPE_MEDAL_SHOP2			=	180;
		public const int TYPE_LOST_PLANE			=	181;
		public const int TYPE_LOST_COMMAND_MENU		=	182;
		public const int TYPE_MARKET_RIREKI			=	183;
		public const int TYPE_WAPPEN_DETAIL			=	184;
		public const int TYPE_BUILD_CONFIRM			=	185;
		public const int TYPE_BUILD_FINISH			=	186;
		public const int TYPE_WORK_SPEEDUP			=	187;
		public const int TYPE_TECHNOLOGY_LVUP		=	188;
		public const int TYPE_DIALOG_MEDAL			=	189;
		public const int TYPE_DIALOG_STAMINA		=	190;
		public const int TYPE_DIALOG_MONEY			=	191;
		public const int TYPE_DIALOG_INSTALL		=	192;
		public const int TYPE_TRUNK_ROOM			=	193;
		public const int TYPE_TRUNK_PUSH_LIST		=	194;
		public const int TYPE_TRUNK_POP_LIST		=	195;
		public const int TYPE_TRUNK_PUSH_SELECT		=	196;
		public const int TYPE_TRUNK_POP_SELECT		=	197;
		public const int TYPE_SALE_PLANE_SELECT2	=	198;
		public const int TYPE_FRIEND_INVITE			=	199;
		public const int TYPE_TRIAL_LIST			=	200;
		public const int TYPE_TRIAL_RESULT			=	201;
		public const int TYPE_COMPENSATION			=	202;
		public const int TYPE_ARENA					=	203;
		public const int TYPE_ARENA_PLAN			=	204;
		public const int TYPE_ARENA_RESULT			=	205;
		public const int TYPE_ARENA_LOG				=	206;
		public const int TYPE_ARENA_REVANGE			=	207;
		public const int TYPE_ARENA_CHARA_INFO		=	208;
		public const int TYPE_ARENA_AIRPLANE_INFO	=	209;
		public const int TYPE_ARENA_EXPLAIN			=	210;
		public const int TYPE_ITEM_TEST				=	211;
		public const int TYPE_JOB_TEST				=	212;
		public const int TYPE_METHODLOAD			=	213;

		//--------------------------------------------------------------------------------
		/// <summary>
		///		menu.
		/// </summary>
		//--------------------------------------------------------------------------------
		public const int MENU_SYSTEM			=	0;
		/// <summary>
		/// MENU_ ids run without gaps from MENU_SYSTEM = 0 to MENU_COMMAND_TRUNK = 47. Some labels
		/// repeat under two ids: MENU_LAYOFF and MENU_CHARA_LAYOFF both sit at "解雇", MENU_PURCHASE
		/// and MENU_COMMAND_PURCHASE both at "購入", and MENU_PLANE_LIST and MENU_COMPOSE_AIRPLANE
		/// both at "飛行機".
		/// </summary>
		public const int MENU_SAVE				=	1;
		public const int MENU_CONFIG			=	2;
		public const int MENU_TUTORIAL			=	3;
		public const int MENU_RANKING			=	4;
		public const int MENU_EXIT				=	5;
		public const int MENU_CONTINUE			=	6;
		public const int MENU_NEWGAME			=	7;
		public const int MENU_DELETE			=	8;
		public const int MENU_TITLE				=	9;
		public const int MENU_MEMBER			=	10;
		public const int MENU_ADVENTURE			=	11;
		public const int MENU_RECRUIT			=	12;
		public const int MENU_LAYOFF			=	13;
		public const int MENU_HANGAR			=	14;
		public const int MENU_REINFORCE_PARTS	=	15;
		public const int MENU_ACTION			=	16;
		public const int MENU_TEAM				=	17;
		public const int MENU_FRIEND			=	18;
		public const int MENU_TEAM_INFO			=	19;
		public const int MENU_BELONGINGS		=	20;
		public const int MENU_PLANE_LIST		=	21;
		public const int MENU_ANALYZE			=	22;
		public const int MENU_TECHNOLOGY		=	23;
		public const int MENU_AIRPLANE_BOOK		=	24;
		public const int MENU_PURCHASE			=	25;
		public const int MENU_RENAME			=	26;
		public const int MENU_CHARA_LAYOFF		=	27;
		public const int MENU_SORT_AP			=	28;
		public const int MENU_SORT_FUEL			=	29;
		public const int MENU_SORT_SPEED		=	30;
		public const int MENU_SORT_AIM			=	31;
		public const int MENU_SORT_MIBILITY		=	32;
		public const int MENU_SORT_DEFENSE		=	33;
		public const int MENU_SORT_TYPE			=	34;
		public const int MENU_SORT_LEVEL		=	35;
		public const int MENU_SP				=	36;
		public const int MENU_SE_BOOK			=	37;
		public const int MENU_ATTR_CHART		=	38;
		public const int MENU_USE_ITEM			=	39;
		public const int MENU_COMPOSE			=	40;
		public const int MENU_COMPOSE_AIRPLANE	=	41;
		public const int MENU_COMPOSE_PARTS		=	42;
		public const int MENU_CREATURE_BOOK		=	43;
		public const int MENU_JOB_CHANGE		=	44;
		public const int MENU_COMMAND_PURCHASE	=	45;
		public const int MENU_COMMAND_MEDALGET	=	46;
		/// <summary>
		/// MENU_STR, declared next, holds 48 labels in the same order as the MENU_ ids, so
		/// MENU_STR[MENU_EXIT] with MENU_EXIT = 5 yields "終了". A new id past 47 needs a label
		/// appended at the matching position, or indexing MENU_STR with it raises
		/// IndexOutOfRangeException.
		/// </summary>
		public const int MENU_COMMAND_TRUNK		=	47;

		// MENUの文章参照はエラーが出ないようにしておく
		public static readonly string[] MENU_STR =								// メニュー文字列 
		{
			"システム",
			"セーブ", 
			"コンフィグ", 
			"操作方法",
			"ランキング",
			"終了", 	
			"続きから", 
			"はじめから", 
			"削除",
			"ゲーム\nタイトル",
			"メンバー",
			"アドベ",
			"登録",
			"解雇",
			"　　格納庫　　   　　　 ",
			"装備紹介",
			"アクション",
			"チーム",
			"フレンド",
			"情報",
			"アイテム",
			"飛行機", 
			"解析",
			"技術",
			"カタログ",
			"購入",
			"名前",
			"解雇",
			"出力",
			"弾道出力",
			"航続距離",
			"マッハ数",
			"エルロン性能",
			"ビンの硬さ",
			"翼タイプ",
			"乗船中のパイロット",
			"装備",
			"図鑑",
			"能力値チャート",
			"使用",
			"合成",
			"飛行機",
			"パーツ",
			"生物",
			"転職",
			"購入",
			"メダル交換",
			"倉庫",
		};

		/// <summary>
		/// BUTTONSTR_HAI_IIE puts two button labels in one string, separated by a tab character.
		/// MENU_HIERARCHY, declared next, lists MENU_ ids row by row with six, five, four, six and
		/// five entries. Every value in it is therefore a valid MENU_STR position; its first row,
		/// for example, covers ids 0 through 5 in order.
		/// </summary>
		public const string BUTTONSTR_HAI_IIE = "はい\tいいえ";

		//メニュー部品の階層
		private static readonly int[][] MENU_HIERARCHY = {
			new int[]{ SubForm.MENU_SYSTEM, SubForm.MENU_SAVE, SubForm.MENU_CONFIG, SubForm.MENU_TUTORIAL, SubForm.MENU_RANKING, SubForm.MENU_EXIT },	// TYPE_MAIN_MENU
			new int[]{ SubForm.MENU_CONTINUE, SubForm.MENU_NEWGAME, SubForm.MENU_CONFIG, SubForm.MENU_TUTORIAL, SubForm.MENU_TITLE },					// TYPE_SYSTEM_MENU
			new int[]{ SubForm.MENU_CONTINUE, SubForm.MENU_SAVE, SubForm.MENU_CONFIG, SubForm.MENU_TUTORIAL },											// TYPE_SAVE_MENU
			new int[]{ SubForm.MENU_TEAM, SubForm.MENU_ANALYZE, SubForm.MENU_RECRUIT, SubForm.MENU_LAYOFF, SubForm.MENU_AIRPLANE_BOOK, SubForm.MENU_TECHNOLOGY },
			new int[]{ SubForm.MENU_TEAM_INFO, SubForm.MENU_BELONGINGS, SubForm.MENU_MEMBER, SubForm.MENU_PLANE_LIST, SubForm.MENU_FRIEND }
		 };

		/// <summary>
		/// MENUHEIGHT_L (16) and MENUHEIGHT_M (12) are static but neither const nor readonly, so an
		/// assignment made through any instance changes the value seen by all of them.
		/// </summary>
		private static int MENUHEIGHT_L	=	16;
		private static int MENUHEIGHT_M	=	12;

		/// <summary>
		/// MAKET_ITEM_GET_END_FRAME2, at 50, is exactly twice MAKET_ITEM_GET_END_FRAME, at 25;
		/// neither is derived from the other, so changing one leaves the other as it is.
		/// </summary>
		private const int MAKET_ITEM_GET_END_FRAME = 25;
		private const int MAKET_ITEM_GET_END_FRAME2 = 50;
		private const int POWERUP_SLOT = 5;
		/// <summary>
		/// TOUCH_MARGIN (4) is twice TOUCH_MARGIN2 (2); the two are independent constants.
		/// </summary>
		private const int TOUCH_MARGIN = 4;
		private const int TOUCH_MARGIN2 = 2;
		/// <summary>
		/// The SHOW_*_H constants range from 3 (SHOW_PUPILBONUS_H) to 8 (SHOW_TECHNOLOGY_H). Lists
		/// with equal values still have separate constants, so each can be changed without touching
		/// the others.
		/// </summary>
		private const int SHOW_CHARALIST_H	=	6;
		private const int SHOW_SHOP_H		=	5;
		private const int SHOW_PARTS_H		=	6;
		private const int SHOW_FIELD_H		=	4;
		private const int SHOW_PLANE_H		=	6;
		private const int SHOW_QUEST_H		=	4;
		private const int SHOW_SE_H			=	7;
		private const int SHOW_REINFORCE_H	=	5;
		private const int SHOW_DEVITEM_H	=	6;
		private const int SHOW_EQUIP_SKILL_H=	6;
		private const int SHOW_TRAINING_H	=	5;
		private const int SHOW_SALVAGE_H	=	5;
		private const int SHOW_ANALYZE_H	=	5;
		private const int SHOW_LAB_PLANE_H	=	6;
		private const int SHOW_LAB_PARTS_H	=	6;
		private const int SHOW_TECHNOLOGY_H	=	8;
		private const int SHOW_BELONGINGS_H	=	6;
		/// <summary>
		/// SHOW_EMBLEM_W is the only width in this group; paired with SHOW_EMBLEM_H = 6, the two
		/// span 2 × 6 = 12 positions.
		/// </summary>
		private const int SHOW_EMBLEM_W		=	2;
		private const int SHOW_EMBLEM_H		=	6;
		private const int SHOW_PUPILBONUS_H	=	3;
		private const int SHOW_USEITEM_H	=	5;
		private const int SHOW_LUNCH_H		=	5;
		private const int SHOW_STATUS_H		=	4;
		private const int SHOW_FLOOR_H		=	4;
		private const int SHOW_PLANE_BOOK_H =	6;
		private const int SHOW_ACQUIRE_SKILL_H =5;
		private const int SHOW_PUPIL_H		=	4;
		private const int SHOW_SELIST_H		=	6;
		private const int SHOW_TOWNINFO_H	=	5;
		private const int SHOW_EQUIP_ITEM_H	=	6;
		private const int SHOW_CARGO_H		=	6;
		private const int SHOW_USETOOL_H	=	5;
		private const int SHOW_MATERIAL_H	=	5;
		private const int SHOW_LOBBY_H		=	7;
		private const int SHOW_CREATURE_H	=	6;
		private const int SHOW_RIREKI_H		=	7;
		private const int SHOW_ARENALOG_H	=	4;
		private const int SHOW_ARENA_RANKING_H = 7;

		/// <summary>
		/// EVENT_ codes run from 0 to 6, and EVENT_END = 7 equals their count, so it fits as the
		/// length of an array indexed by them.
		/// </summary>
		public const int EVENT_HAPPY		=	0;
		public const int EVENT_UNHAPPY		=	1;
		public const int EVENT_SPECIAL		=	2;
		public const int EVENT_PLANE		=	3;
		public const int EVENT_PRIZE		=	4;
		public const int EVENT_CRACK		=	5;
		public const int EVENT_TECK			=	6;
		public const int EVENT_END			=	7;

		/// <summary>
		/// Each RES group numbers from 0 within its own event kind, so RESHAPPY_BG, RESSPECIAL_BG,
		/// RESPRIZE_BG and RESCRACK_BG are all 0. Because of this, an index means something only
		/// together with the group it belongs to. RESPRIZE_ is the largest group, running from 0 to
		/// 10.
		/// </summary>
		private const int RESHAPPY_BG		=	0;
		private const int RESHAPPY_CHARA	=	1;

		private const int RESSPECIAL_BG		=	0;
		private const int RESSPECIAL_BOX	=	1;
		private const int RESSPECIAL_MINI00	=	2;
		private const int RESSPECIAL_MINI01	=	3;

		private const int RESPRIZE_BG			= 0;
		private const int RESPRIZE_AUDIENCE1	= 1;
		private const int RESPRIZE_AUDIENCE2	= 2;
		private const int RESPRIZE_STAFF_L		= 3;
		private const int RESPRIZE_STAFF_R		= 4;
		private const int RESPRIZE_PRESIDENT_L	= 5;
		private const int RESPRIZE_PRESIDENT_R	= 6;
		private const int RESPRIZE_CREW_L		= 7;
		private const int RESPRIZE_CREW_R		= 8;
		private const int RESPRIZE_CLASSSUP		= 9;
		private const int RESPRIZE_MEDAL		= 10;

		private const int RESCRACK_BG		=	0;
		private const int RESCRACK_MINAKO	=	1;
		private const int RESCRACK_EFFECT	=	2;
		private const int RESCRACK_CASHBOX	=	3;

		private const int RESTECK_MINAKO	=	0;

		public const int TALKTYPE_HUMAN			= 0;
		public const int TALKTYPE_CONSORT		= 1;
		public const int TALKTYPE_CREATURE		= 2;
		public const int TALKTYPE_STAFF			= 3;
		public const int TALKTYPE_COOP			= 4;
		public const int TALKTYPE_OTHER_TEAM	= 5;
		/// <summary>
		/// TALKTYPE_FIGHTER is 99, well apart from the run 0 to 5, so new TALKTYPE_ codes added
		/// from 6 upward do not collide with it.
		/// </summary>
		public const int TALKTYPE_FIGHTER		= 99;

		/// <summary>
		/// CHARAINFOPAGE_ and CHARALISTPAGE_ number pages from 0 but, unlike PLANELISTPAGE_ and
		/// AIRPLANEINFO_ below, have no END marker giving their count.
		/// </summary>
		private const int CHARAINFOPAGE_MAIN		=	0;
		private const int CHARAINFOPAGE_EQUIP		=	1;
		private const int CHARAINFOPAGE_ABILITY		=	2;

		private const int CHARALISTPAGE_MAIN		=	0;
		private const int CHARALISTPAGE_STATUS1		=	1;
		private const int CHARALISTPAGE_STATUS2		=	2;
		private const int CHARALISTPAGE_RECRUIT		=	3;

		/// <summary>
		/// PLANELISTPAGE_END = 7 equals the count of pages 0 to 6, and AIRPLANEINFO_END = 3 does
		/// the same for its three pages. Wrapping with % PLANELISTPAGE_END maps 6 + 1 back to 0.
		/// </summary>
		private const int PLANELISTPAGE_MAIN		=	0;
		private const int PLANELISTPAGE_SPECK		=	1;
		private const int PLANELISTPAGE_DEFFENSE	=	2;
		private const int PLANELISTPAGE_ARMS		=	3;
		private const int PLANELISTPAGE_PARTS		=	4;
		private const int PLANELISTPAGE_SPECIAL		=	5;
		private const int PLANELISTPAGE_SALE		=	6;
		private const int PLANELISTPAGE_END			=	7;

		private const int AIRPLANEINFO_MAIN			=	0;
		private const int AIRPLANEINFO_PARTS		=	1;
		private const int AIRPLANEINFO_EFFECT		=	2;
		private const int AIRPLANEINFO_END			=	3;

		private const int PARTSLIST_MAIN			=	0;
		private const int PARTSLIST_SPECK			=	1;
		private const int PARTSLIST_REINFORCE		=	2;

		/// <summary>
		/// LABOMENU_END = 6 equals the row count of LABOMENUTEXT, so LABOMENUTEXT[i] exists for
		/// each LABOMENU_ code from 0 to 5.
		/// </summary>
		private const int LABOMENU_IMPROVE			=	0;
		private const int LABOMENU_REINFORCE		=	1;
		private const int LABOMENU_ANALYZE			=	2;
		private const int LABOMENU_TECHNOLOGY		=	3;
		private const int LABOMENU_PUPIL_SELECT		=	4;
		private const int LABOMENU_PUPIL_DELETE		=	5;
		private const int LABOMENU_END				=	6;

		private const int THSTATE_NONE	= 0;
		private const int THSTATE_RUN	= 1;
		private const int THSTATE_OK	= 2;
		private const int THSTATE_NG	= 3;

		/// <summary>
		/// THMODE_ codes skip 11 to 13: THMODE_CHALLENGE is 10 and THMODE_LOBBY_ENTER is 14. That
		/// leaves 23 codes across the range 0 to 25, and a table indexed by thMode_ would need 26
		/// slots.
		/// </summary>
		private const int THMODE_CONSORT				= 0;
		private const int THMODE_DEPARTURE				= 1;
		private const int THMODE_LOTTERY				= 2;
		private const int THMODE_TEAM_REGIST			= 3;
		private const int THMODE_RECRUIT				= 4;
		private const int THMODE_MERCENARY				= 5;
		private const int THMODE_PAINT					= 6;
		private const int THMODE_FRIEND					= 7;
		private const int THMODE_ESTIMATE				= 8;
		private const int THMODE_REGIST_SCORE			= 9;
		private const int THMODE_CHALLENGE				= 10;
		private const int THMODE_LOBBY_ENTER			= 14;
		private const int THMODE_LOBBY_UPDATE			= 15;
		private const int THMODE_LOBBY_WANTED			= 16;
		private const int THMODE_LOBBY_WANTED_CANCEL	= 17;
		private const int THMODE_LOBBY_UPDATE_COOP		= 18;
		private const int THMODE_LOBBY_UPDATE_COOP_ASYNC= 19;
		private const int THMODE_BILLING_LIST			= 20;
		private	const int THMODE_BILLING_PURCHASE		= 21;
		private	const int THMODE_COMPENSATION			= 22;
		private	const int THMODE_LOTTERY_SAMPLE			= 23;
		private	const int THMODE_ARENA_SEARCH			= 24;
		private	const int THMODE_ARENA_RANKING			= 25;
		/// <summary>
		/// ARENATOPRANK_MAX (30) is declared among the THMODE_ codes but is not one of them, since
		/// 30 lies above the last mode, THMODE_ARENA_RANKING = 25.
		/// </summary>
		private	const int ARENATOPRANK_MAX				= 30;

		public const int CREATEPC_STATUS_MAX			= 50;

		/// <summary>
		/// LOTPARAM_ codes number consecutive positions from 0 to 10, and LOTPARAM_END = 11 equals
		/// their count; LOTPARAM_VX, for example, is the fifth position.
		/// </summary>
		public const int LOTPARAM_MODE	 = 0;
		public const int LOTPARAM_X		 = 1;
		public const int LOTPARAM_Y		 = 2;
		public const int LOTPARAM_H		 = 3;
		public const int LOTPARAM_VX	 = 4;
		public const int LOTPARAM_VY	 = 5;
		public const int LOTPARAM_VH	 = 6;
		public const int LOTPARAM_FRAME  = 7;
		public const int LOTPARAM_SEB	 = 8;
		public const int LOTPARAM_HEAD	 = 9;
		public const int LOTPARAM_SHINE	 = 10;
		public const int LOTPARAM_END	 = 11;

		/// <summary>
		/// LOTSAMPLE_FRAMEMIN is the only negative value in this group (-5), and LOTSAMPLE_LENGTH
		/// (120) is twelve times LOTSAMPLE_STEP (10).
		/// </summary>
		private	const int LOTSAMPLE_LENGTH	= 120;
		private	const int LOTSAMPLE_SHOW	= 3;
		private	const int LOTSAMPLE_FRAMEMIN= -5;
		private	const int LOTSAMPLE_STEP	= 10;

		/// <summary>
		/// CAMPMENU_ codes 0 to 4 line up with the five labels of CAMPMENUTEXT in the same order,
		/// so CAMPMENU_EXIT = 4 matches its last entry.
		/// </summary>
		public const int CAMPMENU_BUY	= 0;
		public const int CAMPMENU_REFUEL= 1;
		public const int CAMPMENU_FIGHT	= 2;
		public const int CAMPMENU_TALK	= 3;
		public const int CAMPMENU_EXIT	= 4;

		/// <summary>
		/// MERCENARYREQUIRE_TYPE and MERCENARYREQUIRE_COST number two positions, and
		/// MERCENARYREQUIRE_END = 2 equals their count. The row lengths of the tables below vary:
		/// MERCENARYREQUIRENAMES rows hold 4, 6, 6 and 6 strings, and MERCENARYREQUIRETABLES rows
		/// hold 9, 9, 8 and 8, so the valid column range depends on the row.
		/// </summary>
		public const int MERCENARYREQUIRE_TYPE	 = 0;
		public const int MERCENARYREQUIRE_COST	 = 1;
		public const int MERCENARYREQUIRE_END	 = 2;

		/// <summary>
		/// MERCENARYREQUIRE_TYPE_NONE and MERCENARYREQUIRE_RELATION_NONE are both 0, so a freshly
		/// allocated int array, which C# fills with zeros, reads as NONE under either meaning.
		/// </summary>
		public const int MERCENARYREQUIRE_TYPE_NONE		=  0;
		public const int MERCENARYREQUIRE_TYPE_FIGHTER	=  1;
		public const int MERCENARYREQUIRE_TYPE_SUPPORTER=  2;
		public const int MERCENARYREQUIRE_TYPE_EXPLORER	=  3;

		public const int MERCENARYREQUIRE_RELATION_NONE		= 0;
		public const int MERCENARYREQUIRE_RELATION_FRIEND	= 1;
		public const int MERCENARYREQUIRE_RELATION_NOFRIEND	= 2;

		/// <summary>
		/// The cost levels run from 0 to 4, five in all, matching the five entries in rows 1 to 3
		/// of MERCENARYREQUIRECOST; MERCENARYREQUIRECOST[1][MERCENARYREQUIRE_COST_MIDDLE], for
		/// example, is 16. Row 0 of that table holds only three entries (7, 7, 7), so COST_HIGH and
		/// COST_ULTRAHIGH are out of range there. MERCENARYREQUIRE_COST_RATIOS holds eight integers
		/// that sum to 145.
		/// </summary>
		public const int MERCENARYREQUIRE_COST_ULTRALOW		=  0;
		public const int MERCENARYREQUIRE_COST_LOW			=  1;
		public const int MERCENARYREQUIRE_COST_MIDDLE		=  2;
		public const int MERCENARYREQUIRE_COST_HIGH			=  3;
		public const int MERCENARYREQUIRE_COST_ULTRAHIGH	=  4;

		private const int POWUPPLANE_SPECK		=	0;
		private const int POWUPPLANE_DEFENSE	=	1;

		/// <summary>
		/// SHOPTYPE_ codes 0 to 8 select the rows of SHOPEVENTTABLE, which has nine rows in the
		/// same order.
		/// </summary>
		private const int SHOPTYPE_PLANE		=	0;
		private const int SHOPTYPE_WEAPON		=	1;
		private const int SHOPTYPE_CUSTOM		=	2;
		private const int SHOPTYPE_PAWN			=	3;
		private const int SHOPTYPE_PUMPKIN		=	4;
		private const int SHOPTYPE_VILLAGE		=	5;
		private const int SHOPTYPE_MEDAL		=	6;
		private const int SHOPTYPE_MEDAL2		=	7;
		private const int SHOPTYPE_TOOL			=	8;

		/// <summary>
		/// SHOPEVENT_ codes 0 to 5 select the column within a SHOPEVENTTABLE row, in the order
		/// greeting, enter, exit, buy, continue, soldout given by that table's header comment.
		/// </summary>
		private const int SHOPEVENT_GREETING	=	0;
		private const int SHOPEVENT_ENTER		=	1;
		private const int SHOPEVENT_EXIT		=	2;
		private const int SHOPEVENT_BUY			=	3;
		private const int SHOPEVENT_CONTINUE	=	4;
		private const int SHOPEVENT_SOLDOUT		=	5;

		/// <summary>
		/// ADVRESULT_ codes 0 to 3 line up with the four ADVRESULTTEXT captions, and ADVRESULT_END
		/// = 4 equals that array's length.
		/// </summary>
		public const int ADVRESULT_CLEARTIME	=	0;
		public const int ADVRESULT_RANKPOINT	=	1;
		public const int ADVRESULT_ACHIEVE		=	2;
		public const int ADVRESULT_PRIZE		=	3;
		public const int ADVRESULT_END			=	4;

		/// <summary>
		/// PRIZEOBJ_ codes number consecutive positions from 0 to 10, and PRIZEOBJ_END = 11 equals
		/// their count. PRiZEOBJ_COUNT and PRiZEOBJ_MEDAL are spelled with a lowercase i, and
		/// references to them must match that spelling.
		/// </summary>
		public const int PRIZEOBJ_TYPE	 =	0;
		public const int PRIZEOBJ_ID	 =	1;
		public const int PRIZEOBJ_X		 =	2;
		public const int PRIZEOBJ_Y		 =	3;
		public const int PRIZEOBJ_H		 =	4;
		public const int PRIZEOBJ_STATE  =	5;
		public const int PRIZEOBJ_DIR	 =	6;
		public const int PRIZEOBJ_FRAME  =	7;
		public const int PRIZEOBJ_WAIT 	 =	8;
		public const int PRiZEOBJ_COUNT  =  9;
		public const int PRiZEOBJ_MEDAL  = 10;
		public const int PRIZEOBJ_END	 =	11;

		/// <summary>
		/// PRIZEDECO_ codes run from 0 to 6, and PRIZEDECO_END = 7 equals their count.
		/// </summary>
		public const int PRIZEDECO_MINAKO	 =	0;
		public const int PRIZEDECO_MEMBER1	 =	1;
		public const int PRIZEDECO_MEMBER2	 =	2;
		public const int PRIZEDECO_CREW		 =	3;
		public const int PRIZEDECO_LEADER	 =	4;
		public const int PRIZEDECO_STAFF	 =	5;
		public const int PRIZEDECO_PRESIDENT =	6;
		public const int PRIZEDECO_END		 =	7;

		private const int LOBBY_LIST_MAX			=	20;

		/// <summary>
		/// CONFIG_ indices 0 to 3 address five parallel arrays: CONFIG_NAMES, CONFIG_VALUE_NAMES,
		/// CONFIG_VALUES, CONFIG_VALUE_REVERSE and CONFIG_VALUE_MAX, each four entries long. A
		/// fifth setting therefore needs an entry added to all five.
		/// </summary>
		internal const int CONFIG_BGM			=	0;
		internal const int CONFIG_SE			=	1;
		internal const int CONFIG_VIB			=	2;
		internal const int CONFIG_ORIENTATION	=	3;

		//--------------------------------------------------------------------------------
		/// <summary>
		/// 設定値の最大値、最小値
		/// max、min、nowの順番で格納
		/// </summary>
		//--------------------------------------------------------------------------------
		private static readonly int[][] configData_ =
		{
		};

		/// <summary>
		/// LABOMENUTEXT has six rows of two strings each. The first string differs from row to row,
		/// while the second is the same string in every row.
		/// </summary>
		private static readonly string[][] LABOMENUTEXT =
		{
			new string[]{ "強　化", "ヲイタチムカエ"	 },
			new string[]{ "解　析", "ヲイタチムカエ"	 },
			new string[]{ "技　術", "ヲイタチムカエ"	 },
			new string[]{ "パイロット", "ヲイタチムカエ"},
			new string[]{ "解　雇", "ヲイタチムカエ"	 },
			new string[]{ "戻　る", "ヲイタチムカエ"	 },
		};

		/// <summary>
		/// consortList_ starts null and, being private, can be assigned only from within SubForm.
		/// </summary>
		private data.Character[] consortList_ = null;

		/// <summary>
		/// DLGID_ codes form an unbroken run from 8001 to 8017, far above the TYPE_ (at most 213)
		/// and MENU_ (at most 47) codes, so none of them shares a value with a screen or menu code.
		/// </summary>
		public const int DLGID_QUESTION			=	8001;
		public const int DLGID_RESCUE			=	8002;
		public const int DLGID_LAYOFF			=	8003;
		public const int DLGID_WEIGHTOVER		=	8004;	
		public const int DLGID_MEDALPICK		=	8005;	
		public const int DLGID_DEPATURE			=	8006;	
		public const int DLGID_REPAIR			=	8007;	
		public const int DLGID_PLANELOST		=	8008;	
		public const int DLGID_CARDRESET		=	8009;	
		public const int DLGID_RECOVERY			=	8010;	
		public const int DLGID_REVIEW			=	8011;	
		public const int DLGID_CONTINUE			=	8012;	
		public const int DLGID_BOOD_ERROR		=	8013;	
		public const int DLGID_SAVE_RESTORE		=	8014;	
		public const int DLGID_CAMERA			=	8015;	
		public const int DLGID_MIG_CANCEL		=	8016;	
		public const int DLGID_TRUNK_EXPAND		=	8017;	

		/// <summary>
		/// As a private const, APPLI_CAMPAIGN is fixed at compile time and copied into each place
		/// that uses it, so switching it to true takes a rebuild.
		/// </summary>
		private const bool APPLI_CAMPAIGN		=	false;

		//--------------------------------------------------------------------------------
		/// <summary>
		/// コマンドタイプ
		/// </summary>
		//--------------------------------------------------------------------------------
		public int type_;					//!< コマンドタイプ
		public bool untilActiveHide_ = false;
	
		private int scrollValue_ = 0;		//!< スクロールバーの位置
		private int scrollSelect_ = 0;		//!< スクロールバーの決定時の位置
		private int oldScrollValue_ = 0;	//!< スクロールバーの更新前の位置
		private int minimapScale_;

		/// <summary>
		/// confirm_, qlistL1_ and qlistL2_ are public array fields without initializers, so each
		/// holds null until an array is assigned to it.
		/// </summary>
		public int[] confirm_;
		public long[][] qlistL1_;
		public long[][] qlistL2_;

		private bririlin.unity.ui.Image imgTmp_;

		public string text_ = "";			//!< テキスト

		private int focus_ = 0;				// カード画像のフォーカス
		private bool invalidKey_ = false;	// キー入力無効

		//--------------------------------------------------------------------------------
		/// <summary>
		/// 各種選択項目
		/// </summary>
		//--------------------------------------------------------------------------------
		public int select_ = -1;			//!< 決定された番号
		/// <summary>
		/// select_ starts at -1, below every array index, and select2_ starts the same way;
		/// selects_ has no initializer and holds null until an array is assigned.
		/// </summary>
		private int select2_ = -1;			//!< 確認に利用
		private int[] selects_;				//!< 複数選択に誰か利用
	
		//--------------------------------------------------------------------------------
		/// <summary>
		/// sub menu
		/// </summary>
		//--------------------------------------------------------------------------------
		private int x_ = MyApp.CRYSTAL_WIDTH/2;		//!< サブメニューが表示される左上のx座標
		/// <summary>
		/// x_ and y_ start at half of MyApp.CRYSTAL_WIDTH and MyApp.CRYSTAL_HEIGHT using integer
		/// division, so an odd size rounds down; a width of 241, for example, gives 120.
		/// </summary>
		private int y_ = MyApp.CRYSTAL_HEIGHT/2;	//!< サブメニューが表示される左上のy座標

		/// <summary>
		/// textAry_ starts null while textIdx_ starts at 0, so textIdx_ is a usable index only once
		/// an array has been assigned to textAry_.
		/// </summary>
		public string[] textAry_ = null;				//!< テキストの事前分割
		private int textIdx_ = 0;						//!< テキスト分割用
		private int pagesNum_;							//!<切り替え内のページ数
		/// <summary>
		/// page_ and oldPage_ both start at 0, so they compare equal until one of them is changed.
		/// </summary>
		public int page_ = 0;
		private int oldPage_ = 0;

		private int[][] menus_;
		private string[] selectButtons_ = null;

		/// <summary>
		/// humanCharaIndex_ starts at -1, which lies outside every array index.
		/// </summary>
		public int humanCharaIndex_ = -1;

		/// <summary>
		/// frame_, frame2_ and frame3_ are separate counters, each starting at 0; none of them is
		/// derived from another.
		/// </summary>
		private int frame_ = 0;				//!< 表示フレーム
		private int frame2_ = 0;			//!< ランダムテキストフレーム
		private int frame3_ = 0;			//!< 文章表示フレーム

		private bririlin.unity.ui.TextLayout textLay_ = null;

		/// <summary>
		/// object_ is typed object, so a value type stored in it is boxed and must be cast back to
		/// its exact type when read.
		/// </summary>
		public int value1_;
		public int value2_;
		public int value3_;
		public int value4_;
		public long valueL1_;
		public long valueL2_;
		public int mode_;
		public bool switch1_;
		public object object_;

		private string talkArg_;
		private int nextIndex_;
		private FriendForm friend_;

		//--------------------------------------------------------------------------------
		/// <summary>
		//  各種データ
		/// </summary>
		//--------------------------------------------------------------------------------
		public data.Character chara_;
		/// <summary>
		/// The public data references from chara_ through arenaLog_ have no initializers, so each
		/// holds null until assigned and must be set before any of its members is read.
		/// </summary>
		public data.ItemData itemData_;
		public Item item_;
		public Airplane airplane_;
		public Parts parts_;
		public AreaData area_;
		public StageData stage_;
		public Quest quest_;
		public QuestData qdata_;
		public HangarFloor floor_;
		public FloorData floorData_;
		public SkillData skill_;
		public Card card_;
		public Fighter fighter_;
		public Fighter[] fighters_;
		public BattleTarget battleTarget_;
		public BattleTarget[][] battleTargets_;
		public TrainingData training_;
		public FieldUnit unit_;
		public EmblemData embelm_;
		public Viewport viewport_;
		public TownData town_;
		public LotData lot_;
		public DecorationData decoration_;
		public HangarFloor[][] floorTable_;
		public Parts.ReinforceSlot reinSlot_;
		public TechnologyData technology_;
		public DataPack data_;
		public ArenaLog arenaLog_;
		public int buildFrame_;
		public int workerFrame_;

		private int pressFrame_;				//!<	長押し判定用

		/// <summary>
		/// list1_ to list5_, qlist1_ to qlist3_ and clist1_ and clist2_ are int arrays of one, two
		/// and three jagged levels; with no initializers, each starts null.
		/// </summary>
		public int[] list1_;
		public int[] list2_;
		public int[] list3_;
		public int[] list4_;
		public int[] list5_;
		public int[][] qlist1_;
		public int[][] qlist2_;
		public int[][] qlist3_;
		public int[][][] clist1_;
		public int[][][] clist2_;
		public int[][] adventureInventory_;
		public int[][] equipPartsCategories_;

		public int[] tabs_;
		public int tab_;
		public Vector ary1_;
		public Vector ary2_;
		public Vector ary3_;
		public Vector[] aryList_;
		public Vector[][] aryTable_;

		public Vector task_;
		private bool checkBackupBgm_;
		public int backupBgm_;
		public bool[] selectList_;
		public DelayEvent delayEvent_;

		public bool forceDraw_;
		public system.billing.ui.ApplyTask applyTask_;
		public BillingItem billingItem_;
		public string[] marketNotes_;
		private bool skipUpdateBillingSales_;
		private string password_;

		/// <summary>
		/// admobSkipPurchase_ is static and not readonly, so one value is shared by all SubForm
		/// instances and stays as set until it is assigned again.
		/// </summary>
		public static bool admobSkipPurchase_;

		// わいろメダル特典
		public int acquireSKillMedal_;

		//--------------------------------------------------------------------------------
		/// <summary>
		/// 報酬画面
		/// </summary>
		//--------------------------------------------------------------------------------
		private HarvestPanel harvestPanel_;

		//--------------------------------------------------------------------------------
		/// <summary>
		/// イベント
		/// </summary>
		//--------------------------------------------------------------------------------
		private int[] eventIds_;
		private int[] eventAnim_;
		private string[] eventTexts_;
		private int jingle_;
		private bririlin.unity.ui.ResourceManager[] resEvents_;

		private int saveState_ = 0;

		//--------------------------------------------------------------------------------
		/// <summary>
		//  選択中に利用するフィールド
		/// </summary>
		//--------------------------------------------------------------------------------
		public int arg1_;
		public int arg2_;
		public int arg3_;
		public int wait_;
		public int waitArg_;
		private bool inputMode_;	// 入力開始
		private int inputFig_;	// 入力最大桁

		// ユニットの会話
		public int talkType_;
		public Fighter talkFighter_;

		public long touchInvalidTime_ = 0;		// タッチを無効にする時間
		public bool skipLock_ = false;

		//--------------------------------------------------------------------------------

		/// <summary>
		/// 改造後の機体情報へ反映するもの
		/// </summary>
		private static int[] airplaneInfoExchange_ =
		{
			AirplaneData.AP_ATTACK,
			AirplaneData.AP_SHOOT,
			AirplaneData.AP_DEFENCE,
			AirplaneData.AP_SPEED,
			AirplaneData.AP_BANK,
			AirplaneData.AP_FUEL,
		};

		/// <summary>
		/// specialEffectAirplane_ is typed object, so whatever is stored in it must be cast back
		/// before use. specialEffectList_ and specialEffectTable_ start null, and the three
		/// specialEffect counters start at 0.
		/// </summary>
		private object specialEffectAirplane_ = null;
		private int[][] specialEffectList_ = null;			// 結果表示フレーム, 倍数、文字表示フレーム
		private int[][][] specialEffectTable_ = null;		// 方向
		private int specialEffectFrame_ = 0;
		private int specialEffectRowNum_ = 0;				// 列数
		private int specialEffectLineNum_ = 0;				// 行数
		public static readonly int[] LOGIN_BONUS_BG_START_COLOR = { 255, 255, 105, 180 };
		public static readonly int[] LOGIN_BONUS_BG_END_COLOR = { 255, 16, 78, 139 };

		//--------------------------thraed--------------------------
		private JThread th_ = null;			// 実行スレッド
		/// <summary>
		/// Each th field holds a single value rather than a collection, so the form tracks one job
		/// at a time; th_, thExp_, thArgument_ and thResult_ all start null.
		/// </summary>
		private System.Exception thExp_ = null;	// エラー時に設定される
		/// <summary>
		/// thState_ starts at THSTATE_NONE and takes the THSTATE_ values 0 to 3. thMode_ starts at
		/// 0, which equals THMODE_CONSORT, so an unset mode cannot be told apart from that mode by
		/// its value.
		/// </summary>
		private int thState_ = THSTATE_NONE;	// スレッド処理状態(NONE or RUN or OK or NG)
		private int thMode_ = 0;				// スレッド処理内容
		private object thArgument_ = null;
		private object thResult_ = null;
		private bool thInterrupt_ = false;		// スレッド割り込み
		private string[] downloadAirplaneResourceFiles_ = null;
		private Airplane downloadAirplane_ = null;

		private long threadBeginTime_;
		private int threadFrame_;
		private string[] compensation_;

		public ArenaTeam[] arenaTeams_;
		public ArenaTeam[] arenaNewTeams_;
		public ArenaTeam arenaTeam_;
		private ArenaRankingRecord[][] arenaRanking_;
		private ArenaRankingRecord[][] arenaRankingNew_;
		private bool requestArenaRanking_;
		private bool arenaRankingSucceed_;
		public bool trainingBigBonus_;
		public int trainingBigBonusFrame_;

		/// <summary>
		/// CREATEPC_DEFAULT_NAMES is static readonly without a field initializer, so only a static
		/// constructor of SubForm can give it a value; otherwise it stays null.
		/// </summary>
		public static readonly string[][] CREATEPC_DEFAULT_NAMES;

		private DataPack[] lotSampleItems_;
		private int[] lotSampleIndices_;
		private long lotSampleBegin_;
		private int lotSampleFrame_;
		private int lotSampleCount_;
		private int lotSampleUpdateCount_;
		private int lotSampleHighItem_;

		/// <summary>
		/// SHOPEVENTTABLE is indexed [shop type][event]. Every row is the identity 0 to 5 except
		/// the 買取 row (SHOPTYPE_PAWN = 3), which reads 0, 0, 2, 1, 0, 1. So
		/// SHOPEVENTTABLE[SHOPTYPE_PAWN][SHOPEVENT_BUY] gives 1 instead of 3, and enter and
		/// continue both give 0, the greeting value.
		/// </summary>
		private static readonly int[][] SHOPEVENTTABLE = {
			//greeting, enter, exit, buy, continue, soldout
			new int[]{ 0, 1, 2, 3, 4, 5 },			// 飛行機
			new int[]{ 0, 1, 2, 3, 4, 5 },			// 武器
			new int[]{ 0, 1, 2, 3, 4, 5 },			// カスタム
			new int[]{ 0, 0, 2, 1, 0, 1 },			// 買取	
			new int[]{ 0, 1, 2, 3, 4, 5 },			// かぼちゃ
			new int[]{ 0, 1, 2, 3, 4, 5 },			// むらしょうてん
			new int[]{ 0, 1, 2, 3, 4, 5 },			// メダルかこう
			new int[]{ 0, 1, 2, 3, 4, 5 },			// メダル２かこう
			new int[]{ 0, 1, 2, 3, 4, 5 },			// つうしょうてん
		};

		/// <summary>
		/// Each of the four captions ends with a full-width colon, and their order follows
		/// ADVRESULT_CLEARTIME through ADVRESULT_PRIZE.
		/// </summary>
		public static readonly string[] ADVRESULTTEXT = {
			"達成時間：",
			"評価ポイント：",
			"達成記録：",
			"ブーニー：",
		};

		private SubForm.MyObjectManager objMan_;

		//--------------------------------------------------------------------------------
		/// <summary>
		/// ロビー
		/// </summary>
		//--------------------------------------------------------------------------------
		public LobbyPlayer[] lobbyList_;
		public LobbyPlayer lobbyCoop_;
		public long lobbyCoopUpdateTime_;
		public int lobbyCoopUpdateCount_;
		public int lobbyCoopFrame_;

		//--------------------------------------------------------------------------------
		/// <summary>
		//  コンフィグ項目
		/// </summary>
		//--------------------------------------------------------------------------------
		internal static readonly string[] CONFIG_NAMES = {
			"BGM",
			"ＳＥ",
			"バイブ",
			"画面回転",
		};

		/// <summary>
		/// CONFIG_VALUE_NAMES gives each setting two names, one for value 0 and one for value 1;
		/// for CONFIG_BGM, value 1 maps to "再生".
		/// </summary>
		internal static readonly string[][] CONFIG_VALUE_NAMES = {
			new string[]{ "停止", "再生"},
			new string[]{ "停止", "再生"},
			new string[]{ "停止", "再生"},
			new string[]{ "右回転", "左回転" },
		};

		/// <summary>
		/// CONFIG_VALUES copies four MyApp.sound_ flags, as 1 for true and 0 for false, once, when
		/// SubForm's static fields initialize. Readonly fixes only the array reference, so its
		/// entries can still be overwritten, and a later change in MyApp.sound_ does not show up
		/// here unless it is written back. MyApp.sound_ must already be non-null at that moment;
		/// otherwise the type initializer throws and SubForm becomes unusable through a
		/// TypeInitializationException.
		/// </summary>
		internal static readonly int[] CONFIG_VALUES = {
			MyApp.sound_.isPlay_ ? 1 : 0,
			MyApp.sound_.isSePlay_ ? 1 : 0,
			MyApp.sound_.isVibration_ ? 1 : 0,
			MyApp.sound_.isOrientation_ ? 1 : 0,
		};
		/// <summary>
		/// CONFIG_VALUE_REVERSE is true only at CONFIG_ORIENTATION and false for the other three
		/// settings.
		/// </summary>
		internal static readonly bool[] CONFIG_VALUE_REVERSE = {
			false, false, false, true,
		};
		/// <summary>
		/// A maximum of 1 for each setting keeps values in the range 0 to 1, the two entries of
		/// each CONFIG_VALUE_NAMES row.
		/// </summary>
		internal static readonly int[] CONFIG_VALUE_MAX = {
			1, 1, 1, 1,
		};

		//--------------------------------------------------------------------------------
		/// <summary>
		/// 格納庫
		/// </summary>
		//--------------------------------------------------------------------------------
		private Offscreen offscreen_;
		private int hangaWidth_;
		private int hangarHeight_;
		private int hangarPos_;
		private bririlin.unity.ui.Image hangarImage_;
		private bool hangarImageOk_;
		private bririlin.unity.ui.Image[][] floorEditImage_;
		private int floorEditScroll_;

		//--------------------------------------------------------------------------------
		/// <summary>
		/// サブメニュー
		/// </summary>
		//--------------------------------------------------------------------------------
		private SubForm submenuParent_;
		/// <summary>
		/// submenuParent_ has the type SubForm itself, so one form instance can hold a reference to
		/// another; it starts null.
		/// </summary>
		private int submenuIndex_;

		// SubFormを別スレッドで読むためのメソッド
		private static SubForm methodLoad_;

		//--------------------------------------------------------------------------------
		/// <summary>
		/// 0:UP, 1:Down,3:O,4:X
		/// </summary>
		//--------------------------------------------------------------------------------
		private static int[] getSelectList_result = new int[4];	// 単純に一度生成すればいいもの

		/// <summary>
		/// getSelectList_result, FillCaption_result and the other *_result arrays are static, so a
		/// single buffer of each serves all SubForm instances. getSelectList_result has 4 entries
		/// and FillCaption_result has 6, while FillCaption4_result and DrawButton_Result have no
		/// initializer and stay null until assigned.
		/// </summary>
		private static int[] FillCaption_result = new int[6];
		private static int[] FillCaption4_result;
		private static int[] DrawButton_Result;

		//--------------------------------------------------------------------------------
		/// <summary>
		/// parts_info描画用情報格納
		/// </summary>
		//--------------------------------------------------------------------------------
		private static int[][] drawPartsInfo_pos = 
		{
			new int[]{  LX( 22), 	LY( 30), 	LW( 30), 	LH( 34) },	// 母艇
			new int[]{  LX( 52), 	LY( 30), 	LW( 30), 	LH( 34) },	// 掃射２
			new int[]{  LX( 82), 	LY( 30), 	LW( 30), 	LH( 34) },	// 防御
			new int[]{  LX(112), 	LY( 30), 	LW( 30), 	LH( 34) },	// 掃射１
			new int[]{  LX( 37), 	LY( 69), 	LW( 30), 	LH( 34) },	// 爆撃
			new int[]{  LX( 67), 	LY( 69), 	LW( 30), 	LH( 34) },	// 機銃
		
			new int[]{  LX( 78), 	LY( 59), 	LW( 20), 	LH( 21) },	// 母艇背景
			new int[]{  LX( 48),	LY( 49), 	LW( 20), 	LH( 21) },	// 機銃背景
			new int[]{  LX( 79),	LY( 75), 	LW( 20), 	LH( 20) },	// 機銃弾背景
			new int[]{  LX( 48),	LY( 79), 	LW( 20), 	LH( 21) },	// 爆撃背景
			new int[]{  LX( 78),	LY( 49), 	LW( 20), 	LH( 21) },	//  掃射1背景
			new int[]{  LX( 51),	LY( 75), 	LW( 20), 	LH( 20) },	// 掃射2背景
			new int[]{  LX( 78),	LY( 79), 	LW( 20), 	LH( 21) },	// 掃射1弾背景
			new int[]{  LX( 51),	LY( 49), 	LW( 20), 	LH( 21) },	// 掃射2弾背景
			new int[]{  LX( 79),	LY( 49)-2, 	LW( 20), 	LH( 20) },	// 防御背景
		};

		/// <summary>
		/// drawPartsInfo_pos, declared just before, holds fifteen rows of four values computed by
		/// calling LX, LY, LW and LH while SubForm's static fields initialize. Its row comments
		/// name six part slots followed by nine background slots, and the last row subtracts 2 from
		/// its LY result. drawFloorView_reult and drawFieldBarImage_result are static with no
		/// initializer.
		/// </summary>
		private static int[] drawFloorView_reult;
		private static int[] drawFieldBarImage_result;

		/// <summary>
		/// CAMPMENUTEXT holds five labels in CAMPMENU_ order. Since it is static readonly, its
		/// entries can still be replaced, and any change affects every instance.
		/// </summary>
		public static readonly string[] CAMPMENUTEXT =
		{
			"機体購入", "給油", "敵と戦う", "会話", "マスタートップへ",
		};

		//--------------------------------------------------------------------------------
		/// <summary>
		/// 傭兵関係テーブル
		/// </summary>
		//--------------------------------------------------------------------------------
		// 右上の四角
		public static readonly string[][] MERCENARYREQUIRENAMES =
		{
			new string[]{ "ふらっすべいしす", "えんげいじょう", "みかくにん", "さんにゅう" },
			new string[]{ "剣聖", "団長", "副団長", "隊長", "部隊員", "訓練生" },
			new string[]{ "死神", "バーカウンター", "雑用", "犬", "じいちゃん", "ゴミ扱い" },
			new string[]{ "息子", "アテナ", "弟子", "助手", "一人っ子", "捨て子" },
		};

		//転職一覧 
		public static readonly string[][] MERCENARYREQUIRETABLES =
		{
			new string[]{ "☆女性扱い", "暴力", "自慢", "勘違い", "人選ミス", "身体が鈍い", "出戻り", "嫌われ者", "何でも食う" },
			new string[]{ "たたき",	"年齢バラバラ", "歯を食いしばる", "しまりがない", "威圧感", "もみあげ大杉", "人気絶大", "俺様チーム", "マツケンサンバ" },
			new string[]{ "暇な", "多忙", "泣き笑い", "ハマるもの", "同郷", "寄コス", "不肖", "犬" },
			new string[]{ "生活圏内", "キャンペーン中", "付き合い短い", "アツアツ", "通勤時間", "そり合わず", "引く手あまた", "家事私事" },
		};

		//転職できる条件を導出するテーブル
		public static readonly int[][] MERCENARYREQUIRECOST =
		{
			new int[]{ 7, 7, 7 },
			new int[]{ 8, 12, 16, 24, 28 },
			new int[]{ 8, 12, 16, 24, 28 },
			new int[]{ 8, 12, 16, 24, 28 },
		};

		//乗る選択でそれぞれの類型が確立する割合
		//必ず決まる条件をこの値の真ん中にすえて希望のものにならずに済んだら４、
		//それぞれ３、２、１一段階
		public static readonly int[] MERCENARYREQUIRE_COST_RATIOS = new int[] {
			9, 1, 24, 6, 1, 3, 1, 100
		};

		//--------------------------------------------------------------------------------
		/// <summary>
		///		基地関連
		/// </summary>
		//--------------------------------------------------------------------------------
		public int buyPlaneId_;
		/// <summary>
		/// pumpkinBuyList_, like consortList_, is a private data.Character[] that starts null.
		/// </summary>
		public int operationType_;

		//--------------------------------------------------------------------------------
		/// <summary>
		/// 依頼関係
		/// </summary>
		//--------------------------------------------------------------------------------
		private data.Character[] pumpkinBuyList_ = null;
	}
}
