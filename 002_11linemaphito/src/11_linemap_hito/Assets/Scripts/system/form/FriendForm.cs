/*
 * Runs a family of friend screens from one form class, where the integer type_ picks which of
 * sixteen screens an instance is: nickname entry, rename, the friend list or battle picker, ID
 * search, apply, approve, refuse or delete, error, explanation and bonus animations. Init prepares
 * per-type state, _update (wrapped by Update) reads keys, pushes child FriendForms or dialogs and
 * pops itself, and _draw (wrapped by Draw) renders the matching layout inside a centred 240 by 240
 * area. Server calls go through FriendData on a JThread stored in th_, and each of those thread
 * bodies clears th_ in its finally block. While th_ is set, input is ignored, a connecting
 * indicator is drawn and the busy soft labels are shown. A static FriendInfo cache, filled by the
 * two UpdateFriendInfo methods and read by GetFriendInfo, supplies the rank, points, arena state
 * and leader character drawn beside each friend, and the shared resFriend_ resource is loaded once
 * and used by every instance.
 */
#pragma warning disable 1591

namespace system.form
{
    using System;
    using system.friend;
    using system.friend.ui;
    using bririlin.unity.io;
    using bririlin.unity.ui;
    using bririlin.unity.system;
    using bririlin.unity.graph;
    using java.lang;
    using bririlin.common.cfg;
    using data;
    using game;
    using game.mission;
    using java.util;
    using bririlin.unity.surface;
    using bririlin.unity.util;
    using main;
    using global::form;
    using global::surface;
    using FormManager = bririlin.unity.form.FormManager;

    /// <summary>
    /// Every screen is the same class with a different type_, so any change to one screen's flow
    /// must keep the type_ checks in Init, _update and _draw in step. Child screens are new
    /// FriendForm instances that receive the selected Friend through friend_ before they are
    /// pushed.
    /// </summary>
    public class FriendForm : global::form.MyFormBase
    {
        /// <summary>
        /// IDフォーム
        /// </summary>
        public const int FORMID_FRIEND = 901;

        /// <summary>
        /// 入力
        /// </summary>
        public const int TYPE_INPUT_NAME = 0;

        /// <summary>
        /// チーム名変更
        /// </summary>
        public const int TYPE_RENAME = 1;

        /// <summary>
        /// メニュー
        /// </summary>
        public const int TYPE_FRIEND_LIST = 2;

        /// <summary>
        /// 検索
        /// </summary>
        public const int TYPE_SEARCH = 3;

        /// <summary>
        /// 検索結果
        /// </summary>
        public const int TYPE_APPLY = 4;

        /// <summary>
        /// 申請完了
        /// </summary>
        public const int TYPE_APPLY_CONFIRM = 5;

        /// <summary>
        /// 承認確認
        /// </summary>
        public const int TYPE_APPROVE = 6;

        /// <summary>
        /// 承認完了
        /// </summary>
        public const int TYPE_APPROVE2 = 7;

        /// <summary>
        /// 拒否確認
        /// </summary>
        public const int TYPE_REFUSE = 8;

        /// <summary>
        /// 削除確認
        /// </summary>
        public const int TYPE_REFUSE2 = 9;

        /// <summary>
        /// エラー表示
        /// </summary>
        public const int TYPE_ERROR_MSG = 10;

        /// <summary>
        /// フレンド規定説明
        /// </summary>
        public const int TYPE_ABOUT_FRIEND = 11;

        /// <summary>
        /// ボーナス受け取り
        /// </summary>
        public const int TYPE_NEW_FRIEND_BONUS1 = 12;

        /// <summary>
        /// 新フレンド登録
        /// </summary>
        public const int TYPE_NEW_FRIEND_BONUS2 = 13;

        /// <summary>
        /// フレンドの紹介
        /// </summary>
        public const int TYPE_INVITATION_BONUS = 14;

        /// <summary>
        /// フレンド対戦
        /// </summary>
        public const int TYPE_FRIEND_MATCH = 15;

        /// <summary>
        /// ボーナスのフレームで演出が終わるフレーム
        /// </summary>
        private const int PLAY_BONUS_END_FRAME = 24;
        /// <summary>
        /// 新フレンドのフレームで演出が終わるフレーム
        /// </summary>
        private const int PLAY_BONUS2_END_FRAME = 50;

        /// <summary>
        /// 登録ボーナスの最大回数
        /// </summary>
        public const int NEWFRIEND_BONUS_MAX = 10;

        /// <summary>
        /// フレンド一覧の最大表示数
        /// </summary>
        private const int FRIEND_LIST_MAX = 5; // 5行分

        /// <summary>
        /// Sprite indices into resFriend_.seb that _draw and DrawRandomFriend use. The values are
        /// not contiguous, so each constant has to match the sprite layout inside friend.dat rather
        /// than its position in this list.
        /// </summary>
        public const int RESFRIEND_SEB_TRIAL = 0;
        public const int RESFRIEND_SEB_STUDENT = 1;
        public const int RESFRIEND_SEB_OBJ01 = 2;
        public const int RESFRIEND_SEB_EFFECT00 = 4;
        public const int RESFRIEND_SEB_FOUNDATION = 5;
        public const int RESFRIEND_SEB_JUMP_ASSIST00 = 6;
        public const int RESFRIEND_SEB_TALK_ASSIST00D = 8;
        public const int RESFRIEND_SEB_TALK_ASSIST00R = 9;
        public const int RESFRIEND_SEB_CLAP_ASSIST00D = 12;
        public const int RESFRIEND_SEB_CLAP_ASSIST00R = 13;
        public const int RESFRIEND_SEB_GET = 18;
        public const int RESFRIEND_SEB_RANDOM_BG = 19;
        public const int RESFRIEND_SEB_CAMPAIGN = 20;

        /// <summary>
        /// Leaves type_ at its default of 0, which is TYPE_INPUT_NAME. MakeErrorMsgForm uses this
        /// constructor and then sets type_ itself, skipping the select_ reset done by the other
        /// constructor.
        /// </summary>
        public FriendForm()
            : base(FORMID_FRIEND)
        {
        }

        /// <param name="type">
        /// <see cref="TYPE_INPUT_NAME"/>
        /// </param>
        public FriendForm(int type)
            : base(FORMID_FRIEND)
        {
            // Init and Update both index softLabels_ with type_ directly, so the value must lie
            // between 0 and 15 or they throw.
            this.type_ = type;
            // Every screen starts with its first option selected, for example the text field on
            // the input screens or the first button on the confirmation screens.
            this.select_ = 0;
        }

        // 左ラベルと右ラベルの選択肢番号
        private static readonly int[][] softLabels_ = new[] {
            new[] {0, 3}, // TYPE_INPUT_NAME
            new[] {0, 3}, // TYPE_RENAME
            new[] {0, 3}, // TYPE_FRIEND_LIST
            new[] {0, 3}, // TYPE_SEARCH
            new[] {0, 3}, // TYPE_APPLY
            new[] {0, 3}, // TYPE_APPLY_CONFIRM
            new[] {0, 3}, // TYPE_APPROVE
            new int[2], // TYPE_APPROVE2
            new[] {0, 3}, // TYPE_REFUSE
            new[] {0, 3}, // TYPE_REFUSE2
            new[] {0, 3}, // TYPE_ERROR_MSG
            new[] {0, 3}, // TYPE_ABOUT_FRIEND
            new int[2], // TYPE_NEW_FRIEND_BONUS1
            new int[2], // TYPE_NEW_FRIEND_BONUS2
            new int[2], // TYPE_INVITATION_BONUS
            new[] {0, 3}, // TYPE_FRIEND_MATCH
        };

        /// <summary>
        /// フレンドの情報のリスト
        /// </summary>
        public static System.Collections.Generic.List<FriendInfo> friendInfoList_ = new System.Collections.Generic.List<FriendInfo>();

        /// <summary>
        /// Colours are computed once when the class is initialised and are shared by all instances
        /// and by the static drawing helpers.
        /// </summary>
        public static int COLOR_WHITE = Graphics.GetColorOfRGB(255, 255, 255);

        public static int COLOR_BLACK = Graphics.GetColorOfRGB(0, 0, 0);

        public static int COLOR_RED = Graphics.GetColorOfRGB(0xff, 0, 0);

        public static int COLOR_GREEN = Graphics.GetColorOfRGB(0, 0xff, 0);

        public static int COLOR_BLUE = Graphics.GetColorOfRGB(0, 0, 0xff);

        /// <summary>
        /// Used for the headings of the approval result screen and the new-friend report screen.
        /// </summary>
        public static int COLOR_AQUA = Graphics.GetColorOfRGB(0, 0x80, 0xff);

        /// <summary>
        /// Buffer that DrawRandomFriend fills with x, y, width and height and returns. Each call
        /// overwrites the same array, so a caller that needs an earlier result must copy it before
        /// the next call.
        /// </summary>
        private static int[] drawRandomFriend_result = new int[4];

        /// <summary>
        /// Public because other code reads it directly. TYPE_APPROVE checks next_.type_ to learn
        /// which child screen it opened.
        /// </summary>
        public int type_;

        /// <summary>
        /// Per-form animation clock. It advances once per Update on the approval and bonus screens
        /// and wraps modulo int.MaxValue. _draw reads it for slide-in easing, effect frames and the
        /// growing text clip, and the update code compares it with PLAY_BONUS_END_FRAME or
        /// PLAY_BONUS2_END_FRAME before accepting input.
        /// </summary>
        private int frame_;

        /// <summary>
        /// Cursor position. On the list screens, values 0 to 4 are rows on the current page and
        /// FRIEND_LIST_MAX (5) means the footer row. On the footer row, select2_ chooses which
        /// footer command is active.
        /// </summary>
        private int select_;

        /// <summary>
        /// On the list screens, select2_ picks the footer command: 0 is the explanation screen and
        /// 1 is sending your ID. On the search screen, a nonzero value means the own-ID box was
        /// touched, and the next OK sends the ID mail instead of acting on select_.
        /// </summary>
        private int select2_;

        /// <summary>
        /// Current list page, from 0 to pageCount - 1, wrapping with LEFT and RIGHT.
        /// </summary>
        private int page_;

        /// <summary>
        /// リーダー
        /// </summary>
        private Character leader_;

        /// <summary>
        /// A value of -1 means no rank number is drawn in the own-info panel. Init fills it from
        /// the game save or from the system save fallback.
        /// </summary>
        private int teamRank_;

        /// <summary>
        /// Set only by TYPE_APPROVE to the APPROVE2 or REFUSE form it pushed. While it is non-null,
        /// the next approval Update handles the follow-up for that child and then clears it.
        /// </summary>
        private FriendForm next_;

        /// <summary>
        /// Holds the typed nickname or the search ID on the input screens. On TYPE_ERROR_MSG it
        /// holds the secondary message drawn in grey under the main text.
        /// </summary>
        private string text_;

        /// <summary>
        /// textをフォーマット
        /// </summary>
        private string text2_;

        /// <summary>
        /// Built only by MakeErrorMsgForm for TYPE_ERROR_MSG and by Init for TYPE_ABOUT_FRIEND.
        /// Those are the only types whose drawing code uses it.
        /// </summary>
        private TextLayout textLay_;

        /// <summary>
        /// Assigned in Init. The instance MakeErrorDialog overloads pass it on and read FRIEND_MAX
        /// from it inside the UI-thread callback, so they expect Init to have run.
        /// </summary>
        private FriendData friendData_;

        /// <summary>
        /// フレンド
        /// </summary>
        public Friend friend_;

        /// <summary>
        /// Extra resource set that only TYPE_FRIEND_MATCH loads. It supplies the sprite for the
        /// battle button and is disposed in Finish.
        /// </summary>
        private ResourceManager res_;

        /// <summary>
        /// Non-null while a background request is running. _update and _draw both return early
        /// while it is set, and Init and Update show the busy soft labels.
        /// </summary>
        private JThread th_;

        public override string ToString()
        {
            // Gives the numeric type, for example "FriendForm:2" for the friend list.
            return "FriendForm:" + this.type_;
        }

        /// <summary>
        /// Builds a TYPE_ERROR_MSG form without the type constructor. MakeErrorDialog calls it when
        /// the message has an '&amp;' part: msg goes into a 140 by 44 text layout and msg_sub
        /// becomes the grey line underneath.
        /// </summary>
        public static FriendForm MakeErrorMsgForm(string msg, string msg_sub)
        {
            var form = new FriendForm();
            form.type_ = TYPE_ERROR_MSG;

            // The layout is configured and flushed here because Init has no TYPE_ERROR_MSG branch
            // that would build it later.
            form.textLay_ = new TextLayout();
            form.textLay_.SetSize(140, 44);
            form.textLay_.SetColor(COLOR_BLACK);
            form.textLay_.SetAnchor(34);
            form.textLay_.SetLineSpace(4);
            form.textLay_.SetText(msg);
            form.textLay_.Flush();

            form.text_ = msg_sub;
            return form;
        }

        /// <summary>
        /// Shared by every instance and by the static helpers. It is null until LoadResource
        /// succeeds and stays null after a failed load. _draw and DrawNumImage dereference it
        /// without a check, while DrawRandomFriend checks it and returns null.
        /// </summary>
        public static ResourceManager resFriend_;

        /// <summary>
        /// フレンド用リソースを一度のみロード
        /// </summary>
        public static void LoadResource()
        {
            // Loading happens once per process. Because a failure resets the field to null, a
            // later call tries to load again.
            if (resFriend_ != null)
            {
                return;
            }
            try
            {
                // The manager is built with all-null parameters, then loaded with the bytes that
                // Storage.Read returns for "friend.dat".
                resFriend_ = (new ResourceManager(null, null, null, null, null, null, null)).SetRecordNameBits(0);
                resFriend_.Load(Storage.Read(3, false, "friend.dat"), 3);
            }
            catch (System.Exception)
            {
                // Any exception from reading or parsing is swallowed and leaves the resource
                // unloaded.
                resFriend_ = null;
            }
        }

        /// <summary>
        /// Steps run in order: base setup, FriendData lookup, busy labels, resource load, per-type
        /// preparation (which may start th_), the final soft labels chosen by whether th_ is set,
        /// and finally the leader used by the own-info panel.
        /// </summary>
        public override bool Init()
        {
            base.Init();

            friendData_ = FriendData.GetInstance();

            // Soft-label index 0 is the set used whenever the form is busy. It is applied first so
            // nothing is pressable while the per-type setup runs.
            base.SetSoftLabel(AppData.softLabels_[0], AppData.softLabels_[0], null, null);

            LoadResource();

            // Rows of softLabels_ written as new int[2] give index 0 on both sides, so the
            // animated screens show the same labels as the busy state.
            var left = softLabels_[this.type_][0];
            var right = softLabels_[this.type_][1];

            if (this.type_ == TYPE_INPUT_NAME)
            {
                text_ = string.Empty;
            }
            else if (this.type_ == TYPE_RENAME)
            {
                // Rename starts from the saved name. Pressing OK without editing matches the saved
                // name in _update and pops without a request.
                text_ = SecureString.ToString(MyFriend.GetInstance().friSave_.strs[0]);
            }
            else if (this.type_ == TYPE_FRIEND_LIST || this.type_ == TYPE_FRIEND_MATCH)
            {
                if (this.type_ == TYPE_FRIEND_MATCH)
                {
                    // The battle picker loads a second resource from record store slot (1, 23).
                    // Finish disposes it.
                    res_ = new ResourceManager("img2.inf", null, null, null, null, null, null);
                    res_.Load(RecordStore.ReadRecord(1, 23), 3);
                }

                // Background refresh for the list screens. It saves, re-registers on the server if
                // a stored value changed, reloads friend and applicant lists, then fetches
                // per-friend info. If any step throws, the exception is logged, an error dialog is
                // pushed and this form pops. th_ is cleared in finally whatever happens.
                th_ = new JThread(() =>
                {
                    try
                    {
                        BririlinBase cmn = BririlinBase.GetInstance();
                        // Saves before any network work begins.
                        cmn.Save();

                        // 前回の登録時から値が変わっていればサーバに登録し直す
                        if (friendData_.previousUpdateMinute_.Get() != friendData_.friSave_.ints[1].Get())
                        {
                            // previousUpdateMinute_ and friSave_.ints[1] are compared by their Get
                            // values. Only when they differ is CgiRegistFriend called with a null
                            // name. The value is then copied into previousUpdateMinute_, so later
                            // openings skip the call until it changes again.
                            friendData_.CgiRegistFriend(null, friendData_.friSave_.ints[1].Get());
                            friendData_.previousUpdateMinute_ = new SecureInt(friendData_.friSave_.ints[1]);
                        }

                        // フレンドリストを更新
                        friendData_.RefreshFriendList();

                        // Fills friendInfoList_ for friends and applicants, skipping any entry
                        // refreshed within the last 5 * 60 * 1000 clock units.
                        UpdateFriendInfo();
                    }
                    catch (System.Exception e)
                    {
                        if (Config.PRINT)
                            Log.Info(e);
                        base.Push(this.MakeErrorDialog());
                        base.Pop();
                    }
                    finally
                    {
                        th_ = null;
                    }
                });
                // The thread starts before the soft-label choice below, so th_ is normally
                // non-null there and the busy labels are chosen.
                th_.Start();

                // 初回のみ説明フォームを表示
                if (!BitUtil.Check(this.friendData_.friSave_.ints[0].Get(), 1))
                {
                    // The bit is set in memory before the explanation screen is pushed, so the
                    // explanation appears only on the first visit that reaches this point.
                    this.friendData_.friSave_.ints[0] = new SecureInt(BitUtil.On(this.friendData_.friSave_.ints[0].Get(), 1));
                    base.Push(new FriendForm(TYPE_ABOUT_FRIEND));
                }
            }
            else if (this.type_ == TYPE_SEARCH)
            {
                text_ = string.Empty;
            }
            else if (this.type_ == TYPE_ABOUT_FRIEND)
            {
                // The <0> slot in the template is filled with FRIEND_MAX by the StringUtil.Replace
                // call below.
                var msg = BririlinText.LT("全国に散らばるユーザーを<br>フレンドとして最大<0>人まで<br>登録できます。<br>IDを聞いて友達<br>に申請してみましょう。");

                textLay_ = new TextLayout();
                // A 204 by 128 layout fits inside the 224-pixel-wide window that the
                // TYPE_ABOUT_FRIEND drawing code opens.
                textLay_.SetSize(204, 128);
                textLay_.SetColor(COLOR_BLACK);
                textLay_.SetAnchor(34);
                textLay_.SetLineSpace(4);
                textLay_.SetText(StringUtil.Replace(msg, JString.ValueOf(this.friendData_.FRIEND_MAX)));
                textLay_.Flush();
            }

            // Update repeats this choice every frame in its finally block, so the labels switch
            // back from busy as soon as a thread clears th_.
            if (th_ != null)
            {
                base.SetSoftLabel(AppData.softLabels_[0], AppData.softLabels_[0], null, null);
            }
            else
            {
                base.SetSoftLabel(AppData.softLabels_[left], AppData.softLabels_[right], null, null);
            }

            // When the current save has no leader, a fallback is used if sysSave_ slot 28 is not
            // -1. Character slot 8 is then filled from sysSave_ slots 28 to 30, so the own-info
            // panel still shows a character and rank. Otherwise leader_ stays null and teamRank_
            // stays -1.
            leader_ = apdat_.GetLeader();
            teamRank_ = -1;
            if (leader_ != null)
            {
                teamRank_ = (int) apdat_.save_.ints[24];
            }
            else if ((int) apdat_.sysSave_.ints[28] != -1)
            {
                // The shared apdat_.characters_[8] object is modified in place rather than copied
                // into a new Character.
                leader_ = apdat_.characters_[8];
                leader_.head_ = (int) apdat_.sysSave_.ints[28];
                leader_.job_ = (int) apdat_.sysSave_.ints[29];
                teamRank_ = (int) apdat_.sysSave_.ints[30];
            }

            return true;
        }

        /// <summary>
        /// Wraps _update in try/finally so the soft labels are reapplied after every frame,
        /// including early returns and exceptions. The busy set is used while th_ is set, and the
        /// type's own row from softLabels_ is used otherwise.
        /// </summary>
        public override bool Update()
        {
            try
            {
                return this._update();
            }
            finally
            {
                if (th_ != null)
                {
                    base.SetSoftLabel(AppData.softLabels_[0], AppData.softLabels_[0], null, null);
                }
                else
                {
                    base.SetSoftLabel(AppData.softLabels_[softLabels_[type_][0]], AppData.softLabels_[softLabels_[type_][1]], null, null);
                }
            }
        }

        /// <summary>
        /// Per-frame logic. It runs the base update, advances counters and cursor animations, stops
        /// while a request is running, then handles the branch for the current type_. It returns
        /// the result of Push or Pop when a screen changes, and true otherwise.
        /// </summary>
        private bool _update()
        {
            base.Update();

            var formMan = FormManager.GetInstance();

            // loopCounter_ drives character and talk animations on the list and explanation
            // screens. The modulo keeps it from going negative at int.MaxValue.
            loopCounter_ = (loopCounter_ + 1) % int.MaxValue;

            // The cursor sprites keep animating even during requests, because these calls come
            // before the th_ check.
            this.apdat_.resCom_.seb[1].Frame(); // アップダウンカーソル
            this.apdat_.resCom_.seb[2].Frame(); // 下矢印カーソル

            // While a request is running, all input handling below is skipped for this frame.
            if (th_ != null)
            {	// 送受信中
                return true;
            }

            // Nickname entry has two rows: 0 is the text field and 1 is OK.
            if (type_ == TYPE_INPUT_NAME)
            {
                // チーム名入力画面
                int count = 2;
                if (canvas_.CheckKeyRepeat(Canvas.KEY_UP))
                {	// 上
                    // Adding count before the modulo keeps the result non-negative. Moving up from
                    // row 0 gives (0 - 1 + 2) % 2 = 1, so the cursor wraps to OK.
                    select_ = (select_ - 1 + count) % count;
                }
                if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN))
                {	// 下
                    select_ = (select_ + 1) % count;
                }
                if (canvas_.CheckKeyPulse(Canvas.KEY_OK))
                {	// 決定
                    if (select_ == 0)
                    {
                        // Soft labels are cleared and pushed to the canvas before the input panel
                        // opens. The finally block restores them and redraws every form.
                        base.SetSoftLabel(string.Empty, string.Empty, null, null);
                        canvas_.UpdateSoftLabel();
                        try
                        {
                            // The callback replaces text_ only with a non-null, non-empty result,
                            // so cancelling or submitting nothing keeps the previous text.
                            var inputPanel = new system.panel.InputPanel(BririlinText.LT("ﾆｯｸﾈｰﾑ"), this.text_, 12, 2, null);
                            inputPanel.SetItemName(BririlinText.LT("ﾆｯｸﾈｰﾑ ").Trim());
                            inputPanel.Show(canvas_, delegate (string ret)
                            {
                                if (ret != null && StringEx.Length(ret) > 0)
                                {
                                    this.text_ = ret;
                                }
                            }
                            );
                            // Returning inside try still runs the finally block below.
                            return true;
                        }
                        finally
                        {
                            SetSoftLabel(softLabels_[type_][0], softLabels_[type_][1], -1, -1);
                            formMan_.DrawAllForms();
                        }
                    }
                    else if (this.select_ == 1)
                    {
                        // Checks run in order: empty text, whitespace only, then characters that
                        // FriendData.IsEffectiveRegistName rejects. Each failure pushes a dialog
                        // and leaves the screen open.
                        if (StringEx.Length(text_) == 0)
                        {
                            return base.Push(SubForm.MakeDialog(BririlinText.LT("ﾆｯｸﾈｰﾑを入力してください")));
                        }
                        else if (StringEx.Length(text_.Trim()) == 0)
                        {
                            return base.Push(SubForm.MakeDialog(BririlinText.LT("空白以外で入力してください")));
                        }
                        else if (!FriendData.IsEffectiveRegistName(this.text_))
                        {
                            return base.Push(SubForm.MakeDialog(BririlinText.LT("利用できない文字があります")));
                        }
                        // Registration thread. It builds the team name, registers it with the
                        // server using friSave_.ints[1], stores the nickname, writes the team name
                        // to sysSave_ slot 10 and saves. It then pushes a friend list only if no
                        // form with FORMID_FRIEND is found on the stack, and pops this form.
                        th_ = new JThread(() =>
                        {
                            try
                            {
                                var teamName = this.apdat_.GetTeamName(this.text_);

                                // フレンドのIDをサーバに登録する
                                friendData_.CgiRegistFriend(teamName, this.friendData_.friSave_.ints[1].Get());
                                friendData_.SetFriendName(this.text_);

                                this.apdat_.sysSave_.strs[10] = (SecureString)teamName;

                                var cmn = BririlinBase.GetInstance();
                                cmn.Save();

                                bool exist = false;
                                // Any form whose GetId equals FORMID_FRIEND counts as a match,
                                // whatever its type_.
                                for (int i = 0; i < formMan.GetFormsNum(); i++)
                                {
                                    if (formMan.GetForm(i).GetId() == FriendForm.FORMID_FRIEND)
                                    {
                                        exist = true;
                                        break;
                                    }
                                }
                                if (!exist)
                                {
                                    this.Push(new FriendForm(TYPE_FRIEND_LIST));
                                }
                                this.Pop();
                            }
                            catch (System.Exception e)
                            {
                                if (Config.PRINT)
                                    Log.Info(e);
                                // On failure only the error dialog is pushed. This form stays open
                                // with its text so the user can try again.
                                this.Push(this.MakeErrorDialog());
                            }
                            finally
                            {
                                th_ = null;
                            }
                        });
                        th_.Start();

                        return true;
                    }
                }
                // The back soft label closes the screen without saving anything.
                if (this.apdat_.IsPushSoftLabel(Icon.LT_BACK)) return this.Pop();
            }
            else if (type_ == TYPE_RENAME)
            {
                // チーム名入力画面
                int count = 2;
                // Same two-row field and OK layout as nickname entry. Validation adds a same-name
                // check, and success pops without opening a list.
                if (canvas_.CheckKeyRepeat(Canvas.KEY_UP))
                {	// 上
                    select_ = (select_ - 1 + count) % count;
                }
                if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN))
                {	// 下
                    select_ = (select_ + 1) % count;
                }
                if (canvas_.CheckKeyPulse(Canvas.KEY_OK))
                {	// 決定
                    if (select_ == 0)
                    {
                        base.SetSoftLabel(string.Empty, string.Empty, null, null);
                        canvas_.UpdateSoftLabel();
                        try
                        {
                            var inputPanel = new system.panel.InputPanel(BririlinText.LT("ﾆｯｸﾈｰﾑ"), this.text_, 12, 2, null);
                            inputPanel.SetItemName(BririlinText.LT("ﾆｯｸﾈｰﾑ ").Trim());
                            inputPanel.Show(canvas_, delegate (string ret)
                            {
                                if (ret != null && StringEx.Length(ret) > 0)
                                {
                                    this.text_ = ret;
                                }
                            }
                            );
                            return true;
                        }
                        finally
                        {
                            SetSoftLabel(softLabels_[type_][0], softLabels_[type_][1], -1, -1);
                            formMan_.DrawAllForms();
                        }
                    }
                    else if (this.select_ == 1)
                    {
                        if (StringEx.Length(text_) == 0)
                        {
                            return base.Push(SubForm.MakeDialog(BririlinText.LT("ﾆｯｸﾈｰﾑを入力してください")));
                        }
                        else if (StringEx.Length(text_.Trim()) == 0)
                        {
                            return base.Push(SubForm.MakeDialog(BririlinText.LT("空白以外で入力してください")));
                        }
                        else if (!FriendData.IsEffectiveRegistName(this.text_))
                        {
                            return base.Push(SubForm.MakeDialog(BririlinText.LT("利用できない文字があります")));
                        }
                        else if (this.text_.Equals(SecureString.ToString(this.friendData_.friSave_.strs[0])))
                        {
                            // 同じ名前
                            return base.Pop();
                        }
                        // Reaching this point means the text differs from the saved friend name,
                        // because an equal name already popped without any request.
                        th_ = new JThread(() =>
                        {
                            try
                            {
                                var teamName = this.apdat_.GetTeamName(this.text_);

                                // フレンドのIDをサーバに登録する
                                this.friendData_.CgiRegistFriend(teamName, -1L);
                                // The stored name changes only after the server call returns
                                // without throwing. The list header and the next rename screen
                                // read this same value.
                                this.friendData_.friSave_.strs[0] = SecureString.ValueOf(this.text_);
                                this.apdat_.sysSave_.strs[10] = (SecureString)teamName;

                                var cmn = BririlinBase.GetInstance();
                                cmn.Save();
                                // After success this form pops straight back to the screen that
                                // opened it.
                                base.Pop();
                            }
                            catch (System.Exception e)
                            {
                                if (Config.PRINT)
                                    Log.Info(e);
                                this.Push(this.MakeErrorDialog());
                            }
                            finally
                            {
                                th_ = null;
                            }
                        });
                        th_.Start();
                        return true;
                    }
                }
                if (this.apdat_.IsPushSoftLabel(Icon.LT_BACK)) return this.Pop();
            }
            else if (type_ == TYPE_FRIEND_LIST || type_ == TYPE_FRIEND_MATCH)
            {
                // One-time notice. While bit value 2 of sysSave_.ints[1] is clear, event 557 runs
                // with FRIEND_MAX as its text argument. The bit is then set with |= 2 so the
                // notice runs only once, and the rest of this frame's input is skipped.
                if (th_ == null && !BitUtil.Check((int)this.apdat_.sysSave_.ints[1], 2))
                {
                    // 注意
                    apdat_.ExecEvent(557, string.Empty + MyFriend.GetInstance().FRIEND_MAX);

                    apdat_.sysSave_.ints[1] = (SecureInt)((int)apdat_.sysSave_.ints[1] | 2);
                    return true;
                }
                // フレンド一覧画面
                int count = FRIEND_LIST_MAX + 1;
                // There are count = 6 cursor positions: five rows plus the footer. Pulse keys are
                // used here, where the input screens use repeat keys.
                if (canvas_.CheckKeyPulse(Canvas.KEY_UP))
                {	// 上
                    select_ = (select_ - 1 + count) % count;
                    // Rows whose absolute index would reach FRIEND_MAX cannot be selected. Moving
                    // up into one jumps to the last valid row. For example, with FRIEND_MAX 12 on
                    // page 2, going up from the footer gives row 4, index 14, which is replaced by
                    // (12 - 1) % 5 = 1.
                    if (select_ < FRIEND_LIST_MAX && page_ * FRIEND_LIST_MAX + select_ >= friendData_.FRIEND_MAX)
                    {	// フレンド未登録の項目は選択不可
                        select_ = (friendData_.FRIEND_MAX - 1) % FRIEND_LIST_MAX;
                    }
                }
                if (canvas_.CheckKeyPulse(Canvas.KEY_DOWN))
                {	// 下
                    // Moving down into an unusable row jumps to the footer. With FRIEND_MAX 12 on
                    // page 2, down from row 1 gives index 12 and select_ becomes 5.
                    select_ = (select_ + 1 + count) % count;
                    if (select_ < FRIEND_LIST_MAX && page_ * FRIEND_LIST_MAX + select_ >= friendData_.FRIEND_MAX)
                    {	// フレンド未登録の項目は選択不可
                        select_ = FRIEND_LIST_MAX;
                    }
                }

                // 1ページのフレンド登録人数
                var friendNumerPerPage = FRIEND_LIST_MAX;

                // ページ数
                var pageCount = (friendData_.FRIEND_MAX + friendNumerPerPage - 1) / friendNumerPerPage;
                // pageCount is FRIEND_MAX divided by 5, rounded up, so 12 gives 3 pages. The
                // modulo requires pageCount of at least 1, which means FRIEND_MAX must be
                // positive.
                if (canvas_.CheckKeyPulse(Canvas.KEY_LEFT))
                {	// 左
                    page_ = (page_ - 1 + pageCount) % pageCount;
                }
                if (canvas_.CheckKeyPulse(Canvas.KEY_RIGHT))
                {	// 右
                    page_ = (page_ + 1) % pageCount;
                }

                // 選択できない位置にある時は最後の項目を選択する
                if (select_ < friendNumerPerPage && page_ * FRIEND_LIST_MAX + select_ >= friendData_.FRIEND_MAX)
                {
                    // After a page change the cursor is clamped. Row 3 on page 0 becomes row 1 on
                    // page 2 when FRIEND_MAX is 12, since index 13 is out of range.
                    select_ = (friendData_.FRIEND_MAX - 1) % FRIEND_LIST_MAX;
                }

                if (canvas_.CheckKeyPulse(Canvas.KEY_OK))
                {	// 決定
                    if (select_ < FRIEND_LIST_MAX)
                    {
                        // Absolute slot number across pages. It is turned into either a friend,
                        // the first applicant or an empty search slot by the mapping below.
                        int index = page_ * FRIEND_LIST_MAX + select_;
                        Friend friend = null;
                        bool firstApply = false;
                        // While applications are pending and there is room, one slot shows the
                        // first applicant. It is the last slot when FRIEND_MAX is 5 or less, and
                        // slot 0 otherwise, with friends shifted down by one. With FRIEND_MAX 12,
                        // three friends and one applicant: slot 0 is the applicant, slots 1 to 3
                        // are friends 0 to 2, and the rest are search slots. The SUB handler and
                        // _draw repeat this mapping exactly.
                        if (this.friendData_.applyList_.Size() > 0 && this.friendData_.friendList_.Size() < this.friendData_.FRIEND_MAX)
                        {
                            if (friendData_.FRIEND_MAX <= FRIEND_LIST_MAX)
                            {	// 数が5以下
                                if (index == (friendData_.FRIEND_MAX - 1))
                                {
                                    firstApply = true;
                                }
                                else if (index < friendData_.friendList_.Size())
                                {
                                    friend = (Friend)friendData_.friendList_.ElementAt(index);
                                }
                            }
                            else
                            {
                                if (index == 0)
                                {
                                    firstApply = true;
                                }
                                else if (index - 1 < friendData_.friendList_.Size())
                                {
                                    friend = (Friend)friendData_.friendList_.ElementAt(index - 1);
                                }
                            }
                        }
                        else
                        {
                            if (index < friendData_.friendList_.Size())
                            {
                                friend = (Friend)friendData_.friendList_.ElementAt(index);
                            }
                        }
                        // A friend takes priority, then the applicant slot, then an empty slot
                        // inside FRIEND_MAX, which opens the search screen.
                        if (friend != null)
                        {
                            // Selecting an existing friend opens the refuse screen. For a friend
                            // whose state_ is 3, that screen shows delete instead and leads to a
                            // second confirmation.
                            var newform = new FriendForm(TYPE_REFUSE);
                            newform.friend_ = friend;
                            return base.Push(newform);
                        }
                        else if (firstApply)
                        {
                            var form = new FriendForm(TYPE_APPROVE);
                            // The approval screen always starts with the first pending applicant.
                            // Its next_ follow-up moves on to the next applicant after each
                            // decision.
                            form.friend_ = (Friend)friendData_.applyList_.FirstElement();
                            return base.Push(form);
                        }
                        else if (index < friendData_.FRIEND_MAX)
                        {
                            return base.Push(new FriendForm(TYPE_SEARCH));
                        }
                    }
                    else
                    {
                        // Footer row. select2_ 0 opens the explanation and 1 sends your ID by
                        // mail.
                        if (select2_ == 0)
                        {
                            return base.Push(new FriendForm(TYPE_ABOUT_FRIEND));
                        }
                        else if (select2_ == 1)
                        {
                            // ID教える
                            try
                            {
                                MyFriend friend = MyFriend.GetInstance();
                                // The invitation text has its placeholder replaced by your friend
                                // ID. If sending throws, the generic error dialog is shown.
                                FriendData.ActionSendMail(friend.INTRODUCTION_SUBJECT, StringUtil.Replace(friend.INTRODUCTION_TEXT, friendData_.GetFriendID()));
                            }
                            catch (System.Exception)
                            {
                                return base.Push(this.MakeErrorDialog());
                            }
                        }
                    }
                }
                else if (canvas_.CheckKeyPulse(Canvas.KEY_SUB))
                {	// 対戦
                    // The SUB key starts a battle on the selected row. It uses the same slot
                    // mapping, but the applicant slot yields no friend, so pressing SUB there does
                    // nothing.
                    if (select_ < FRIEND_LIST_MAX)
                    {
                        int index = page_ * FRIEND_LIST_MAX + select_;
                        if (index < friendData_.FRIEND_MAX)
                        {
                            Friend friend = null;
                            if (this.friendData_.applyList_.Size() > 0 && this.friendData_.friendList_.Size() < this.friendData_.FRIEND_MAX)
                            {
                                if (friendData_.FRIEND_MAX <= FRIEND_LIST_MAX)
                                {	// 数が5以下
                                    if (index == (friendData_.FRIEND_MAX - 1))
                                    {
                                    }
                                    else if (index < friendData_.friendList_.Size())
                                    {
                                        friend = (Friend)friendData_.friendList_.ElementAt(index);
                                    }
                                }
                                else
                                {
                                    if (index == 0)
                                    {
                                    }
                                    else if (index - 1 < friendData_.friendList_.Size())
                                    {
                                        friend = (Friend)friendData_.friendList_.ElementAt(index - 1);
                                    }
                                }
                            }
                            else
                            {
                                if (index < friendData_.friendList_.Size())
                                {
                                    friend = (Friend)friendData_.friendList_.ElementAt(index);
                                }
                            }
                            if (friend != null)
                            {
                                // The cache is keyed by the integer value of friendId_. A friend
                                // ID that int.Parse cannot read throws here.
                                var info = GetFriendInfo(int.Parse((string)friend.friendId_));
                                // A battle needs cached arena data where both the character code
                                // and the plane code equal Character.UPLOAD_CODE. The same test
                                // sets the button state in _draw.
                                if (info == null || !info.ArenaExist_ || info.ArenaCharaCode_ != Character.UPLOAD_CODE || info.ArenaPlaneCode_ != Character.UPLOAD_CODE)
                                {
                                    return Push(LT("相手のデータが見つかりません"));
                                }
                                else if (!cfg.MyConfig.ARENA_DEFENSE_DISABLE && info.ArenaDefensed_ > ClockTime.GetTime() - 10800000L)
                                {
                                    // Unless ARENA_DEFENSE_DISABLE is set, a friend whose
                                    // ArenaDefensed_ is later than now minus 10800000 (3 * 60 * 60
                                    // * 1000) counts as already in a match. UpdateFriendInfo
                                    // stores ArenaDefensed_ multiplied by 1000 so that it can be
                                    // compared with ClockTime.
                                    return Push(LT("相手が他のチームと対戦中です"));
                                }
                                // Closes the picker through the Pop overload that takes the chosen
                                // friend's ID.
                                return Pop(info.FriendId);
                            }
                        }
                    }
                }
                else
                {
                    // Back closes the list. Soft label 33 opens the rename screen.
                    if (this.apdat_.IsPushSoftLabel(Icon.LT_BACK))
                        return base.Pop();
                    else if (this.apdat_.IsPushSoftLabel(33))
                        return base.Push(new FriendForm(TYPE_RENAME));
                }
            }
            else if (type_ == TYPE_SEARCH)
            {
                // 検索画面
                int count = 2;
                // Search has two rows, 0 for the ID field and 1 for the search button. Touching
                // the own-ID box sets select2_ through the 65536000 touch group, and the next OK
                // then sends the ID mail.
                if (canvas_.CheckKeyPulse(Canvas.KEY_UP))
                {	// 上
                    select_ = (select_ - 1 + count) % count;
                }
                if (canvas_.CheckKeyPulse(Canvas.KEY_DOWN))
                {	// 下
                    select_ = (select_ + 1) % count;
                }
                if (canvas_.CheckKeyPulse(Canvas.KEY_OK))
                {	// 決定
                    if (select2_ != 0)
                    {
                        // select2_ is reset before sending, so the following OK acts on select_
                        // again.
                        select2_ = 0;	// IDを教える
                        try
                        {
                            var id = friendData_.GetFriendID();
                            MyFriend friend = MyFriend.GetInstance();
                            FriendData.ActionSendMail(friend.INTRODUCTION_SUBJECT, StringUtil.Replace(friend.INTRODUCTION_TEXT, id));
                        }
                        catch (System.Exception)
                        {
                            return base.Push(this.MakeErrorDialog());
                        }
                    }
                    else if (select_ == 0)
                    {
                        base.SetSoftLabel(string.Empty, string.Empty, null, null);
                        canvas_.UpdateSoftLabel();
                        try
                        {
                            // Same input-panel pattern as nickname entry, but the text goes into
                            // text_ as the friend ID to search for.
                            var inputPanel = new system.panel.InputPanel(BririlinText.LT("フレンドのID"), this.text_, 9, 0, BririlinText.LT("フレンドのID ").Trim());
                            inputPanel.Show(canvas_, delegate (string ret)
                            {
                                if (ret != null && StringEx.Length(ret) > 0)
                                {
                                    this.text_ = ret;
                                }
                            }
                            );
                            return true;
                        }
                        finally
                        {
                            SetSoftLabel(softLabels_[type_][0], softLabels_[type_][1], -1, -1);
                            formMan_.DrawAllForms();
                        }
                    }
                    else if (select_ == 1)
                    {
                        // Commas are removed from the copy in text2_, so an ID typed in the same
                        // grouped form the screens display, such as "1,234,567", becomes
                        // "1234567".
                        this.text2_ = this.text_;
                        this.text2_ = StringUtil.Replace(text2_, ",", string.Empty);
                        if (StringEx.Length(text2_) == 0)
                        {
                            return base.Push(SubForm.MakeDialog(BririlinText.LT("フレンドIDを入力してください")));
                        }
                        else if (this.text2_.Equals(friendData_.GetFriendID()))
                        {
                            return base.Push(SubForm.MakeDialog(BririlinText.LT("自分以外のフレンドIDを\n入力してください")));
                        }
                        // Search thread. It looks up the ID, refreshes that friend's cached info
                        // (with a 3 * 60 * 1000 cache window), then pushes the apply screen with
                        // the result. On failure it shows the server's error text through
                        // Http.PopErrorText.
                        th_ = new JThread(() =>
                        {
                            try
                            {
                                var friend = friendData_.CgiSearchFriend(text2_);
                                UpdateFriendInfo(friend);
                                var form = new FriendForm(TYPE_APPLY);
                                form.friend_ = friend;
                                this.Push(form);
                            }
                            catch (System.Exception e)
                            {
                                if (Config.PRINT)
                                    Log.Info(e);
                                // An empty or null message from PopErrorText falls back to the
                                // default connection message inside MakeErrorDialog.
                                this.Push(this.MakeErrorDialog(Http.PopErrorText(), null));
                            }
                            finally
                            {
                                th_ = null;
                            }
                        });
                        th_.Start();
                        return true;
                    }
                }
                if (this.apdat_.IsPushSoftLabel(Icon.LT_BACK)) return this.Pop();
            }
            else if (type_ == TYPE_APPLY)
            {
                // 申請確認画面
                int count = 2;
                // Two side-by-side buttons: 0 applies and 1 cancels. LEFT and RIGHT wrap between
                // them.
                if (canvas_.CheckKeyPulse(Canvas.KEY_LEFT))
                {	// 左
                    select_ = (select_ - 1 + count) % count;
                }
                if (canvas_.CheckKeyPulse(Canvas.KEY_RIGHT))
                {	// 右
                    select_ = (select_ + 1) % count;
                }
                if (canvas_.CheckKeyPulse(Canvas.KEY_OK))
                {	// 決定
                    if (select_ == 0)
                    {
                        // Apply thread. After CgiApplyFriend returns, the confirmation screen for
                        // the same friend is pushed and this form pops, so the confirmation takes
                        // the apply screen's place above the search screen.
                        th_ = new JThread(() =>
                        {
                            try
                            {
                                friendData_.CgiApplyFriend(SecureString.ToString(this.friend_.friendId_));

                                var form = new FriendForm(TYPE_APPLY_CONFIRM);
                                form.friend_ = this.friend_;
                                this.Push(form);
                                this.Pop();
                            }
                            catch (System.Exception e)
                            {
                                if (Config.PRINT)
                                    Log.Info(e);
                                // The friend's display name is passed as args, so MakeErrorDialog
                                // can put it into the <0> slot of the server message.
                                Push(MakeErrorDialog(Http.PopErrorText(), SecureString.ToString((SecureString)apdat_.RemoveDoubleWappenPhotoGraph((string)friend_.name_))));
                            }
                            finally
                            {
                                th_ = null;
                            }
                        });
                        th_.Start();
                        return true;
                    }
                    else
                    {
                        return base.Pop();
                    }
                }
                if (this.apdat_.IsPushSoftLabel(Icon.LT_BACK)) return this.Pop();
            }
            else if (type_ == TYPE_APPLY_CONFIRM)
            {
                // 申請完了画面
                int count = 2;
                if (canvas_.CheckKeyPulse(Canvas.KEY_LEFT))
                {	// 左
                    select_ = (select_ - 1 + count) % count;
                }
                if (canvas_.CheckKeyPulse(Canvas.KEY_RIGHT))
                {	// 右
                    select_ = (select_ + 1) % count;
                }
                // Option 0 sends the apply-notice mail and keeps the screen open. Option 1 closes
                // it.
                if (canvas_.CheckKeyPulse(Canvas.KEY_OK))
                {	// 決定
                    if (select_ == 0)
                    {
                        var mf = (MyFriend)MyFriend.GetInstance();
                        FriendData.ActionSendMail(mf.INTRODUCTION_APPLY_SUBJECT, mf.INTRODUCTION_APPLY_TEXT);
                    }
                    else
                    {
                        return base.Pop();
                    }
                }
                if (this.apdat_.IsPushSoftLabel(Icon.LT_BACK)) return this.Pop();
            }
            else if (type_ == TYPE_APPROVE)
            {
                // 承認確認画面
                if (this.next_ != null)
                {
                    // Runs on the first Update after next_ was set. After REFUSE, the list was
                    // already refreshed by the refuse thread, so the next applicant is taken from
                    // applyList_, or the form pops when none are left. After APPROVE2, a thread
                    // refreshes the lists first.
                    if (this.next_.type_ == TYPE_REFUSE)
                    {
                        // 拒否/削除
                        if (this.friendData_.applyList_.Size() > 0)
                        {
                            this.friend_ = (Friend)this.friendData_.applyList_.FirstElement();
                        }
                        else
                        {
                            return base.Pop();
                        }
                    }
                    else
                    {
                        th_ = new JThread(() =>
                        {
                            try
                            {
                                // Refreshes the lists before taking the next applicant, so an
                                // approved applicant is not offered again. If the list is empty
                                // afterwards, the form pops.
                                friendData_.RefreshFriendList();
                                if (friendData_.applyList_.Size() > 0)
                                {
                                    friend_ = (Friend)friendData_.applyList_.FirstElement();
                                }
                                else
                                {
                                    this.Pop();
                                }
                            }
                            catch (System.Exception e)
                            {
                                if (Config.PRINT)
                                    Log.Info(e);
                                Push(MakeErrorDialog(Http.PopErrorText(), null));
                            }
                            finally
                            {
                                th_ = null;
                            }
                        });
                        th_.Start();
                        // This check runs right after Start, on applyList_ as it stands at that
                        // moment.
                        if (this.friendData_.applyList_.Size() == 0)
                        {
                            return base.Pop();
                        }
                    }
                    // Clearing next_ makes the follow-up run only once per child screen.
                    this.next_ = null;
                    return true;
                }
                // Two buttons: 0 approves and 1 refuses. LEFT and RIGHT wrap between them.
                int count = 2;
                if (canvas_.CheckKeyPulse(Canvas.KEY_LEFT))
                {	// 左
                    select_ = (select_ - 1 + count) % count;
                }
                if (canvas_.CheckKeyPulse(Canvas.KEY_RIGHT))
                {	// 右
                    select_ = (select_ + 1) % count;
                }
                if (canvas_.CheckKeyPulse(Canvas.KEY_OK))
                {	// 決定
                    if (select_ == 0)
                    {
                        // Approve thread. After CgiApproveFriend returns, the result screen is
                        // kept in next_ and pushed, which arms the follow-up above.
                        th_ = new JThread(() =>
                        {
                            try
                            {
                                friendData_.CgiApproveFriend(SecureString.ToString(friend_.friendId_));
                                next_ = new FriendForm(TYPE_APPROVE2);
                                next_.friend_ = friend_;
                                this.Push(next_);
                            }
                            catch (System.Exception e)
                            {
                                if (Config.PRINT)
                                    Log.Info(e);
                                Push(MakeErrorDialog(Http.PopErrorText(), SecureString.ToString((SecureString)apdat_.RemoveDoubleWappenPhotoGraph((string)friend_.name_))));
                            }
                            finally
                            {
                                th_ = null;
                            }
                        });
                        th_.Start();
                        return true;
                    }
                    else
                    {
                        // Refusing opens the refuse screen for the same applicant, and it is kept
                        // in next_ so the follow-up can load the next applicant.
                        next_ = new FriendForm(TYPE_REFUSE);
                        next_.friend_ = friend_;
                        return base.Push(next_);
                    }
                }
                if (this.apdat_.IsPushSoftLabel(Icon.LT_BACK)) return this.Pop();
            }
            else if (type_ == TYPE_APPROVE2)
            {
                // 承認完了画面
                this.frame_ = (this.frame_ + 1) % int.MaxValue;
                // Input is accepted only from frame PLAY_BONUS_END_FRAME (24) onward, which is
                // also when the arrow sprite starts animating and is drawn. OK and back both close
                // the screen.
                if (this.frame_ >= PLAY_BONUS_END_FRAME)
                {
                    this.apdat_.resCom_.seb[42].Frame();
                    bool click = false;
                    if (canvas_.CheckKeyPulse(Canvas.KEY_OK))
                    {	// 決定
                        click = true;
                    }
                    if (this.apdat_.IsPushSoftLabel(Icon.LT_BACK))
                    {
                        click = true;
                    }

                    if (click)
                    {
                        return base.Pop();
                    }
                }
            }
            else if (type_ == TYPE_REFUSE)
            {
                // 拒否確認画面
                int count = 2;
                if (canvas_.CheckKeyPulse(Canvas.KEY_LEFT))
                {	// 左
                    select_ = (select_ - 1 + count) % count;
                }
                if (canvas_.CheckKeyPulse(Canvas.KEY_RIGHT))
                {	// 右
                    select_ = (select_ + 1) % count;
                }
                if (canvas_.CheckKeyPulse(Canvas.KEY_OK))
                {	// 決定
                    if (select_ == 0)
                    {
                        // A friend whose state_ is 3 needs a second confirmation. The REFUSE2 form
                        // is pushed and execution falls through to the Pop below, so the refuse
                        // screen is replaced by it.
                        if (this.friend_.state_.Get() == 3)
                        {
                            // 確認へ
                            var newform = new FriendForm(TYPE_REFUSE2);
                            newform.friend_ = friend_;
                            base.Push(newform);
                        }
                        else
                        {
                            // 拒否
                            th_ = new JThread(() =>
                            {
                                try
                                {
                                    // Refuses, then refreshes the lists, so the list screen and
                                    // the approval follow-up see the change.
                                    friendData_.CgiRefuseFriend(SecureString.ToString(this.friend_.friendId_));
                                    friendData_.RefreshFriendList();
                                    base.Pop();
                                }
                                catch (System.Exception e)
                                {
                                    if (Config.PRINT)
                                        Log.Info(e);
                                    Push(MakeErrorDialog(Http.PopErrorText(), SecureString.ToString((SecureString)apdat_.RemoveDoubleWappenPhotoGraph((string)friend_.name_))));
                                }
                                finally
                                {
                                    th_ = null;
                                }
                            });
                            th_.Start();
                            return true;
                        }
                    }
                    // Reached for option 1 and after pushing REFUSE2, and in both cases the refuse
                    // screen closes.
                    return base.Pop();
                }
                if (this.apdat_.IsPushSoftLabel(Icon.LT_BACK)) return this.Pop();
            }
            else if (type_ == TYPE_REFUSE2)
            {
                // 削除確認画面
                int count = 2;
                if (canvas_.CheckKeyPulse(Canvas.KEY_LEFT))
                {	// 左
                    select_ = (select_ - 1 + count) % count;
                }
                if (canvas_.CheckKeyPulse(Canvas.KEY_RIGHT))
                {	// 右
                    select_ = (select_ + 1) % count;
                }
                if (canvas_.CheckKeyPulse(Canvas.KEY_OK))
                {	// 決定
                    if (select_ == 0)
                    {
                        // Deletion uses the same CgiRefuseFriend call and refresh as refusing an
                        // applicant.
                        th_ = new JThread(() =>
                        {
                            try
                            {
                                friendData_.CgiRefuseFriend(SecureString.ToString(this.friend_.friendId_));
                                friendData_.RefreshFriendList();
                                base.Pop();
                            }
                            catch (System.Exception e)
                            {
                                if (Config.PRINT)
                                    Log.Info(e);
                                Push(MakeErrorDialog(Http.PopErrorText(), SecureString.ToString((SecureString)apdat_.RemoveDoubleWappenPhotoGraph((string)friend_.name_))));
                            }
                            finally
                            {
                                th_ = null;
                            }
                        });
                        th_.Start();
                        return true;
                    }
                    else
                    {
                        return base.Pop();
                    }
                }
                if (this.apdat_.IsPushSoftLabel(Icon.LT_BACK)) return this.Pop();
            }
            else if (type_ == TYPE_ERROR_MSG)
            {
                // The error screen animates its arrow and closes on OK or back.
                apdat_.resCom_.seb[42].Frame();

                if (canvas_.CheckKeyPulse(Canvas.KEY_OK))
                {
                    return base.Pop();
                }
                if (this.apdat_.IsPushSoftLabel(Icon.LT_BACK))
                {
                    return base.Pop();
                }
            }
            else if (type_ == TYPE_ABOUT_FRIEND)
            {
                // One check covers both the back soft label and the OK key.
                if (this.apdat_.IsPushSoftLabel(Icon.LT_BACK, Canvas.KEY_OK))
                {
                    return base.Pop();
                }
            }
            else if (type_ == TYPE_NEW_FRIEND_BONUS1)
            {
                // Every form is redrawn each frame while the banner animates. Input waits until
                // frame 24.
                this.frame_ = (this.frame_ + 1) % int.MaxValue;
                this.formMan_.DrawAllForms();
                if (this.frame_ >= PLAY_BONUS_END_FRAME)
                {
                    bool click = false;
                    bool request = false;
                    // Two choices (receive, or next time) exist only while save slot 115 is below
                    // NEWFRIEND_BONUS_MAX. Otherwise size is 1, and the wrap keeps select_ at 0,
                    // the single acknowledge button.
                    int size = 1;
                    if ((int)this.apdat_.save_.ints[115] < NEWFRIEND_BONUS_MAX)
                    {
                        size = 2;
                    }
                    // The else-if chain means only one of LEFT, RIGHT or OK is handled per frame.
                    if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT))
                    {
                        // 左
                        this.select_ = (this.select_ - 1 + size) % size;
                    }
                    else if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT))
                    {	// 右
                        this.select_ = (this.select_ + 1 + size) % size;
                    }
                    else if (canvas_.CheckKeyPulse(Canvas.KEY_OK))
                    {
                        // 決定ボタン
                        if (this.select_ == 0)
                        {
                            request = true;
                        }
                        click = true;
                    }
                    if (this.apdat_.IsPushSoftLabel(Icon.LT_BACK))
                    {
                        click = true;
                    }

                    if (click)
                    {
                        // request is true only when OK was pressed on option 0. Three talk forms
                        // are pushed, then one TYPE_NEW_FRIEND_BONUS2 form for each entry in
                        // newFriendList_, and this banner pops.
                        if (request)
                        {
                            base.Push(SubForm.MakeTalkForm(0, BririlinText.LT("おめでとうございます!<br>新しい<co=60,100,200>フレンド</co>が登録されボーナスが入りました!"), string.Empty));
                            base.Push(SubForm.MakeTalkForm(0, BririlinText.LT("一緒にプレイしていれば今後もボーナスが入っていきますよ!"), string.Empty));
                            base.Push(SubForm.MakeTalkForm(0, BririlinText.LT("ちなみに<co=255,0,0>アプリは削除しないで</co>下さいね。削除するとフレンドが全部消えて戻せなくなってしまいます。"), string.Empty));
                            for (int i = 0; i < this.friendData_.newFriendList_.Size(); i++)
                            {
                                var friend = new FriendForm(TYPE_NEW_FRIEND_BONUS2);
                                friend.friend_ = (Friend)this.friendData_.newFriendList_.ElementAt(i);
                                base.Push(friend);
                            }
                        }
                        else
                        {
                            // Choosing "next time", or pressing back, marks the new-friend bonus
                            // as already checked without pushing the report screens.
                            friendData_.alreadyCheckNewFriendBonus_ = true;
                        }
                        return base.Pop();
                    }
                }
            }
            else if (type_ == TYPE_NEW_FRIEND_BONUS2)
            {
                // Same timeline as the invitation banner: input opens at frame
                // PLAY_BONUS2_END_FRAME (50), and pressing OK earlier jumps straight to that
                // frame.
                this.frame_ = (this.frame_ + 1) % int.MaxValue;
                this.formMan_.DrawAllForms();
                if (this.frame_ >= PLAY_BONUS2_END_FRAME)
                {
                    this.apdat_.resCom_.seb[42].Frame();
                    bool click = false;
                    if (canvas_.CheckKeyPulse(Canvas.KEY_OK))
                    {	// 決定
                        click = true;
                    }
                    if (this.apdat_.IsPushSoftLabel(Icon.LT_BACK))
                    {
                        click = true;
                    }

                    if (click)
                    {
                        // A bonus is granted only while save slot 115 is below 10, and each grant
                        // adds one. With the slot at 9 and three new friends, the first report
                        // grants and raises the slot to 10, and the other two only remove their
                        // friend.
                        if ((int)this.apdat_.save_.ints[115] < NEWFRIEND_BONUS_MAX)
                        {
                            var friend = MyFriend.GetInstance();
                            friend.PlayBonus(friendData_.PLAY_NEW_FRIEND_BONUS);
                            this.apdat_.save_.ints[115]++;
                        }
                        // Each report removes its own friend, so newFriendList_ shrinks as the
                        // reports are closed.
                        this.friendData_.newFriendList_.RemoveElement(this.friend_);
                        // Save failures are only logged. The report still closes, and the removal
                        // and counter change stay in memory.
                        try
                        {
                            var cmn = BririlinBase.GetInstance();
                            cmn.SaveAll();
                        }
                        catch (System.Exception e)
                        {
                            if (Config.PRINT)
                                Log.Info(e);
                        }
                        return base.Pop();
                    }
                }
                else
                {
                    if (canvas_.CheckKeyPulse(Canvas.KEY_OK))
                    {	// 決定
                        // Skips the remaining animation. The next Update then reads input
                        // normally.
                        this.frame_ = PLAY_BONUS2_END_FRAME;
                    }
                }
            }
            else if (type_ == TYPE_INVITATION_BONUS)
            {
                this.frame_ = (this.frame_ + 1) % int.MaxValue;
                this.formMan_.DrawAllForms();
                if (this.frame_ >= PLAY_BONUS2_END_FRAME)
                {
                    this.apdat_.resCom_.seb[42].Frame();
                    bool click = false;
                    if (canvas_.CheckKeyPulse(Canvas.KEY_OK))
                    {	// 決定
                        click = true;
                    }
                    if (this.apdat_.IsPushSoftLabel(Icon.LT_BACK))
                    {
                        click = true;
                    }

                    if (click)
                    {
                        var friend = MyFriend.GetInstance();

                        // select_ 0 receives the bonus: save slot 154 times GetFriendInviteBonus
                        // is granted and the slot is reset to 0. Any other value keeps the count
                        // for later. This branch reads no LEFT or RIGHT keys, so select_ changes
                        // only through SetTouchValue.
                        if (this.select_ == 0)
                        {	// 受け取る (また次回 なら次に持ち越す)
                            // For example, if slot 154 holds 3 and GetFriendInviteBonus returns
                            // 100, PlayBonus receives 300.
                            friend.PlayBonus((int)this.apdat_.save_.ints[154] * this.apdat_.GetFriendInviteBonus());

                            this.apdat_.save_.ints[154] = (SecureInt)0;
                        }

                        try
                        {
                            var cmn = BririlinBase.GetInstance();
                            cmn.SaveAll();
                        }
                        catch (System.Exception e)
                        {
                            if (Config.PRINT)
                                Log.Info(e);
                        }
                        return base.Pop();
                    }
                }
                else
                {
                    if (canvas_.CheckKeyPulse(Canvas.KEY_OK))
                    {	// 決定
                        this.frame_ = PLAY_BONUS2_END_FRAME;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// The 240 by 240 design area is centred by moving the origin, so a 320-pixel-wide view
        /// gets an x offset of 40. Exceptions from _draw are only logged. The origin and window are
        /// restored in finally.
        /// </summary>
        public override void Draw(Graphics g)
        {
            base.Draw(g);
            view_.BeginWindow(g);
            g.SetOrigin((view_.GetGameWidth() - 240) / 2, (view_.GetGameHeight() - 240) / 2);
            try
            {
                this._draw(g);
            }
            catch (System.Exception e)
            {
                if (Config.PRINT)
                    Log.Info(e);
                if (Config.PRINT)
                    Log.Info("type_" + type_, (System.Exception)null);
            }
            finally
            {
                g.SetOrigin(0, 0);
                view_.EndWindow();
            }
        }

        public void _draw(Graphics g)
        {
            // Forms that are not active draw nothing at all.
            if (!this.Active())
            {
                return;
            }

            // A nonzero save slot 8 marks existing game data. The bonus screens use it only to
            // decide whether to dim the game view behind them.
            var hasGameData = false;
            if (apdat_.save_ != null)
            {
                hasGameData = (int)apdat_.save_.ints[8] != 0;
            }

            var res = resFriend_;

            // While a request runs, only the connecting indicator is drawn.
            if (th_ != null)
            {
                ConnectForm.DrawConnect(g);
                return;
            }

            if (type_ == TYPE_INPUT_NAME)
            {
                // A 216 by 128 box at x 12 has its centre at 12 + 216 / 2 = 120, the x coordinate
                // all the centred strings use.
                var x0 = 12;
                var y0 = 60;
                var wid = 216;
                var hei = 128;

                FillRect2(g, x0, y0, wid, hei, Graphics.GetColorOfRGB(149, 149, 171), Graphics.GetColorOfRGB(204, 206, 241));
                // Fills the inner area with bands running from colour (1, 125, 255) to (107, 220,
                // 255) through DrawGradation.
                DrawGradation(g, x0 + 2, y0 + 2, 0, 0,
                  wid - 4, hei - 4, 1, 125,
                  255, 107, 220, 255);

                g.SetColor(Graphics.GetColorOfRGB(164, 168, 178));
                g.DrawString(BririlinText.LT("ゲームの前に"), 120, y0 + 10, 2);

                g.SetColor(Graphics.GetColorOfRGB(207, 245, 255));
                g.DrawString(BririlinText.LT("あなたのﾆｯｸﾈｰﾑを入力してね"), 120, y0 + 28, 2);

                FillRect2(g, x0 + 24, y0 + 47, 171, 24,
                  Graphics.GetColorOfRGB(184, 184, 184),
                  Graphics.GetColorOfRGB(255, 255, 255));
                g.SetColor(Graphics.GetColorOfRGB(166, 167, 179));

                string text = BririlinText.LT("ここをタッチ");
                if (text_ != null && StringEx.Length(text_) > 0)
                {
                    text = text_;
                }
                g.DrawString(text, 120, y0 + 53, 2);
                // The field uses touch ID 131072 and OK uses 131073. Both mask to the 131072
                // group, which GetTouchValue and SetTouchValue map to select_.
                GameView.AddTouch(g, FormBase.COMMAND, x0 + 24, y0 + 47, 171, 24, 131072, TouchOption.Create().Margin(5, 5, 10, 10));

                if (select_ == 0)
                {
                    // The arrow next to the field appears only while row 0 is selected.
                    this.apdat_.resCom_.seb[1].Draw(g, (float)(x0 + 24 + 171), (float)(y0 + 47 + 12), this.apdat_.resCom_.img, -1);
                }

                g.SetColor(Graphics.GetColorOfRGB(207, 245, 255));
                g.DrawString(BririlinText.LT("※あとで変更できます※"), 120, y0 + 77, 2);

                g.SetColor(Graphics.GetColorOfRGB(70, 70, 70));
                var pos = DrawCommand(g, BririlinText.LT("OK"), 120, y0 + hei - 25, 2, true, 20, select_ == 1);
                GameView.AddTouch(g, FormBase.COMMAND, pos[0], pos[1], pos[2], pos[3], 131073, TouchOption.Create().Margin(40, 40, 10, 20));

                // Draws a decoration from resFriend_. This needs LoadResource to have succeeded.
                resFriend_.seb[RESFRIEND_SEB_OBJ01].DrawFrame(g, (float)(x0 + 128 + 14), (float)(y0 + 109), resFriend_.img, 0, -1);
            }
            else if (type_ == TYPE_RENAME)
            {
                // Same layout and touch IDs as nickname entry, without the top heading line.
                var x0 = 12;
                var y0 = 60;
                var wid = 216;
                var hei = 128;

                FillRect2(g, x0, y0, wid, hei, Graphics.GetColorOfRGB(149, 149, 171), Graphics.GetColorOfRGB(204, 206, 241));
                DrawGradation(g, x0 + 2, y0 + 2, 0, 0,
                  wid - 4, hei - 4, 1, 125,
                  255, 107, 220, 255);

                g.SetColor(Graphics.GetColorOfRGB(207, 245, 255));
                g.DrawString(BririlinText.LT("新しいﾁｰﾑ名を入力してね"), 120, y0 + 28, 2);

                FillRect2(g, x0 + 24, y0 + 47, 171, 24,
                  Graphics.GetColorOfRGB(184, 184, 184),
                  Graphics.GetColorOfRGB(255, 255, 255));
                g.SetColor(Graphics.GetColorOfRGB(166, 167, 179));

                string text = BririlinText.LT("ここをタッチ");
                if (text_ != null && StringEx.Length(text_) > 0)
                {
                    text = text_;
                }
                g.DrawString(text, 120, y0 + 53, 2);
                GameView.AddTouch(g, FormBase.COMMAND, x0 + 24, y0 + 47, 171, 24, 131072, TouchOption.Create().Margin(5, 5, 10, 10));

                if (select_ == 0)
                {
                    this.apdat_.resCom_.seb[1].Draw(g, (float)(x0 + 24 + 171), (float)(y0 + 47 + 12), this.apdat_.resCom_.img, -1);
                }

                g.SetColor(Graphics.GetColorOfRGB(207, 245, 255));
                g.DrawString(BririlinText.LT("※あとで変更できます※"), 120, y0 + 77, 2);

                g.SetColor(Graphics.GetColorOfRGB(70, 70, 70));
                var pos = DrawCommand(g, BririlinText.LT("OK"), 120, y0 + hei - 25, 2, true, 20, select_ == 1);
                GameView.AddTouch(g, FormBase.COMMAND, pos[0], pos[1], pos[2], pos[3], 131073, TouchOption.Create().Margin(40, 40, 10, 20));

                resFriend_.seb[RESFRIEND_SEB_OBJ01].DrawFrame(g, (float)(x0 + 128 + 14), (float)(y0 + 109), resFriend_.img, 0, -1);
            }
            else if (type_ == TYPE_FRIEND_LIST || type_ == TYPE_FRIEND_MATCH)
            {
                // The window is 230 by 247. A page indicator is passed to DrawWindow only when
                // there is more than one page.
                var width = 230;
                var windowHeight = 247;
                var pageCount = (friendData_.FRIEND_MAX + FRIEND_LIST_MAX - 1) / FRIEND_LIST_MAX;
                var teamName = (string)friendData_.friSave_.strs[0];

                int[] cord = null;
                if (pageCount > 1)
                {
                    // footerにページ番号
                    cord = DrawWindow(g, width, windowHeight, teamName, 4, 44, 21, 4, page_, pageCount);
                }
                else
                {
                    cord = DrawWindow(g, width, windowHeight, teamName, 4, 44, 21, 4);
                }

                // The code uses cord[9] and cord[7] as the left and right x of the content,
                // cord[10] as its width, cord[6] as the top of the list rows, and cord[0] as the
                // top of the own-info panel.
                int y = cord[6] + 6;

                // 自分の表示部分
                int info_top = cord[0] + 6;
                // The own-info panel ends one pixel above cord[6], where the first friend row
                // starts.
                int info_height = cord[6] - 1 - info_top;
                apdat_.DrawBox(g, cord[9], info_top, cord[7], info_top + info_height);
                g.PushFont(10);
                if (leader_ != null)
                {
                    this.apdat_.DrawHuman(g, cord[7] - 17, info_top + info_height - 4, 3, this.apdat_.GetBodyFrame(3, this.loopCounter_), leader_, 0, 0, -1);
                }

                int top = info_top + 7;

                apdat_.resGame_.DrawSeb(g, cord[9] + 10, top, 10, 1);

                // The rank number is skipped when teamRank_ is -1.
                if (this.teamRank_ != -1)
                {
                    // チームランクNo.
                    apdat_.DrawNumImage(g, 83, this.teamRank_, cord[9] + 10 + 9, top + 14 - 1, 0, 2);
                }

                // 自分のID
                g.SetColor(60, 100, 200);
                g.DrawString(LT("あなたのID"), cord[9] + 45, top);

                string FriendID = friendData_.GetFriendID();
                string Result = "";
                try
                {
                    // Builds the ID from the right and puts a comma before every third digit
                    // counted from the end, but never at the front. For "1234567", commas are
                    // added at i 4 and i 1, giving "1,234,567". The search screen's comma
                    // stripping undoes this.
                    for (int i = StringEx.Length(FriendID) - 1; i >= 0; i--)
                    {
                        Result = StringEx.SubstringJ(FriendID, i, i + 1) + Result;
                        int j = StringEx.Length(FriendID) - 1 - i;
                        if (i != 0 && j % 3 == 2)
                        {
                            Result = "," + Result;
                        }
                    }
                }
                catch (System.Exception)
                {
                    // Any exception while formatting leaves the displayed ID empty.
                    Result = "";
                }
                g.SetColor(30, 30, 30);
                g.DrawString(Result, cord[7] - 40, top, 4);

                top += 14;

                // プレイ評価
                g.SetColor(60, 100, 200);
                g.DrawString(LT("プレイ評価"), cord[9] + 45, top);

                g.SetColor(30, 30, 30);
                g.DrawString(Comma(apdat_.GetHighScore()) + "pt", cord[7] - 40, top, 4);
                g.PopFont();

                y = cord[6] + 3;


                int rank_xsize = cord[9] + 10 + 10;
                int friend_xsize = 120;
                int friend_xsize2 = cord[7] - 10;

                g.PushFont(10);

                // Exactly five rows are laid out. Rows past FRIEND_MAX draw nothing, but y still
                // moves down 32 pixels for each one.
                for (int i = 0; i < FRIEND_LIST_MAX; i++)
                {
                    var index = page_ * FRIEND_LIST_MAX + i;
                    if (index < friendData_.FRIEND_MAX)
                    {
                        Friend friend = null;
                        bool firstApply = false;

                        // Same slot-to-friend mapping as the OK and SUB handlers, so the
                        // highlighted row and the acted-on row always agree.
                        if (this.friendData_.applyList_.Size() > 0 && this.friendData_.friendList_.Size() < this.friendData_.FRIEND_MAX)
                        {
                            if (friendData_.FRIEND_MAX <= FRIEND_LIST_MAX)
                            {
                                // 数が5以下
                                if (index == (friendData_.FRIEND_MAX - 1))
                                {
                                    firstApply = true;
                                }
                                else if (index < friendData_.friendList_.Size())
                                {
                                    friend = (Friend)friendData_.friendList_.ElementAt(index);
                                }
                            }
                            else
                            {
                                if (index == 0)
                                {
                                    firstApply = true;
                                }
                                else if (index - 1 < friendData_.friendList_.Size())
                                {
                                    friend = (Friend)friendData_.friendList_.ElementAt(index - 1);
                                }
                            }
                        }
                        else
                        {
                            if (index < friendData_.friendList_.Size())
                            {
                                friend = (Friend)friendData_.friendList_.ElementAt(index);
                            }
                        }

                        int friend_y1 = y + 3;
                        int friend_y2 = y + 17;
                        int friend_y3 = y + 10;
                        int friendname_xsize = rank_xsize + 20;

                        if (friend != null)
                        {
                            FillRect2(g, cord[9] + 3, y, cord[10] - 7, 32, Graphics.GetColorOfRGB(31, 80, 75),
                              Graphics.GetColorOfRGB(255, 255, 255));

                            // Without cached info there is no leader picture and no rank, and the
                            // background uses area 0.
                            FriendInfo info = GetFriendInfo(int.Parse((string)friend.friendId_));

                            Character character = (info != null) ? info.Leader : null;
                            data.AreaData areaData = (info != null) ? info.GetArea() : apdat_.areaData_[0];

                            if (areaData != null)
                            {
                                int bx = cord[9] + 4;
                                int by = y + 1;
                                int bw = cord[10] - 9;
                                int bh = 30;	// 32-2
                                // The area icon sprite is tiled across the row. px advances by the
                                // sprite width fw until bw is covered, so bw 200 and fw 64 give
                                // tiles at 0, 64, 128 and 192. The last tile's width comes from
                                // AppData.ClampMax(fw, bw - px).
                                int[] seb = this.apdat_.resCom_.seb[141].GetSprite(areaData.icon_, 0);
                                int fw = seb[SpriteManager.W];
                                int fh = seb[SpriteManager.H];
                                for (int px = 0; px < bw; px += fw)
                                {
                                    int w = AppData.ClampMax(fw, bw - px);
                                    g.DrawScaledImage(this.apdat_.resCom_.img[seb[SpriteManager.IMG]], bx + px, by, w, bh, seb[2], seb[3], w, fh);
                                }
                                // The frame is drawn again over the tiles with a four-argument
                                // colour, on top of the opaque frame drawn before.
                                FillRect2(g, cord[9] + 3, y, cord[10] - 7, 32, Graphics.GetColorOfRGB(31, 80, 75),
                                  Graphics.GetColorOfRGB(255, 255, 255, 100));
                            }

                            // 隊長の絵
                            if (character != null)
                            {
                                apdat_.DrawHuman(g, cord[9] + 22, y + 30, 2, this.apdat_.GetBodyFrame(2, this.loopCounter_), character, 0, 0, -1);
                            }

                            // フレンドの名前
                            g.SetColor(COLOR_BLACK);
                            g.DrawString(BririlinText.LT("<0>さん", SecureString.ToString((SecureString)apdat_.RemoveDoubleWappenPhotoGraph((string)friend.name_))), friendname_xsize, friend_y1 + 1, 1);

                            // The arena score and rank are drawn under a 0.84 scale, and PopMatrix
                            // restores the previous transform.
                            g.PushMatrix(Matrix.Scale(0.84f, 0.84f, 0, 0));

                            if (info != null && info.ArenaExist_)
                            {
                                int x = cord[7] - 54;
                                apdat_.resCom_.DrawSeb(g, x - 35, friend_y1 + 2 - 2, 223);
                                apdat_.DrawNumImage(g, 224, info.ArenaScore_, x, friend_y1 + 2, 0, 4);
                            }
                            apdat_.resGame_.DrawSeb(g, friend_xsize2 - 38, friend_y1 + 3, 10, 1);
                            if (info != null)
                            {
                                apdat_.DrawNumImage(g, 83, info.Rank, friend_xsize2, friend_y1 + 3 - 1, 0, 4);
                            }
                            g.PopMatrix();

                            // エリア名
                            g.SetColor(60, 100, 200);
                            if (areaData != null)
                            {
                                g.DrawString(areaData.name_, friendname_xsize, friend_y2 + 1);
                            }

                            if (type_ == TYPE_FRIEND_MATCH)
                            {
                                // exists and canBattle repeat the SUB-key checks exactly, so the
                                // button state matches what pressing SUB does. The button's touch
                                // uses 131072 | i with KEY_SUB, tying it to this row.
                                var exists = info != null && info.ArenaExist_ && info.ArenaCharaCode_ == Character.UPLOAD_CODE && info.ArenaPlaneCode_ == Character.UPLOAD_CODE;
                                var canBattle = exists && (cfg.MyConfig.ARENA_DEFENSE_DISABLE || !(info.ArenaDefensed_ > ClockTime.GetTime() - 10800000L));
                                var touch = view_.CheckTouch(5, 131072 | i);
                                var arenaButton = SubForm.DrawButton(g, LT("対戦する"), friend_xsize2, friend_y2 - 1, res_.seb[3], canBattle ? 2 : 0, 45, touch, 4);
                                GameView.AddTouch(g, 5, arenaButton[0], arenaButton[1], arenaButton[2], arenaButton[3], 131072 | i, TouchOption.Create(4).Keys(Canvas.KEY_SUB));
                            }
                            else if (info != null)
                            {
                                g.SetColor(30, 30, 30);
                                g.DrawString(Comma(info.Playoint) + "pt", friend_xsize2, friend_y2 + 2, 4);
                            }
                        }
                        else if (firstApply)
                        {
                            FillRect2(g, cord[9] + 3, y, cord[10] - 7, 32, Graphics.GetColorOfRGB(31, 80, 75),
                              Graphics.GetColorOfRGB(255, 255, 255));

                            // The applicant row always shows the first applicant. The "other N"
                            // count below is the list size minus one.
                            friend = (Friend)friendData_.applyList_.FirstElement();

                            FriendInfo info = GetFriendInfo(int.Parse((string)friend.friendId_));

                            // 隊長の絵
                            Character character = (info != null) ? info.Leader : null;
                            if (character != null)
                            {
                                apdat_.DrawHuman(g, cord[9] + 22, y + 30, 2, this.apdat_.GetBodyFrame(2, this.loopCounter_), character, 0, 0, -1);
                            }

                            g.SetColor(COLOR_BLACK);
                            g.DrawString(LF("10,,+1"), BririlinText.LT("<0>さん", SecureString.ToString((SecureString)apdat_.RemoveDoubleWappenPhotoGraph((string)friend.name_))), friendname_xsize, friend_y1 + 1, 1);

                            g.PushMatrix(Matrix.Scale(0.84f, 0.84f, 0, 0));
                            if (info != null && info.ArenaExist_)
                            {
                                int x = cord[7] - 54;
                                apdat_.resCom_.DrawSeb(g, x - 35, friend_y1 + 2 - 2, 223);
                                apdat_.DrawNumImage(g, 224, info.ArenaScore_, x, friend_y1 + 2, 0, 4);
                            }

                            apdat_.resGame_.DrawSeb(g, friend_xsize2 - 38, friend_y1 + 3, 10, 1);
                            if (info != null)
                            {
                                apdat_.DrawNumImage(g, 83, info.Rank, friend_xsize2, friend_y1 + 3 - 1, 0, 4);
                            }
                            g.PopMatrix();

                            g.DrawString(LF("10,,+1"), BririlinText.LT("から申請があります。"), friendname_xsize, friend_y2 + 1, 1);
                            if (this.friendData_.applyList_.Size() - 1 > 0)
                            {
                                g.DrawString(LF("10,,+1"), BririlinText.LT("他<0>件", this.friendData_.applyList_.Size() - 1), friend_xsize2, friend_y2 + 1, 4);
                            }
                        }
                        else
                        {
                            // An empty slot within FRIEND_MAX shows the search prompt in a
                            // differently coloured box.
                            FillRect2(g, cord[9] + 3, y, cord[10] - 7, 32, Graphics.GetColorOfRGB(31, 80, 75),
                              Graphics.GetColorOfRGB(89, 167, 153));
                            g.SetColor(COLOR_WHITE);
                            g.DrawString(LF("10,,+1"), BririlinText.LT("フレンドを探す"), friend_xsize, friend_y3, 2);
                        }

                        // The arrow marks only rows 0 to 4. The footer highlight comes from
                        // DrawCommand's active flags instead.
                        if (this.Active() && i == this.select_)
                        {
                            this.apdat_.resCom_.seb[1].Draw(g, (float)(cord[9] + 3 + cord[10] - 7 + 5), (float)(y + 14), this.apdat_.resCom_.img, -1);
                        }

                        // Row touch IDs 131072 | i all mask to the 131072 group, so a touch moves
                        // select_ through SetTouchValue.
                        GameView.AddTouch(g, FormBase.COMMAND, cord[9] + 3, y, cord[10] - 7, 32, 131072 | i, TouchOption.Create().Margin(5, 5, 0, 0));
                    }

                    y += 32;
                }

                g.PopFont();


                // Footer commands sit at one third of the width minus 16 and two thirds plus 16.
                // Their IDs 131077 and 131078 also mask to 131072, and SetTouchValue turns a value
                // of 5 or more into select_ 5 with select2_ set to the value minus 5.
                int left_center = cord[9] + cord[10] * 1 / 3 - 16;
                int right_center = cord[9] + cord[10] * 2 / 3 + 16;

                g.SetColor(COLOR_BLACK);
                y = GetBoxFooterY(cord[8]);

                var pos3 = DrawCommand(g, BririlinText.LT("ﾌﾚﾝﾄﾞ説明"), left_center, y, 2, select_ == FRIEND_LIST_MAX && select2_ == 0, 10, select_ == FRIEND_LIST_MAX && select2_ == 0);
                GameView.AddTouch(g, FormBase.COMMAND, pos3[0], pos3[1], pos3[2], pos3[3], 131077, TouchOption.Create().Margin(20, 20, 10, 10));

                pos3 = DrawCommand(g, BririlinText.LT("IDを教える"), right_center, y, 2, select_ == FRIEND_LIST_MAX && select2_ == 1, 10, select_ == FRIEND_LIST_MAX && select2_ == 1);
                GameView.AddTouch(g, FormBase.COMMAND, pos3[0], pos3[1], pos3[2], pos3[3], 131078, TouchOption.Create().Margin(20, 20, 10, 10));
            }
            else if (type_ == TYPE_SEARCH)
            {
                var x0 = 12;
                var y0 = 60;
                var wid = 216;
                var hei = 128;

                FillRect2(g, x0, y0, wid, hei, Graphics.GetColorOfRGB(149, 149, 171), Graphics.GetColorOfRGB(204, 206, 241));
                DrawGradation(g, x0 + 2, y0 + 2, 0, 0,
                  wid - 4, hei - 4, 1, 125,
                  255, 107, 220, 255);

                g.SetColor(Graphics.GetColorOfRGB(207, 245, 255));
                g.DrawString(BririlinText.LT("あなたのIDはこちら(ﾀｯﾁしてね)"), 120, y0 + 10, 2);

                FillRect2(g, x0 + 24, y0 + 25, 171, 24,
                  Graphics.GetColorOfRGB(106, 106, 106), Graphics.GetColorOfRGB(152, 152, 152));

                g.SetColor(COLOR_WHITE);
                // Same comma grouping as the list header. The search update strips the commas
                // again.
                string FriendID = friendData_.GetFriendID();
                string Result = "";
                try
                {
                    for (int i = StringEx.Length(FriendID) - 1; i >= 0; i--)
                    {
                        Result = StringEx.SubstringJ(FriendID, i, i + 1) + Result;
                        int j = StringEx.Length(FriendID) - 1 - i;
                        if (i != 0 && j % 3 == 2)
                        {
                            Result = "," + Result;
                        }
                    }
                }
                catch (System.Exception)
                {
                    Result = "";
                }
                g.DrawString(Result, 120, y0 + 32, 2);

                // ID 65536001 masks to the 65536000 group, which maps to select2_. That is how a
                // touch here makes the next OK send the ID mail.
                GameView.AddTouch(g, FormBase.COMMAND, x0 + 24, y0 + 25, 171, 24, 65536001, TouchOption.Create().Margin(40, 40, 10, 10));

                g.SetColor(Graphics.GetColorOfRGB(207, 245, 255));
                g.DrawString(BririlinText.LT("検索はこちら"), 120, y0 + 56, 2);

                FillRect2(g, x0 + 24, y0 + 71, 171, 24,
                  Graphics.GetColorOfRGB(184, 184, 184),
                  Graphics.GetColorOfRGB(255, 255, 255));

                g.SetColor(Graphics.GetColorOfRGB(166, 167, 179));

                string text = BririlinText.LT("ここに入力");
                if (text_ != null && StringEx.Length(text_) > 0)
                {
                    text = text_;
                }
                g.DrawString(text, 120, y0 + 77, 2);
                GameView.AddTouch(g, FormBase.COMMAND, x0 + 24, y0 + 71, 171, 24, 131072, TouchOption.Create().Margin(5, 5, 20, 5));

                // The field arrow is drawn only while this form is the top form and row 0 is
                // selected.
                if (formMan_.GetTopForm() == this && select_ == 0)
                {
                    this.apdat_.resCom_.seb[1].Draw(g, (float)(x0 + 24 + 171), (float)(y0 + 71 + 12), this.apdat_.resCom_.img, -1);
                }

                g.SetColor(Graphics.GetColorOfRGB(70, 70, 70));
                var pos = DrawCommand(g, BririlinText.LT("検索"), 120, y0 + hei - 25, 2, true, 10, select_ == 1);
                GameView.AddTouch(g, FormBase.COMMAND, pos[0], pos[1], pos[2], pos[3], 131073, TouchOption.Create().Margin(40, 40, 10, 20));
            }
            else if (type_ == TYPE_APPLY)
            {
                var width = 212;
                var windowHeight = 118;
                // The apply, approve, refuse and error confirmations share this 212 by 118 window,
                // with the same two decorative frames at the top corners.
                var cord = DrawWindow(g, width, windowHeight, BririlinText.LT("確認"), 5, 6, 7, 4);

                var re = 13;

                int y = cord[6] + re;
                int xsize = cord[9] + re;

                apdat_.resCom_.seb[215].DrawFrame(g, xsize, y, this.apdat_.resCom_.img, 0, -1);
                xsize = cord[7] - 34;
                apdat_.resCom_.seb[215].DrawFrame(g, xsize, y, this.apdat_.resCom_.img, 0, -1);

                // 名前 <0>さん
                Friend friend = (Friend)friend_;
                var fi = GetFriendInfo(int.Parse((string)friend.friendId_));

                g.SetColor(COLOR_BLACK);
                y = cord[6] + re - 2;
                // Without cached info the name moves 8 pixels down, so it sits centred where the
                // rank line would have been.
                if (fi == null)
                {
                    y = y + 8;
                }
                var text = StringUtil.Replace(BririlinText.LT("<0>さん"), SecureString.ToString((SecureString)apdat_.RemoveDoubleWappenPhotoGraph((string)friend.name_)));
                g.DrawString(text, 120, y, 2);

                // ランキング no・キャラ画像
                y = cord[6] + re + 14;

                // The leader picture and rank are drawn only when info exists and Rank is not -1.
                // The inner Rank check repeats the outer one.
                if (fi != null && fi.Rank != -1)
                {
                    if (fi.Leader != null)
                    {
                        apdat_.DrawHuman(g, 88, y + 4 + 10, 1, 2, fi.Leader, 0, 0, -1);
                    }
                    apdat_.resGame_.DrawSebAnchor(g, 123, y + 4, 10, 1, 4);

                    if (fi.Rank != -1)
                    {
                        apdat_.DrawNumImage(g, 83, fi.Rank, 127, y + 4 - 1, 0, 0);
                    }
                }

                g.SetColor(Graphics.GetColorOfRGB(181, 181, 186));

                string limit = BririlinText.LT("承認まで時間がかかります");
                y = cord[6] + 46 + 2;
                g.DrawString(limit, 120, y, 2);

                int left_center = cord[9] + cord[10] * 1 / 3 - 16;
                int right_center = cord[9] + cord[10] * 2 / 3 + 16;

                g.SetColor(COLOR_BLACK);
                // Both buttons sit 19 pixels above cord[8], with touch IDs 131072 and 131073,
                // matching options 0 and 1 in _update.
                y = cord[8] - 19;
                var pos = DrawCommand(g, BririlinText.LT("申請する"), left_center, y, 2, select_ == 0, 10, select_ == 0);
                GameView.AddTouch(g, FormBase.COMMAND, pos[0], pos[1], pos[2], pos[3], 131072, TouchOption.Create().Margin(20, 20, 10, 10));
                pos = DrawCommand(g, BririlinText.LT("やめる"), right_center, y, 2, select_ == 1, 10, select_ == 1);
                GameView.AddTouch(g, FormBase.COMMAND, pos[0], pos[1], pos[2], pos[3], 131073, TouchOption.Create().Margin(20, 20, 10, 10));
            }
            else if (type_ == TYPE_APPLY_CONFIRM)
            {
                var width = 232;
                var windowHeight = 118;
                var cord = DrawWindow(g, width, windowHeight, BririlinText.LT("報告"), 4, 6, 7, 4);

                // 「」さんに申請しました。
                g.SetColor(COLOR_BLACK);
                int y = cord[6] + 11;
                string name = BririlinText.LT("<0>さん", SecureString.ToString((SecureString)apdat_.RemoveDoubleWappenPhotoGraph((string)friend_.name_)));
                g.DrawString(LF(",,+16"), name, 120, y, 2);
                y = cord[6] + 27;
                g.DrawString(LF(",,-16"), BririlinText.LT("に申請しました。"), 120, y, 2);

                g.SetColor(Graphics.GetColorOfRGB(181, 181, 186));

                y = cord[6] + 46 + 2;
                g.DrawString(BririlinText.LT("許可されるまでお待ちください"), 120, y, 2);

                // The offsets differ from the other confirmations (minus 8, plus 24) to fit the
                // longer left label.
                int left_center = cord[9] + cord[10] * 1 / 3 - 8;
                int right_center = cord[9] + cord[10] * 2 / 3 + 16 + 8;

                g.SetColor(COLOR_BLACK);
                y = cord[8] - 19;
                var pos = DrawCommand(g, BririlinText.LT("友達に知らせよう"), left_center, y, 2, select_ == 0, 10, select_ == 0);
                GameView.AddTouch(g, FormBase.COMMAND, pos[0], pos[1], pos[2], pos[3], 131072, TouchOption.Create().Margin(20, 20, 10, 10));
                pos = DrawCommand(g, BririlinText.LT("閉じる"), right_center, y, 2, select_ == 1, 10, select_ == 1);
                GameView.AddTouch(g, FormBase.COMMAND, pos[0], pos[1], pos[2], pos[3], 131073, TouchOption.Create().Margin(20, 20, 10, 10));
            }
            else if (type_ == TYPE_APPROVE)
            {
                var width = 212;
                var windowHeight = 118;
                var cord = DrawWindow(g, width, windowHeight, BririlinText.LT("確認"), 5, 6, 7, 4);

                var re = 13;

                int y = cord[6] + re;
                int xsize = cord[9] + re;

                apdat_.resCom_.seb[215].DrawFrame(g, xsize, y, this.apdat_.resCom_.img, 0, -1);
                xsize = cord[7] - 34;
                apdat_.resCom_.seb[215].DrawFrame(g, xsize, y, this.apdat_.resCom_.img, 0, -1);

                // 名前 <0>さん
                Friend friend = (Friend)friend_;

                g.SetColor(COLOR_BLACK);
                y = cord[6] + re - 2;
                string text = StringUtil.Replace(BririlinText.LT("<0>さん"), SecureString.ToString((SecureString)apdat_.RemoveDoubleWappenPhotoGraph((string)friend.name_)));
                g.DrawString(text, 120, y, 2);

                // ランキング no・キャラ画像
                y = cord[6] + re + 14;

                // The same leader and rank block as the apply screen, read from the cache for the
                // applicant's ID.
                FriendInfo info = GetFriendInfo(int.Parse((string)friend.friendId_));
                if (info != null && info.Rank != -1)
                {
                    if (info.Leader != null)
                    {
                        apdat_.DrawHuman(g, 88, y + 4 + 10, 1, 2, info.Leader, 0, 0, -1);
                    }
                    apdat_.resGame_.DrawSebAnchor(g, 123, y + 4, 10, 1, 4);

                    if (info.Rank != -1)
                    {
                        apdat_.DrawNumImage(g, 83, info.Rank, 127, y + 4 - 1, 0, 0);
                    }
                }

                g.SetColor(Graphics.GetColorOfRGB(181, 181, 186));
                y = cord[6] + 46 + 2;
                g.DrawString(BririlinText.LT("反映まで時間がかかります"), 120, y, 2);

                int left_center = cord[9] + cord[10] * 1 / 3 - 16;
                int right_center = cord[9] + cord[10] * 2 / 3 + 16;

                g.SetColor(COLOR_BLACK);
                y = cord[8] - 19;
                var pos = DrawCommand(g, BririlinText.LT("承認する"), left_center, y, 2, select_ == 0, 10, select_ == 0);
                GameView.AddTouch(g, FormBase.COMMAND, pos[0], pos[1], pos[2], pos[3], 131072, TouchOption.Create().Margin(20, 20, 10, 10));
                pos = DrawCommand(g, BririlinText.LT("拒否する"), right_center, y, 2, select_ == 1, 10, select_ == 1);
                GameView.AddTouch(g, FormBase.COMMAND, pos[0], pos[1], pos[2], pos[3], 131073, TouchOption.Create().Margin(20, 20, 10, 10));
            }
            else if (type_ == TYPE_APPROVE2)
            {
                var width = 212;
                var windowHeight = 132;
                string label = BririlinText.LT("フレンドの承認");
                // The result animation follows frame_. The character and effect start at frame 30,
                // the message is revealed by a clip that grows one pixel per frame, and the arrow
                // appears from frame 24.
                int[] cord = DrawWindow(g, width, windowHeight, label, 5, 6, 21, 4);

                res.seb[RESFRIEND_SEB_FOUNDATION].DrawFrame(g, cord[9] + 4, cord[6] + 6, res.img, 0, -1);

                int friend_timing = 30;
                int friend_x = cord[9] + 46;
                int friend_y = cord[6] + 70;
                int friend_frame2 = 0;
                // Before frame 30, the body frame index stays 0, so the character holds still
                // until the celebration starts.
                if (frame_ >= friend_timing)
                {
                    friend_frame2 = frame_;
                }
                var leader = apdat_.GetLeader();
                if (leader != null)
                {
                    apdat_.DrawChara(g, friend_x, friend_y, 5, apdat_.GetBodyFrame(5, friend_frame2), leader, 0, 0, -1);
                }
                else
                {
                    // Without a leader, the jump sprite from resFriend_ plays instead, its frame
                    // wrapped by the sprite's frame count.
                    int friend_maxframe = res.seb[RESFRIEND_SEB_JUMP_ASSIST00].GetMaxFrame();
                    res.seb[RESFRIEND_SEB_JUMP_ASSIST00].DrawFrame(g, friend_x, friend_y, res.img, friend_frame2 % friend_maxframe, -1);
                }

                friend_x = cord[9] + 46;
                friend_y = cord[6] + 15;
                // From frame 30 to 45, the effect shows frames (frame_ - 30) / 4, which runs 0 to
                // 3. Sound 6 plays only on frame 30 itself.
                if (frame_ >= friend_timing && frame_ < friend_timing + 16)
                {
                    friend_frame2 = (frame_ - friend_timing) / 4;
                    res.seb[RESFRIEND_SEB_EFFECT00].DrawFrame(g, friend_x, friend_y + 8, res.img, friend_frame2, -1);
                    if (frame_ == friend_timing)
                    {
                        apdat_.PlaySe(6);
                    }
                }

                apdat_.resCom_.seb[215].DrawFrame(g, cord[9] + 94, cord[6] + 13, this.apdat_.resCom_.img, 0, -1);
                g.SetColor(COLOR_AQUA);
                g.DrawString(BririlinText.LT("フレンド増加"), cord[9] + 124, cord[6] + 19, 1);

                friend_y = cord[6] + 41;
                friend_frame2 = frame_;
                // The reveal height equals frame_, capped so the clip never goes below y 240. At
                // frame 10 only 10 pixel rows of the message show.
                if (friend_frame2 > 240 - friend_y)
                {
                    friend_frame2 = 240 - friend_y;
                }
                g.SetClip(0, friend_y, 240, friend_frame2);
                string messageStr = BririlinText.LT("<co=0070FF><0>さん</co><br>を承認しました。");
                messageStr = StringUtil.Replace(messageStr, SecureString.ToString((SecureString)apdat_.RemoveDoubleWappenPhotoGraph((string)friend_.name_)));
                TextLayout.Draw(g, messageStr, cord[9] + 102, friend_y, 100, 30, COLOR_BLACK, 4, Jp() ? 1 : 2);
                g.ClearClip();

                // Drawn from the same frame at which _update starts accepting OK or back.
                if (frame_ >= PLAY_BONUS_END_FRAME)
                {
                    apdat_.resCom_.seb[42].Draw(g, cord[1] - 8, cord[2] - 8, this.apdat_.resCom_.img, -1);
                }

                g.SetColor(COLOR_BLACK);
                friend_y = GetBoxFooterY(cord[8]);
                g.DrawString(BririlinText.LT("ｹﾞｰﾑを進めるとﾎﾞｰﾅｽがあるかも"), 120, friend_y, 2);
                GameView.AddTouch(2);
            }
            else if (type_ == TYPE_REFUSE)
            {
                var width = 212;
                var windowHeight = 118;
                var cord = DrawWindow(g, width, windowHeight, BririlinText.LT("確認"), 5, 6, 7, 4);

                int re = 13;
                int y = cord[6] + re;
                int xsize = cord[9] + re;

                apdat_.resCom_.seb[215].DrawFrame(g, xsize, y, this.apdat_.resCom_.img, 0, -1);
                xsize = cord[7] - 34;
                apdat_.resCom_.seb[215].DrawFrame(g, xsize, y, this.apdat_.resCom_.img, 0, -1);

                // 名前 <0>さん
                Friend friend = (Friend)friend_;

                g.SetColor(COLOR_BLACK);
                y = cord[6] + re - 2;
                string text = StringUtil.Replace(BririlinText.LT("<0>さん"), SecureString.ToString((SecureString)apdat_.RemoveDoubleWappenPhotoGraph((string)friend.name_)));
                g.DrawString(text, 120, y, 2);

                // ランキング no・キャラ画像
                y = cord[6] + re + 14;

                FriendInfo info = GetFriendInfo(int.Parse((string)friend.friendId_));
                if (info != null && info.Rank != -1)
                {
                    if (info.Leader != null)
                    {
                        apdat_.DrawHuman(g, 88, y + 4 + 10, 1, 2, info.Leader, 0, 0, -1);
                    }
                    apdat_.resGame_.DrawSebAnchor(g, 123, y + 4, 10, 1, 4);

                    // ランキングはある
                    if (info.Rank != -1)
                    {
                        apdat_.DrawNumImage(g, 83, info.Rank, 127, y + 4 - 1, 0, 0);
                    }
                }

                g.SetColor(Graphics.GetColorOfRGB(181, 181, 186));
                y = cord[6] + 46 + 2;
                g.DrawString(BririlinText.LT("※相手には通知されません※"), 120, y, 2);

                int left_center = cord[9] + cord[10] * 1 / 3 - 16;
                int right_center = cord[9] + cord[10] * 2 / 3 + 16;

                g.SetColor(COLOR_BLACK);
                y = cord[8] - 19;
                var label = BririlinText.LT("拒否する");
                // The left label switches to delete for a friend whose state_ is 3, matching the
                // REFUSE2 branch in _update.
                if (friend_.state_.Get() == 3)
                {
                    label = BririlinText.LT("削除する");
                }
                var pos = DrawCommand(g, label, left_center, y, 2, select_ == 0, 10, select_ == 0);
                GameView.AddTouch(g, FormBase.COMMAND, pos[0], pos[1], pos[2], pos[3], 131072, TouchOption.Create().Margin(20, 20, 10, 10));
                pos = DrawCommand(g, BririlinText.LT("もどる"), right_center, y, 2, select_ == 1, 10, select_ == 1);
                GameView.AddTouch(g, FormBase.COMMAND, pos[0], pos[1], pos[2], pos[3], 131073, TouchOption.Create().Margin(20, 20, 10, 10));
            }
            else if (type_ == TYPE_REFUSE2)
            {
                var width = 212;
                var windowHeight = 118;
                var cord = DrawWindow(g, width, windowHeight, BririlinText.LT("確認"), 5, 6, 7, 4);

                int re = 13;
                int y = cord[6] + re;
                int xsize = cord[9] + re;

                apdat_.resCom_.seb[215].DrawFrame(g, xsize, y, this.apdat_.resCom_.img, 0, -1);
                xsize = cord[7] - 34;
                apdat_.resCom_.seb[215].DrawFrame(g, xsize, y, this.apdat_.resCom_.img, 0, -1);

                g.SetColor(COLOR_BLACK);
                y = cord[6] + re - 2;
                {	// 「」さんを\n削除しますか?
                    // The name is put into <0> and the text is drawn as a 180 by 28 layout.
                    string text = StringUtil.Replace(LT("<0>さん\nを削除しますか?"), SecureString.ToString((SecureString)this.apdat_.RemoveDoubleWappenPhotoGraph((string)this.friend_.name_)));
                    TextLayout.Draw(g, text, 30, y, 180, 28, Graphics.GetColorOfRGB(55, 55, 55), 4, 34);
                }

                g.SetColor(Graphics.GetColorOfRGB(181, 181, 186));
                y = cord[6] + 46 + 2;
                g.DrawString(BririlinText.LT("※相手には通知されません※"), 120, y, 2);

                int left_center = cord[9] + cord[10] * 1 / 3 - 16;
                int right_center = cord[9] + cord[10] * 2 / 3 + 16;

                g.SetColor(COLOR_BLACK);
                y = cord[8] - 19;

                {// 削除する
                    var label = BririlinText.LT("削除する");
                    var pos = DrawCommand(g, label, left_center, y, 2, select_ == 0, 10, select_ == 0);
                    GameView.AddTouch(g, FormBase.COMMAND, pos[0], pos[1], pos[2], pos[3], 131072, TouchOption.Create().Margin(20, 20, 10, 10));
                }
                {// もどる
                    var label = BririlinText.LT("もどる");
                    var pos = DrawCommand(g, label, right_center, y, 2, select_ == 1, 10, select_ == 1);
                    GameView.AddTouch(g, FormBase.COMMAND, pos[0], pos[1], pos[2], pos[3], 131073, TouchOption.Create().Margin(20, 20, 10, 10));
                }
            }
            else if (type_ == TYPE_ERROR_MSG)
            {
                var width = 212;
                var windowHeight = 118;
                var cord = DrawWindow(g, width, windowHeight, BririlinText.LT("報告"), 5, 6, 7, 4);

                int re = 13;
                int y = cord[6] + re;
                int xsize = cord[9] + re;

                apdat_.resCom_.seb[215].DrawFrame(g, xsize, y, this.apdat_.resCom_.img, 0, -1);
                xsize = cord[7] - 34;
                apdat_.resCom_.seb[215].DrawFrame(g, xsize, y, this.apdat_.resCom_.img, 0, -1);

                g.SetColor(COLOR_BLACK);
                y = cord[6] + re - 5;
                xsize = cord[9] + re + 21;
                // Draws the layout that MakeErrorMsgForm prepared. text_ below holds the part
                // after '&'.
                textLay_.Draw(g, xsize, y);

                g.SetColor(Graphics.GetColorOfRGB(181, 181, 186));
                y = cord[6] + 61;
                g.DrawString(LF("10,,+1"), text_, 120, y, 2);

                apdat_.resCom_.seb[42].Draw(g, cord[1] - 11, cord[2] - 11, this.apdat_.resCom_.img, -1);
                GameView.AddTouch(2);
            }
            else if (type_ == TYPE_ABOUT_FRIEND)
            {
                var width = 224;
                var windowHeight = 173;
                var cord = DrawWindow(g, width, windowHeight, BririlinText.LT("フレンドについて"), 10, 5, 25, 4);
                // The layout built in Init holds the explanation with FRIEND_MAX already filled
                // in.
                textLay_.Draw(g, cord[9], cord[6]);

                var leader = apdat_.GetLeader();
                if (leader != null)
                {
                    apdat_.DrawChara(g, cord[9] + 17, cord[8] - 5, 2, apdat_.GetBodyFrame(2, loopCounter_), leader, 0, 0, -1);
                }
                // The talk sprite loops on loopCounter_ modulo its frame count, so it keeps
                // animating for as long as the screen is open.
                res.seb[RESFRIEND_SEB_TALK_ASSIST00D].DrawFrame(g, cord[7] - 17, cord[8] - 5, res.img, loopCounter_ % res.seb[RESFRIEND_SEB_TALK_ASSIST00D].GetMaxFrame(), -1);

                int y = GetBoxFooterY(cord[8]);
                DrawCommand(g, BririlinText.LT("閉じる"), 120, y, 2, true, 10, true);
                GameView.AddTouch(2, TouchOption.Create(2));
            }
            else if (type_ == TYPE_NEW_FRIEND_BONUS1)
            {
                // With game data present, the whole game view is dimmed. The origin is set to 0
                // for the fill and then restored, so the fill uses screen coordinates.
                if (hasGameData)
                {
                    g.SetRenderMode(1, 48, 207);
                    g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
                    int oldOx = g.GetOriginX();
                    int oldOy = g.GetOriginY();
                    g.SetOrigin(0, 0);
                    g.FillRect(GameForm.VIEW_X, GameForm.VIEW_Y, GameForm.VIEW_W, GameForm.VIEW_H);
                    g.SetOrigin(oldOx, oldOy);
                    g.SetRenderMode(0, 0xff, 0);
                }

                // Only the horizontal origin is reset, so x values in this branch count from the
                // screen edge while y keeps the centred offset. y2 is the band's vertical centre.
                int old_oy = g.GetOriginY();
                g.SetOrigin(0, old_oy);
                var windowHeight = 66;
                var y2 = (240 - g.GetOriginY()) / 2;

                int width = GameForm.VIEW_W;

                // 帯が広がる
                int p0 = 0;
                int y3 = 0;
                // The band widens by (width - 60) / 4 per frame and its height grows by (66 - 12)
                // / 4 = 13 per frame. Height reaches its cap of 66 at frame 6, and with a 240-wide
                // view the width reaches 240 at frame 6 as well.
                int w2 = (this.frame_ * ((width - 60) / 4));
                if (w2 > width)
                {
                    w2 = width;
                }
                int left2 = (this.frame_ * ((windowHeight - 12) / 4));
                if (left2 > windowHeight)
                {
                    left2 = windowHeight;
                }

                p0 = 0;
                // Subtracting half the current height keeps the band centred on y2 while it grows.
                y3 = y2 - left2 / 2;
                g.SetRenderMode(1, 192, 63);
                DrawBonusObi(g, p0, y3, w2, left2,
                  Graphics.GetColorOfRGB(0xf1, 0xb2, 0x32),
                  Graphics.GetColorOfRGB(0xea, 0xd7, 0x0c),
                  Graphics.GetColorOfRGB(0xf6, 0xde, 0x0c));
                g.SetRenderMode(0, 0xff, 0);

                // 見出し
                if (this.frame_ >= 8)
                {
                    var w3 = 153;
                    var left3 = 19;
                    // The heading slides in with Graph.Easing from off-screen left toward the
                    // centre, starting at frame 8.
                    p0 = Graph.Easing(-w3, (GameForm.VIEW_W - w3) / 2, 8, this.frame_ - 8, 80);
                    y3 = y2 - 39;

                    FillRect3(g, p0, y3, w3, left3,
                      Graphics.GetColorOfRGB(255, 210, 25),
                      Graphics.GetColorOfRGB(255, 224, 72),
                      Graphics.GetColorOfRGB(255, 250, 226));

                    // rest is 10 minus save slot 115 minus the number of new friends, passed
                    // through AppData.ClampMin with 0. A slot value of 6 with 2 new friends gives
                    // 2.
                    int rest = AppData.ClampMin(10 - (int)this.apdat_.save_.ints[115] - this.friendData_.newFriendList_.Size(), 0);
                    g.SetColor(COLOR_BLACK);
                    g.DrawString2(BririlinText.LT("", rest), p0 + w3 / 2, y3 + 3, 2);
                }

                // 顔・名称・会話
                if (this.frame_ >= 16)
                {
                    int top0 = 8;

                    int shokai_frame4 = 204;
                    int textheight = 54;

                    // The message panel slides in the same way from frame 16. The faces switch
                    // from talking to clapping sprites at frame 16 + 8 = 24.
                    p0 = Graph.Easing(-shokai_frame4, (GameForm.VIEW_W - shokai_frame4) / 2, top0, this.frame_ - 16, 80);
                    y3 = y2 - 16;
                    FillRect2(g, p0, y3, shokai_frame4, textheight,
                      Graphics.GetColorOfRGB(7, 56, 158),
                      Graphics.GetColorOfRGB(206, 217, 152));

                    // メッセージボックス
                    DrawGradation(g, p0 + 2, y3 + 2, 0, 0,
                      shokai_frame4 - 4, textheight - 4, 114, 142, 176,
                      80, 86, 155);

                    // 顔が動く
                    int shokai_frame = 16 + top0;
                    g.SetClip((p0 + 2), (y3 + 2), shokai_frame4 - 4, textheight - 4);
                    Character character = this.apdat_.GetLeader();
                    if (this.frame_ < shokai_frame)
                    {
                        int max3 = res.seb[RESFRIEND_SEB_TALK_ASSIST00R].GetMaxFrame();

                        // 顔の表示
                        if (character != null)
                        {
                            this.apdat_.DrawChara(g, p0 + 16, y3 + 57, 2,
                              this.apdat_.GetBodyFrame(2, frame_), character, 0, 0, -1);
                        }

                        res.seb[RESFRIEND_SEB_TALK_ASSIST00D].DrawFrame(g, p0 + 190, y3 + 57,
                          res.img, this.frame_ % max3, -1);
                    }
                    else
                    {
                        // ウインクをしてる
                        int max3 = res.seb[RESFRIEND_SEB_CLAP_ASSIST00R].GetMaxFrame();

                        // 顔の表示
                        if (character != null)
                        {
                            this.apdat_.DrawChara(g, p0 + 16, y3 + 57, 5,
                              this.apdat_.GetBodyFrame(5, frame_ - shokai_frame), character, 0, 0, -1);
                        }

                        res.seb[RESFRIEND_SEB_CLAP_ASSIST00D].DrawFrame(g, p0 + 190, y3 + 57,
                          res.img, (frame_ - shokai_frame) % max3, -1);
                    }
                    g.ClearClip();

                    // 名称の表示
                    g.SetColor(COLOR_WHITE);
                    string titleStr = BririlinText.LT("フレンドが<co=254,233,1><0>人</co>増えました!", JString.ValueOf(this.friendData_.newFriendList_.Size()));
                    TextLayout.Draw(g, titleStr, p0 + shokai_frame4 / 2, y3 + 5, COLOR_WHITE, 2);

                    apdat_.resCom_.DrawSeb(g, p0 + 59, y3 + 9 + 12 - 4, 145);

                    // The bonus shown matches what the report screens will grant. With save slot
                    // 115 at 8 and three new friends, only two grants fit below 10, so two times
                    // PLAY_NEW_FRIEND_BONUS is drawn. When num is 0, the maximum text is shown
                    // instead.
                    int num = AppData.ClampMax(10 - (int)this.apdat_.save_.ints[115], friendData_.newFriendList_.Size());
                    if (num == 0)
                    {
                        g.SetColor(255, 233, 63);
                        g.DrawString(LT("ﾎﾞｰﾅｽ最大"), p0 + 59 + 26, y3 + 12 + 9);
                    }
                    else
                    {
                        int bonus = friendData_.PLAY_NEW_FRIEND_BONUS * num;
                        apdat_.DrawNumImage(g, 38, bonus, p0 + 80 + 7, y3 + 12 + 9, 0, 2);
                        res.seb[RESFRIEND_SEB_GET].DrawFrame(g, p0 + 80 + 10 + 8, y3 + 11 + 9, res.img, 0, -1);
                    }
                }

                // 決定ボタンの表示
                if (this.frame_ >= PLAY_BONUS_END_FRAME)
                {
                    // The receive and later buttons appear only while new-friend bonuses remain.
                    // Otherwise a single acknowledge button matches the size-1 input in _update.
                    if ((int)this.apdat_.save_.ints[115] < FriendForm.NEWFRIEND_BONUS_MAX)
                    {
                        g.SetColor(COLOR_WHITE);
                        var pos = DrawCommand(g, BririlinText.LT("受け取る"), p0 + 67, y3 + 37, 2, select_ == 0, 10, select_ == 0);
                        GameView.AddTouch(g, FormBase.COMMAND, pos[0], pos[1], pos[2], pos[3], 131072, TouchOption.Create().Margin(20, 20, 10, 10));

                        g.SetColor(COLOR_WHITE);
                        pos = DrawCommand(g, BririlinText.LT("また次回"), p0 + 139, y3 + 37, 2, select_ == 1, 10, select_ == 1);
                        GameView.AddTouch(g, FormBase.COMMAND, pos[0], pos[1], pos[2], pos[3], 131073, TouchOption.Create().Margin(20, 20, 10, 10));
                    }
                    else
                    {
                        g.SetColor(COLOR_WHITE);
                        var pos = DrawCommand(g, BririlinText.LT("了解"), 120, y3 + 37, 2, true, 10, true);
                        GameView.AddTouch(g, FormBase.COMMAND, pos[0], pos[1], pos[2], pos[3], 131072, TouchOption.Create().Margin(20, 20, 10, 10));
                    }
                }
            }
            else if (type_ == TYPE_NEW_FRIEND_BONUS2)
            {
                if (hasGameData)
                {
                    g.SetRenderMode(1, 48, 207);
                    g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
                    int oldOx = g.GetOriginX();
                    int oldOy = g.GetOriginY();
                    g.SetOrigin(0, 0);
                    g.FillRect(GameForm.VIEW_X, GameForm.VIEW_Y, GameForm.VIEW_W, GameForm.VIEW_H);
                    g.SetOrigin(oldOx, oldOy);
                    g.SetRenderMode(0, 0xff, 0);
                }

                string label = BririlinText.LT("報告");
                var isl = 4;

                // The report window has the same timeline as the approval result, but input opens
                // at frame 50.
                int[] cord = DrawWindow(g, 220, 118, label, 6, 4, 7, isl);

                res.seb[RESFRIEND_SEB_FOUNDATION].DrawFrame(g, cord[9] + 4, cord[6] + 6, res.img, 0, -1);

                int shokai_frame8 = 30;						// 会話が始まる時間
                // y4 holds an x coordinate here and logo_y4 a y coordinate. Both are reused for
                // the bonus line below.
                int y4 = cord[9] + 46;
                int logo_y4 = cord[6] + 70;
                int shokai_frame = 0;
                if (this.frame_ >= shokai_frame8)
                {
                    shokai_frame = frame_;	// 会話中
                }

                Character character = this.apdat_.GetLeader();
                if (character != null)
                {
                    apdat_.DrawChara(g, y4, logo_y4, 5,
                      this.apdat_.GetBodyFrame(5, shokai_frame), character, 0, 0, -1);
                }
                else
                {
                    int max3 = res.seb[RESFRIEND_SEB_JUMP_ASSIST00].GetMaxFrame();
                    res.seb[RESFRIEND_SEB_JUMP_ASSIST00].DrawFrame(g, y4, logo_y4,
                      res.img, shokai_frame % max3, -1);
                }

                // The bonus amount and effect are drawn only while save slot 115 is below 10, the
                // same condition under which closing this screen grants the bonus.
                if ((int)this.apdat_.save_.ints[115] < NEWFRIEND_BONUS_MAX)
                {
                    y4 = cord[9] + 14;
                    logo_y4 = cord[6] + 15;
                    apdat_.resCom_.DrawSeb(g, y4, logo_y4 + 3 - 4, 145);
                    apdat_.DrawNumImage(g, 38, friendData_.PLAY_NEW_FRIEND_BONUS, y4 + 21 + 7, logo_y4 + 3, 0, 2);
                    res.seb[RESFRIEND_SEB_GET].DrawFrame(g, y4 + 39, logo_y4 + 4, res.img, 0, -1);

                    if (this.frame_ >= shokai_frame8 &&
                      this.frame_ < shokai_frame8 + 16)
                    {
                        shokai_frame = (this.frame_ - shokai_frame8) / 4;
                        res.seb[RESFRIEND_SEB_EFFECT00].DrawFrame(g, y4 + 8, logo_y4 + 8, res.img, shokai_frame, -1);
                        if (this.frame_ == shokai_frame8)
                        {
                            apdat_.PlaySe(6);
                        }
                    }
                }

                apdat_.resCom_.seb[215].DrawFrame(g, cord[9] + 94, cord[6] + 13, this.apdat_.resCom_.img, 0, -1);
                g.SetColor(COLOR_AQUA);
                if ((int)this.apdat_.save_.ints[115] < NEWFRIEND_BONUS_MAX)
                {
                    g.DrawString(BririlinText.LT("ﾌﾚﾝﾄﾞﾎﾞｰﾅｽGET"), cord[9] + 120, cord[6] + 19, 1);
                }
                else
                {
                    g.DrawString(BririlinText.LT("ﾌﾚﾝﾄﾞGET"), cord[9] + 120, cord[6] + 19, 1);
                }

                // 会話の表示
                y4 = cord[6] + 41;
                shokai_frame = frame_;
                if (shokai_frame > 240 - y4)
                {
                    shokai_frame = 240 - y4;
                }
                g.SetClip(0, y4, 240, shokai_frame);
                string titleStr = BririlinText.LT("<co=0,128,255><0></co>さんが<br>ﾌﾚﾝﾄﾞになりました!");
                // A null friend_ is drawn with an empty name instead of throwing.
                titleStr = StringUtil.Replace(titleStr, SecureString.ToString((SecureString)apdat_.RemoveDoubleWappenPhotoGraph(friend_ == null ? string.Empty : friend_.name_.ToString())));
                TextLayout.Draw(g, titleStr, cord[9] + 92, y4, 120, 30, COLOR_BLACK, 4, Jp() ? 1 : 2);
                g.ClearClip();

                int yajirushi_x = cord[1] - 17;
                int yajirushi_y = cord[2] - 14;
                // The arrow appears at frame 50, when OK and back start to close the screen.
                if (this.frame_ >= PLAY_BONUS2_END_FRAME)
                {
                    apdat_.resCom_.seb[42].Draw(g, yajirushi_x, yajirushi_y, this.apdat_.resCom_.img, -1);
                }
                GameView.AddTouch(2);
            }
            else if (type_ == TYPE_INVITATION_BONUS)
            {
                if (hasGameData)
                {
                    g.SetRenderMode(1, 48, 207);
                    g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
                    int oldOx = g.GetOriginX();
                    int oldOy = g.GetOriginY();
                    g.SetOrigin(0, 0);
                    g.FillRect(GameForm.VIEW_X, GameForm.VIEW_Y, GameForm.VIEW_W, GameForm.VIEW_H);
                    g.SetOrigin(oldOx, oldOy);
                    g.SetRenderMode(0, 0xff, 0);
                }

                // Same banner animation and slide-in timings as the new-friend banner. The count,
                // message and bonus come from save slot 154 instead of newFriendList_.
                int old_oy = g.GetOriginY();
                g.SetOrigin(0, old_oy);
                var windowHeight = 66;
                var y2 = (240 - g.GetOriginY()) / 2;

                int width = GameForm.VIEW_W;

                // 帯が広がる
                int p0 = 0;
                int y3 = 0;
                int w2 = (this.frame_ * ((width - 60) / 4));
                if (w2 > width)
                {
                    w2 = width;
                }
                int left2 = (this.frame_ * ((windowHeight - 12) / 4));
                if (left2 > windowHeight)
                {
                    left2 = windowHeight;
                }

                p0 = 0;
                y3 = y2 - left2 / 2;
                g.SetRenderMode(1, 192, 63);
                DrawBonusObi(g, p0, y3, w2, left2,
                  Graphics.GetColorOfRGB(0xf1, 0xb2, 0x32),
                  Graphics.GetColorOfRGB(0xea, 0xd7, 0x0c),
                  Graphics.GetColorOfRGB(0xf6, 0xde, 0x0c));
                g.SetRenderMode(0, 0xff, 0);

                // 見出し
                if (this.frame_ >= 8)
                {
                    var w3 = 153;
                    var left3 = 19;
                    p0 = Graph.Easing(-w3, (GameForm.VIEW_W - w3) / 2, 8, this.frame_ - 8, 80);
                    y3 = y2 - 39;

                    FillRect3(g, p0, y3, w3, left3,
                      Graphics.GetColorOfRGB(255, 210, 25),
                      Graphics.GetColorOfRGB(255, 224, 72),
                      Graphics.GetColorOfRGB(255, 250, 226));

                    g.SetColor(COLOR_BLACK);
                    g.DrawString2(BririlinText.LT("紹介ﾎﾞｰﾅｽ"), p0 + w3 / 2, y3 + 3, 2);
                }

                // 顔・名称・会話
                if (this.frame_ >= 16)
                {
                    int top0 = 8;

                    int shokai_frame4 = 204;
                    int textheight = 54;

                    p0 = Graph.Easing(-shokai_frame4, (GameForm.VIEW_W - shokai_frame4) / 2, top0, this.frame_ - 16, 80);
                    y3 = y2 - 16;
                    FillRect2(g, p0, y3, shokai_frame4, textheight,
                      Graphics.GetColorOfRGB(7, 56, 158),
                      Graphics.GetColorOfRGB(206, 217, 152));

                    // メッセージボックス
                    DrawGradation(g, p0 + 2, y3 + 2, 0, 0,
                      shokai_frame4 - 4, textheight - 4, 114, 142, 176,
                      80, 86, 155);

                    // 顔が動く
                    int shokai_frame = 16 + top0;
                    g.SetClip((p0 + 2), (y3 + 2), shokai_frame4 - 4, textheight - 4);
                    Character character = this.apdat_.GetLeader();
                    if (this.frame_ < shokai_frame)
                    {
                        int max3 = res.seb[RESFRIEND_SEB_TALK_ASSIST00R].GetMaxFrame();

                        // 顔の表示
                        if (character != null)
                        {
                            this.apdat_.DrawChara(g, p0 + 16, y3 + 57, 2,
                              this.apdat_.GetBodyFrame(2, frame_), character, 0, 0, -1);
                        }

                        res.seb[RESFRIEND_SEB_TALK_ASSIST00D].DrawFrame(g, p0 + 190, y3 + 57,
                          res.img, this.frame_ % max3, -1);
                    }
                    else
                    {
                        // ウインクをしてる
                        int max3 = res.seb[RESFRIEND_SEB_CLAP_ASSIST00R].GetMaxFrame();

                        // 顔の表示
                        if (character != null)
                        {
                            this.apdat_.DrawChara(g, p0 + 16, y3 + 57, 5,
                              this.apdat_.GetBodyFrame(5, frame_ - shokai_frame), character, 0, 0, -1);
                        }

                        res.seb[RESFRIEND_SEB_CLAP_ASSIST00D].DrawFrame(g, p0 + 190, y3 + 57,
                          res.img, (frame_ - shokai_frame) % max3, -1);
                    }
                    g.ClearClip();

                    // 名称の表示
                    g.SetColor(COLOR_WHITE);

                    string titleStr = BririlinText.LT("紹介した人が<co=254,233,1><0>人</co>起動しました!", JString.ValueOf((int)this.apdat_.save_.ints[154]));
                    TextLayout.Draw(g, titleStr, p0 + shokai_frame4 / 2, y3 + 5, COLOR_WHITE, 2);

                    apdat_.resCom_.DrawSeb(g, p0 + 59, y3 + 9 + 12 - 4, 145);

                    // Shows exactly the amount that the receive option grants in _update: slot 154
                    // times GetFriendInviteBonus.
                    int bonus = (int)this.apdat_.save_.ints[154] * this.apdat_.GetFriendInviteBonus();
                    apdat_.DrawNumImage(g, 38, bonus, p0 + 80 + 7, y3 + 12 + 9, 0, 2);
                    res.seb[RESFRIEND_SEB_GET].DrawFrame(g, p0 + 80 + 10 + 8, y3 + 11 + 9, res.img, 0, -1);
                }

                // 決定ボタンの表示
                if (this.frame_ >= PLAY_BONUS_END_FRAME)
                {
                    // Whether two buttons or one are drawn depends on save slot 115, the
                    // new-friend bonus count, not on slot 154.
                    if ((int)this.apdat_.save_.ints[115] < FriendForm.NEWFRIEND_BONUS_MAX)
                    {
                        g.SetColor(COLOR_WHITE);
                        var pos = DrawCommand(g, BririlinText.LT("受け取る"), p0 + 67, y3 + 37, 2, select_ == 0, 10, select_ == 0);
                        GameView.AddTouch(g, FormBase.COMMAND, pos[0], pos[1], pos[2], pos[3], 131072, TouchOption.Create().Margin(20, 20, 10, 10));

                        g.SetColor(COLOR_WHITE);
                        pos = DrawCommand(g, BririlinText.LT("また次回"), p0 + 139, y3 + 37, 2, select_ == 1, 10, select_ == 1);
                        GameView.AddTouch(g, FormBase.COMMAND, pos[0], pos[1], pos[2], pos[3], 131073, TouchOption.Create().Margin(20, 20, 10, 10));
                    }
                    else
                    {
                        g.SetColor(COLOR_WHITE);
                        var pos = DrawCommand(g, BririlinText.LT("了解"), 120, y3 + 37, 2, true, 10, true);
                        GameView.AddTouch(g, FormBase.COMMAND, pos[0], pos[1], pos[2], pos[3], 131072, TouchOption.Create().Margin(20, 20, 10, 10));
                    }
                }
            }
        }

        public override bool Resume()
        {
            var flag = base.Resume();
            return flag;
        }

        /// <summary>
        /// res_ is set only by the battle picker. Setting it to null after Dispose means a second
        /// Finish does not dispose it again.
        /// </summary>
        public override bool Finish()
        {
            base.Finish();
            if (res_ != null)
            {
                res_.Dispose();
            }
            res_ = null;
            return true;
        }

        /// <summary>
        /// The low 16 bits of the touch ID are masked off, so IDs within a group share one value.
        /// 131077 &amp; 0xffff0000 is 131072, and 65536001 becomes 65536000.
        /// </summary>
        public override int GetTouchValue(int type, int index)
        {
            type = (int)(type & 0xffff0000);

            switch (type)
            {
                case 131072:
                    {
                        return select_;
                    }
                // Both the 786432 and 65536000 groups read and write select2_.
                case 786432:
                    {
                        return select2_;
                    }
                case 65536000:
                    {
                        return select2_;
                    }
                default:
                    {
                        return base.GetTouchValue(type, index);
                    }
            }
        }

        public override void SetTouchValue(int type, int value)
        {
            type = (int)(type & 0xffff0000);

            switch (type)
            {
                case 131072:
                    {
                        select_ = value;
                        // On the list screens, values from FRIEND_LIST_MAX up select the footer
                        // row. A value of 5 selects the first footer command and 6 the second.
                        if (this.type_ == TYPE_FRIEND_LIST || this.type_ == TYPE_FRIEND_MATCH)
                        {
                            if (value >= FRIEND_LIST_MAX)
                            {
                                select2_ = (value - FRIEND_LIST_MAX);
                                select_ = FRIEND_LIST_MAX;
                            }
                        }
                        break;
                    }
                case 786432:
                    {
                        select2_ = value;
                        break;
                    }
                case 65536000:
                    {
                        select2_ = value;
                        break;
                    }
                default:
                    {
                        base.SetTouchValue(type, value);
                        break;
                    }
            }
        }

        /// <summary>
        /// Returns true without handling anything itself.
        /// </summary>
        public override bool OnTouchEvent(TouchEvent e)
        {
            return true;
        }

        /// <summary>
        /// Shorter overloads fill in anchor 0 and margin 1. All four overloads pass this form and
        /// loopCounter_ to AppData.DrawCommand.
        /// </summary>
        public override int[] DrawCommand(Graphics g, string str, int x, int y, bool active, bool cursor)
        {
            return this.DrawCommand(g, str, x, y, 0, active, 1, cursor);
        }

        public override int[] DrawCommand(Graphics g, string str, int x, int y, int anchor, bool active, bool cursor)
        {
            return this.DrawCommand(g, str, x, y, anchor, active, 1, cursor);
        }

        public override int[] DrawCommand(Graphics g, string str, int x, int y, int anchor, bool active, int margin, bool cursor)
        {
            return apdat_.DrawCommand(g, str, x, y, anchor, active, margin, cursor, this, loopCounter_);
        }

        public override int[] DrawCommand(Graphics g, string str, int x, int y, int w, int anchor, bool active, bool cursor)
        {
            return apdat_.DrawCommand(g, str, x, y, w, anchor, active, cursor, this, loopCounter_);
        }

        /// <summary>
        /// Takes indices into AppData.softLabels_. The value -1 leaves the third or fourth label
        /// null.
        /// </summary>
        public override void SetSoftLabel(int left, int right, int soft3 = -1, int soft4 = -1)
        {
            base.SetSoftLabel(AppData.softLabels_[left], AppData.softLabels_[right],
              (soft3 == -1) ? null : AppData.softLabels_[soft3],
              (soft4 == -1) ? null : AppData.softLabels_[soft4]);
        }

        public static void DrawLine(Graphics g, int x1, int y1, int x2, int y2, int color)
        {
            g.SetColor(color);
            g.DrawLine((float)x1, (float)y1, (float)x2, (float)y2, 1f);
        }

        /// <summary>
        /// Draws 1-pixel segments starting every 3 pixels from x1 up to x2, each from y1 to y2. For
        /// x1 0 and x2 10, segments start at 0, 3, 6 and 9.
        /// </summary>
        public static void DrawDotLine(Graphics g, int x1, int y1, int x2, int y2, int color)
        {
            g.SetColor(color);
            for (int x = x1; x < x2; x += 3)
            {
                g.DrawLine((float)x, (float)y1, (float)(x + 1), (float)y2, 1f);
            }
        }

        public static void DrawRect(Graphics g, int x, int y, int width, int height, int color)
        {
            g.SetColor(color);
            g.DrawRect((float)x, (float)y, (float)width, (float)height);
        }

        /// <summary>
        /// Draws concentric outlines, each inset by one pixel and two pixels smaller. DrawRect3
        /// adds a third outline the same way.
        /// </summary>
        public static void DrawRect2(Graphics g, int x, int y, int width, int height, int color1, int color2)
        {
            g.SetColor(color1);
            g.DrawRect((float)x, (float)y, (float)width, (float)height);
            g.SetColor(color2);
            g.DrawRect((float)(x + 1), (float)(y + 1), (float)(width - 2), (float)(height - 2));
        }

        public static void DrawRect3(Graphics g, int x, int y, int width, int height, int color1, int color2, int color3)
        {
            g.SetColor(color1);
            g.DrawRect((float)x, (float)y, (float)width, (float)height);
            g.SetColor(color2);
            g.DrawRect((float)(x + 1), (float)(y + 1), (float)(width - 2), (float)(height - 2));
            g.SetColor(color3);
            g.DrawRect((float)(x + 2), (float)(y + 2), (float)(width - 4), (float)(height - 4));
        }

        public static void FillRect(Graphics g, int x, int y, int width, int height, int color)
        {
            g.SetColor(color);
            g.FillRect((float)x, (float)y, (float)width, (float)height);
        }

        /// <summary>
        /// The outline uses width - 1 and height - 1, and the fill is inset by one pixel with width
        /// - 2 and height - 2. FillRect3 and FillRect4 repeat this with more outline layers.
        /// </summary>
        public static void FillRect2(Graphics g, int x, int y, int width, int height, int color1, int color2)
        {
            DrawRect(g, x, y, width - 1, height - 1, color1);
            FillRect(g, x + 1, y + 1, width - 2, height - 2, color2);
        }

        public static void FillRect3(Graphics g, int x, int y, int width, int height, int color1, int color2, int color3)
        {
            DrawRect(g, x, y, width - 1, height - 1, color1);
            DrawRect(g, x + 1, y + 1, width - 3, height - 3, color2);
            FillRect(g, x + 2, y + 2, width - 4, height - 4, color3);
        }

        public static void FillRect4(Graphics g, int x, int y, int width, int height, int color1, int color2, int color3, int color4)
        {
            DrawRect(g, x, y, width - 1, height - 1, color1);
            DrawRect(g, x + 1, y + 1, width - 3, height - 3, color2);
            DrawRect(g, x + 2, y + 2, width - 5, height - 5, color3);
            FillRect(g, x + 3, y + 3, width - 6, height - 6, color4);
        }

        /// <summary>
        /// Draws the outline, a second-colour line along the inner bottom and right edges, then
        /// fills the remaining inset area.
        /// </summary>
        public static void FillRectShadow(Graphics g, int x, int y, int width, int height, int color1, int color2, int color3)
        {
            DrawRect(g, x, y, width - 1, height - 1, color1);
            DrawLine(g, x + 1, y + height - 2, x + width - 2, y + height - 2, color2);
            DrawLine(g, x + width - 2, y + 1, x + width - 2, y + height - 2, color2);
            FillRect(g, x + 1, y + 1, width - 3, height - 3, color3);
        }

        /// <summary>
        /// Draws 1-pixel lines of color1 at the top and bottom and fills between them with color2.
        /// A height below 2 gives a negative middle height.
        /// </summary>
        public static void DrawObi(Graphics g, int x, int y, int width, int height, int color1, int color2)
        {
            FillRect(g, x, y, width, 1, color1);
            FillRect(g, x, y + 1, width, height - 2, color2);
            FillRect(g, x, y + height - 1, width, 1, color1);
        }

        /// <summary>
        /// Paints horizontal bands 4 pixels tall whose colour moves from the start RGB toward the
        /// end RGB. Width or height of zero or less draws nothing.
        /// </summary>
        public static void DrawGradation(Graphics g, int dx, int dy, int sx, int sy, int w, int h, int sr, int sg, int sb, int dr, int dg, int db)
        {
            if (w <= 0 || h <= 0)
            {
                return;
            }
            int x = dx;
            int y = dy;
            int bottom = dy + h;
            var step = 4;
            // The per-band step divides the colour range by h / 4 + 1, using integer division of
            // h. For h 124 that is 32 bands, so red going from 1 to 107 changes by 106 / 32 =
            // 3.3125 per band.
            double stepR = ((double)(dr - sr) / (h / step + 1.0));
            double stepG = ((double)(dg - sg) / (h / step + 1.0));
            double stepB = ((double)(db - sb) / (h / step + 1.0));
            // sy shifts the starting colour forward by whole bands. sy / step is integer division
            // before the multiply.
            double red = ((double)sr + (double)(sy / step * stepR));
            double green = ((double)sg + (double)(sy / step * stepG));
            double blue = ((double)sb + (double)(sy / step * stepB));

            // Channels are clamped to 0 to 255 before each band, because the offset and
            // accumulated steps can overshoot the end colour.
            while (y < bottom)
            {
                red = ((red > 255.0) ? 255.0 : red);
                red = ((red < 0.0) ? 0.0 : red);
                green = ((green > 255.0) ? 255.0 : green);
                green = ((green < 0.0) ? 0.0 : green);
                blue = ((blue > 255.0) ? 255.0 : blue);
                blue = ((blue < 0.0) ? 0.0 : blue);
                g.SetColor(Graphics.GetColorOfRGB((int)red, (int)green, (int)blue));
                int lineHeight = 0;
                // When sy is not a multiple of 4, the first band is only sy % 4 pixels tall, so
                // later bands line up with the shifted grid. For sy 6, the first band is 2 pixels.
                if (y == dy && sy % step != 0)
                {
                    lineHeight = sy % step;
                }
                else
                {
                    // The last band is cut to the pixels that remain, so nothing is painted below
                    // dy + h.
                    lineHeight = ((y + step > bottom) ? (bottom - y) : step);
                }
                g.FillRect((float)x, (float)y, (float)w, (float)lineHeight);
                y += lineHeight;
                red += stepR;
                green += stepG;
                blue += stepB;
            }
        }

        /// <summary>
        /// Layers are 5 pixels of color1, 1 pixel of color2 and a color3 middle, mirrored at the
        /// bottom. Each layer is drawn only once the height exceeds its threshold, so at height 13
        /// all five pieces appear. At height 6, only the two 5-pixel color1 bars are drawn, and
        /// they overlap.
        /// </summary>
        public static void DrawBonusObi(Graphics g, int x, int y, int width, int height, int color1, int color2, int color3)
        {
            if (height > 5)
            {
                FillRect(g, x, y, width, 5, color1);
            }
            if (height > 6)
            {
                FillRect(g, x, y + 5, width, 1, color2);
            }

            if (height > 12)
            {
                FillRect(g, x, y + 6, width, height - 12, color3);
            }

            if (height > 6)
            {
                FillRect(g, x, y + height - 6, width, 1, color2);
            }
            if (height > 5)
            {
                FillRect(g, x, y + height - 5, width, 5, color1);
            }
        }

        /// <summary>
        /// These overloads fill in padding 0 and anchor 1.
        /// </summary>
        public void DrawNumImage(Graphics g, int seb, long value, int x, int y)
        {
            DrawNumImage(g, seb, value, x, y, 0, 1);
        }

        public void DrawNumImage(Graphics g, int seb, long value, int x, int y, int padding)
        {
            DrawNumImage(g, seb, value, x, y, padding, 1);
        }

        /// <summary>
        /// Draws digits from resFriend_, not from AppData. The calls to apdat_.DrawNumImage
        /// elsewhere go to a separate method.
        /// </summary>
        public void DrawNumImage(Graphics g, int seb, long value, int x, int y, int padding, int anchor)
        {
            ResourceManager res = resFriend_;
            // Digit width and height come from entries 4 and 5 of sprite 0, so every digit is
            // assumed to have the same size.
            int[] size = res.seb[seb].GetSprite(0, 0);
            int imgw = size[4];
            int imgh = size[5];

            bool flg1 = false;
            // A negative value is drawn as its magnitude after a minus sign, and the sign takes
            // one extra digit width.
            if (value < 0)
            {
                flg1 = true;
                value *= -1;
            }

            long num = 1;
            long digit = 1;
            long loopValue = value;
            // Counts the digits and finds the highest power of ten. For 307, num is 3 and digit is
            // 100. A value of 0 still draws one digit.
            while ((loopValue / 10) > 0)
            {
                loopValue /= 10;
                digit *= 10;
                num += 1;
            }
            long length = num;
            if (flg1)
            {
                length += 1L;
            }
            // The total width leaves out the padding after the last digit. For 307 with width 8
            // and padding 1, that is 3 * 9 - 1 = 26.
            length = length * (imgw + padding) - padding;

            // Anchor bit 2 centres horizontally by shifting x left half the width, and bit 4
            // right-aligns by shifting it the full width. Bits 32 and 64 do the same vertically
            // using the digit height.
            if ((anchor & 2) != 0)
            {
                x -= ((int)length / 2);
            }
            else if ((anchor & 4) != 0)
            {
                x -= ((int)length);
            }
            if ((anchor & 32) != 0)
            {
                y -= (imgh / 2);
            }
            else if ((anchor & 64) != 0)
            {
                y -= (imgh);
            }

            if (flg1)
            {
                // The minus sign uses sprite frame 45 when the sprite has more than 45 frames.
                // Otherwise it is drawn as text, with a white shadow under a black dash.
                if (45 < res.seb[seb].GetMaxFrame())
                {
                    res.seb[seb].DrawFrame(g, x, y, res.img, 45, -1);
                }
                else
                {
                    g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
                    g.DrawString("-", x + 1, y + 1);
                    g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
                    g.DrawString("-", x, y);
                }
                x += (imgw + padding);
            }
            loopValue = value;
            // Each digit's value is the sprite frame index. For 307 the frames drawn are 3, 0 and
            // 7, with digit going 100, 10, 1.
            for (int i = 0; i < num; i++)
            {
                res.seb[seb].DrawFrame(g, x, y, res.img, (int)(loopValue / digit), -1);
                loopValue %= digit;
                digit /= 10;
                x += (imgw + padding);
            }
        }

        /// <summary>
        /// Both instance overloads end in the static version using this form's friendData_.
        /// </summary>
        public bririlin.unity.form.FormBase MakeErrorDialog()
        {
            return MakeErrorDialog(null, null);
        }

        public bririlin.unity.form.FormBase MakeErrorDialog(string msg, string args)
        {
            return MakeErrorDialog(msg, args, friendData_);
        }

        /// <summary>
        /// Builds an error form on the UI thread, so the worker threads can call it. Placeholders
        /// are filled first, then the result is split on '&amp;'.
        /// </summary>
        public static bririlin.unity.form.FormBase MakeErrorDialog(string msg, string args, FriendData friendData)
        {
            return (bririlin.unity.form.FormBase)(object)bririlin.unity.ui.IApplication.GetCurrentApp().RunOnUiThread(new bririlin.unity.ui.IApplication.UIMethod(() =>
            {
                // An empty or null message falls back to the default connection text. That text
                // contains '&', so it always produces an ERROR_MSG form.
                if (msg == null || StringEx.Length(msg) == 0)
                {
                    msg = BririlinText.LT("通信できませんでした。|設定を確認し時間を|おいて挑戦して下さい。&ﾌﾚﾝﾄﾞは<friend_max>人まで登録できます");
                }
                // "<friend_max>" is replaced explicitly, and args is then put into the remaining
                // placeholder when given.
                msg = StringUtil.Replace(msg, "<friend_max>", JString.ValueOf(friendData.FRIEND_MAX));
                if (args != null)
                {
                    msg = StringUtil.Replace(msg, args);
                }
                // Every '|' is removed before splitting, so it has no effect on the displayed
                // text.
                msg = StringUtil.Replace(msg, "|", string.Empty);
                // One part becomes a plain SubForm dialog. Two or more become an ERROR_MSG form
                // built from the first two parts, and any further parts are ignored.
                string[] msgs = StringUtil.Split(msg, "&");
                if (msgs.Length == 1)
                {
                    return SubForm.MakeDialog(msgs[0]);
                }
                else
                {
                    return FriendForm.MakeErrorMsgForm(msgs[0], msgs[1]);
                }
            }), true);
        }

        /// <summary>
        /// Draws a 150 by 53 card for a random friend, centred on center, and returns its bounds in
        /// the shared buffer. It returns null when the resource cannot be loaded or FriendData
        /// reports no random friend.
        /// </summary>
        public static int[] DrawRandomFriend(Graphics g, int center, int top)
        {
            LoadResource();
            FriendData friendData = MyFriend.GetInstance();
            if (resFriend_ == null || !friendData.ExistRandomFriend())
            {
                return null;
            }
            var friend = friendData.GetRandomFriend();
            var width = 150;
            var height = 53;

            // The card's left edge is center minus half the width, so center 120 gives x 45.
            var x = center - width / 2;
            var y = top;

            resFriend_.DrawSeb(g, x, y, RESFRIEND_SEB_RANDOM_BG);

            g.SetColor(Graphics.GetColorOfRGB(0xff, 0xff, 0xff));
            string name = BririlinText.LT("<0>さん", SecureString.ToString((SecureString)AppData.GetInstance().RemoveDoubleWappenPhotoGraph((string)friend.name_)));
            g.DrawString(name, center, y + 4, 2);

            FriendInfo info = GetFriendInfo(int.Parse((string)friend.friendId_));
            if (info != null && info.Rank != -1)
            {
                AppData apdat = AppData.GetInstance();

                if (info.Leader != null)
                {
                    apdat.DrawHuman(g, center - 2 - 30, y + 20 + 4 + 10, 1, 2, info.Leader, 0, 0, -1);
                }
                apdat.resGame_.DrawSebAnchor(g, center - 2, y + 20 + 4, 10, 1, 4);

                apdat.DrawNumImage(g, 83, info.Rank, center + 2, y + 20 + 4 - 1, 0, 0);
            }

            g.SetColor(Graphics.GetColorOfRGB(85, 50, 16));
            g.DrawStringBold(BririlinText.LT("申請してみる"), center, y + 37, Graphics.GetColorOfRGB(255, 246, 222), 2);

            resFriend_.seb[RESFRIEND_SEB_STUDENT].DrawFrame(g, x + 4, y + 50, resFriend_.img, 2, -1);
            resFriend_.seb[RESFRIEND_SEB_STUDENT].DrawFrame(g, x + 129, y + 50, resFriend_.img, 1, -1);
            resFriend_.seb[RESFRIEND_SEB_TRIAL].DrawFrame(g, x + 42, y - 11, resFriend_.img, 0, -1);

            // The returned bounds cover the 150 by 53 card only, not the sprites drawn above or
            // below it.
            drawRandomFriend_result[0] = x;
            drawRandomFriend_result[1] = y;
            drawRandomFriend_result[2] = width;
            drawRandomFriend_result[3] = height;


            return drawRandomFriend_result;
        }

        /// <summary>
        /// Delegates to the base class and adds nothing.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Runs on the list refresh thread. It gathers friends and applicants, skips those
        /// refreshed within 5 * 60 * 1000, and sends one batched request to the challenge table and
        /// one to the arena table. Each returned record is matched back to friends by ID and
        /// written into friendInfoList_.
        /// </summary>
        public void UpdateFriendInfo()
        {
            var now = ClockTime.GetTime();

            var friendData = this.friendData_;
            var cmn = BririlinService.GetInstance();

            // Friends come first, then applicants. An ID that appears in both lists gets two
            // request records.
            var friends = new java.util.Vector();
            for (int i = 0; i < friendData.friendList_.Size(); i++)
            {
                friends.Add(friendData.friendList_.ElementAt(i));
            }
            for (int i = 0; i < friendData.applyList_.Size(); i++)
            {
                friends.Add(friendData.applyList_.ElementAt(i));
            }
            var records = new System.Collections.Generic.List<GameDataRecord>();
            for (int i = 0; i < friends.Size(); i++)
            {
                var friend = (Friend)friends.ElementAt(i);
                var fid = JInteger.ParseInt(friend.friendId_.Get());
                var info = GetFriendInfo(fid);
                if (info != null)
                {
                    // An entry refreshed exactly 5 * 60 * 1000 ago still counts as fresh, because
                    // the comparison is <=.
                    if (now - info.Timestamp <= 5 * 60 * 1000)
                    {
                        continue;
                    }
                }
                var record = new GameDataRecord(fid, 0, true);
                record.Add("s_info");
                record.Add("rank");
                record.Add("playpoint");
                record.Add("advstg");
                records.Add(record);
            }
            // When every entry is fresh, neither request is sent.
            if (records.Count <= 0)
            {
                return;
            }
            foreach (var record in cmn.ConnectGameData("t_gamedata_chal", records.ToArray()))
            {
                // A missing record leaves any old info unchanged, including its timestamp, so it
                // is requested again next time.
                if (record == null || !record.Exist())
                {
                    continue;
                }
                // Records are matched to friends by ID with a nested scan, so the order of
                // returned records does not matter.
                for (int i = 0; i < friends.Size(); i++)
                {
                    var friend = (Friend)friends.ElementAt(i);
                    var fid = JInteger.ParseInt(friend.friendId_.Get());
                    if (record.GetFriendId() != fid)
                    {
                        continue;
                    }
                    var s_info = record.GetString("s_info");
                    // A challenge record without s_info creates no cache entry and updates
                    // nothing.
                    if (s_info == null)
                    {
                        continue;
                    }
                    var info = GetFriendInfo(fid);
                    if (info == null)
                    {
                        info = new FriendInfo(fid);
                        friendInfoList_.Add(info);
                    }
                    info.Rank = record.GetInteger("rank");
                    info.Playoint = record.GetValue("playpoint");
                    info.Stage = record.GetInteger("advstg");

                    info.Timestamp = now;

                    // The leader comes from the second '|' field of s_info. For "a|b|c", "b" goes
                    // to FromChallengeInfo. With no '|', no leader is set.
                    string[] data = s_info.Split('|');
                    string nakama = null;
                    if (1 < data.Length)
                    {
                        nakama = data[1];
                    }
                    if (nakama != null)
                    {
                        var chara = new Character(-1);
                        chara.FromChallengeInfo(nakama);
                        chara.belongTeam_ = (string)friend.name_;
                        chara.belongTeamId_ = (int)fid;
                        info.Leader = chara;
                    }
                }
            }

            // The same IDs are reused for the arena request. Each record is rebuilt with false as
            // its third argument.
            for (int i = 0; i < records.Count; i++)
            {
                records[i] = new GameDataRecord(records[i].GetFriendId(), 0, false);
                records[i].Add("friendid");
                records[i].Add("v0");
                records[i].Add("defensed");
                records[i].Add("chara_code");
                records[i].Add("plane_code");
                records[i].Add("rank");
                var info = GetFriendInfo(records[i].GetFriendId());
                // s_info is requested from the arena table only when the challenge data did not
                // give a leader.
                if (info == null || info.Leader == null)
                {
                    records[i].Add("s_info");
                }
            }

            foreach (var record in cmn.ConnectGameData("t_gamedata_arena", records.ToArray()))
            {
                if (record == null || !record.Exist())
                {
                    continue;
                }
                for (int i = 0; i < friends.Size(); i++)
                {
                    var friend = (Friend)friends.ElementAt(i);
                    var fid = JInteger.ParseInt(friend.friendId_.Get());
                    if (record.GetFriendId() != fid)
                    {
                        continue;
                    }

                    var info = GetFriendInfo(fid);
                    if (info == null)
                    {
                        info = new FriendInfo(fid);
                        friendInfoList_.Add(info);
                    }
                    info.ArenaScore_ = record.GetInteger("v0");
                    // The defensed value is multiplied by 1000 so it can be compared with
                    // ClockTime in the battle checks.
                    info.ArenaDefensed_ = record.GetValue("defensed") * 1000L;
                    info.ArenaCharaCode_ = record.GetInteger("chara_code");
                    info.ArenaPlaneCode_ = record.GetInteger("plane_code");

                    // The arena rank replaces the cached rank only when it is higher.
                    var rank = record.GetInteger("rank");
                    if (rank > info.Rank)
                    {
                        info.Rank = rank;
                    }

                    // Marks the friend as having arena data, which the list drawing and battle
                    // checks require.
                    info.ArenaExist_ = true;

                    info.Timestamp = now;

                    if (info.Leader == null)
                    {
                        var s_info = record.GetString("s_info");
                        if (s_info != null)
                        {
                            // ArenaLog.MakeMembers builds characters from the arena s_info. The
                            // first one becomes the leader when there is any.
                            var chara = game.ArenaLog.MakeMembers(record.GetString("s_info"), (string)friend.name_, fid);
                            if (chara.Length > 0)
                            {
                                info.Leader = chara[0];
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes one friend from the challenge table only, using a shorter 3 * 60 * 1000 cache
        /// window. The search thread calls it before opening the apply screen.
        /// </summary>
        public static void UpdateFriendInfo(Friend friend)
        {
            var now = ClockTime.GetTime();

            // A null friend, or a null or empty ID, returns without a request.
            if (friend == null || friend.friendId_ == null || friend.friendId_.Length() == 0)
            {
                return;
            }
            // A non-numeric ID throws here. On the search path, that exception reaches the
            // thread's error dialog.
            var fid = int.Parse((string)friend.friendId_);

            var cmn = BririlinService.GetInstance();

            var info = GetFriendInfo(fid);
            if (info != null)
            {
                if (now - info.Timestamp <= 3 * 60 * 1000)
                {
                    return;
                }
            }

            var record = new GameDataRecord(fid, 0, true);
            record.Add("s_info");
            record.Add("rank");
            record.Add("playpoint");
            record.Add("advstg");
            // The single-record ConnectGameData overload is used, and its result replaces the
            // request record.
            record = cmn.ConnectGameData("t_gamedata_chal", record);
            if (record == null || !record.Exist())
            {
                return;
            }

            string s_info = record.GetString("s_info");
            if (s_info == null)
            {
                return;
            }

            // A cache entry is created only after a record with s_info arrives.
            if (info == null)
            {
                info = new FriendInfo(fid);
                friendInfoList_.Add(info);
            }
            info.Rank = record.GetInteger("rank");
            info.Playoint = record.GetValue("playpoint");
            info.Stage = record.GetInteger("advstg");

            info.Timestamp = now;

            // Same leader parsing as the batch version: the second '|' field of s_info.
            string[] data = s_info.Split('|');
            string nakama = null;
            if (1 < data.Length)
            {
                nakama = data[1];
            }
            if (nakama != null)
            {
                var chara = new Character(-1);
                chara.FromChallengeInfo(nakama);
                chara.belongTeam_ = (string)friend.name_;
                chara.belongTeamId_ = (int)fid;
                info.Leader = chara;
            }
        }

        /// <summary>
        /// Linear search that returns the first entry with a matching ID, or null when there is
        /// none.
        /// </summary>
        public static FriendInfo GetFriendInfo(int friendId)
        {
            for (var i = 0; i < friendInfoList_.Count; i++)
            {
                var info = friendInfoList_[i];
                if (info.FriendId == friendId)
                {
                    return info;
                }
            }
            return null;
        }
    }
}
