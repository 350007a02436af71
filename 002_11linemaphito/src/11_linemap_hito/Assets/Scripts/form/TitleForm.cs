/*
 * Runs the title screen. Init loads the shared title resources, applies the saved sound levels,
 * builds a demo fighter for a two-phase intro animation, and starts a helper thread that swaps the
 * logo music for the title music. Each frame, Update handles any finished dialog, then _update
 * advances the intro, reacts to menu, ranking and data-migration input, and picks up the result of
 * the worker thread. ThreadStart hands a job to Run through thMode_, thArguments_ and thState_.
 * Run publishes thResult_ and thState_ only while it is still the current thread_, and _update
 * consumes that result once before resetting the state to THSTATE_NONE. Draw composes the
 * background (through offscreen_ or DynamicRender), the fighter, the logo and whichever overlay
 * fits state_, the migration status and the worker state.
 */
namespace form
{
    using java.io;
    using java.lang;
    using java.util;
    using bririlin.unity.form;
    using bririlin.unity.graph;
    using bririlin.unity.graphics;
    using bririlin.unity.io;
    using bririlin.unity.m3d4.util3d;
    using bririlin.unity.surface;
    using bririlin.unity.ui;
    using bririlin.unity.util;
    using kfw.panel;
    using main;
    using System;
    using System.Collections.Generic;
    using system;
    using system.billing;
    using system.friend;
    using system.friend.ui;
    using system.form;
    using system.panel;
    using FormBase = bririlin.unity.surface.FormBase;

    public class TitleForm : MyFormBase, JRunnable
    {
        /// <summary>
        /// One of the STATE_* values. It also indexes softLabels_ in SetSoftlabel, so it has to
        /// stay within 0..2. ChangeState sets it and restarts frame_.
        /// </summary>
        private int state_;
        private int selMenu_;
        /// <summary>
        /// Ordered MENU_* ids that are shown in the bottom menu. selMenu_ is a position in this
        /// array, not a MENU_* id, so menus_[selMenu_] gives the id.
        /// </summary>
        private int[] menus_;
        private const int STATE_MENU = 0;
        private const int STATE_CLOSE = 1;
        private const int STATE_MIGRATION = 2;
        /// <summary>
        /// Counts consecutive active frames with the pound key held. Past 80 frames, _update pushes
        /// SpForm. Any frame without the key resets it to zero.
        /// </summary>
        private int POUND_PRESS_CNT = 0;
        /// <summary>
        /// Save slot used for loading and new games, read from system data in Init. It is added to
        /// SystemData.I_SAVE_DATA_EXIST_0 to find that slot's existence flag.
        /// </summary>
        private int selectSave_;
        private int currentSave_;
        private int count_;
        private bool skip_;
        /// <summary>
        /// Horizontal camera position. _update eases it toward the fighter's x minus 120 and only
        /// moves it forward. The background layers, shadow, fighter and vapour are drawn shifted by
        /// it.
        /// </summary>
        private float camX_;
        private int logoFrame_;
        /// <summary>
        /// Vertical position of the logo. int.MaxValue means the logo is not drawn yet, and it
        /// stays so until intro phase 1 passes frame 7.
        /// </summary>
        private int logoY_;
        /// <summary>
        /// Intro phase. 0 shows the small, distant fighter and 1 the full-size fly-by with the logo
        /// drop.
        /// </summary>
        private int mode_;
        private int frame_;
        /// <summary>
        /// Frames since the current intro phase began. Value 1 triggers each phase's one-time
        /// fighter setup.
        /// </summary>
        private int titleFrame_;
        private bool showMenu_;
        private bool showTitle_;
        /// <summary>
        /// Drives auto-hiding of the menu. Init sets it to -95, and it hides the menu and title at
        /// 114. Most user actions reset it to 0, so the menu stays up while the user is busy.
        /// </summary>
        private int showMenuFrame_;
        private global::game.Fighter fighter_;
        /// <summary>
        /// Set by the BGM thread when it switches to the title music. It lets intro phase 0 end at
        /// frame 65 instead of 75, so the fly-by lines up with the music change.
        /// </summary>
        private bool planeGo_;
        /// <summary>
        /// Time in milliseconds when the logo music started. The BGM thread forces the switch to
        /// title music 3400 ms after it.
        /// </summary>
        private long bgmTime_;
        private JThread thBGM_;
        public bool isNewGame_;
        public data.Character playerChara_;
        /// <summary>
        /// Rank gain per ranking kind since the last time the title was shown. Index 0 follows
        /// S_RANK_1 and index 1 follows S_RANK_2, and only positive values are displayed.
        /// </summary>
        private int[] rankingUp_;
        /// <summary>
        /// Kinds of ranking present (0 or 1), in display order. rankTexts_ is parallel to it and
        /// holds label, rank text and gain text for each row.
        /// </summary>
        private List<int> rankList_;
        private List<string[]> rankTexts_;

        /// <summary>
        /// The constructor only allocates the ranking containers. All other state is set in Init,
        /// so a TitleForm is not usable before Init runs.
        /// </summary>
        public TitleForm() : base(1)
        {
            this.rankingUp_ = new int[3];
            this.rankList_ = new List<int>();
            this.rankTexts_ = new List<string[]>();
        }

        /// <summary>
        /// Soft-label ids per state_ row as {left, right}. SetSoftlabel also reads optional third
        /// and fourth entries, which these rows do not have, so those come out as -1.
        /// </summary>
        private static readonly int[][] softLabels_ = new int[][]
        {
            new int[] { 11, 2 },
            new int[] { 0, 0 },
            new int[] { 0, 3 }
        };

        private const int MENU_START = 0;
        private const int MENU_FRIEND = 1;
        private const int MENU_RANKING = 2;
        private const int MENU_DATA = 3;
        private const int MENU_END = 4;

        /// <summary>
        /// Menu captions indexed by MENU_* id, so the order here must match MENU_START..MENU_DATA.
        /// The MENU_RANKING caption depends on the trial build flag.
        /// </summary>
        private static readonly String[] TITLENAMES = new String[]
        {
            "スタート",
            "フレンド",
            bririlin.common.cfg.Config.TRIAL_VERSION ? "正式版へ" : "Netﾗﾝｷﾝｸﾞ",
            "ﾃﾞｰﾀ移行",
        };

        /// <summary>
        /// Jobs the worker thread can run. THSTATE_* is its lifecycle: NONE when idle, RUN while
        /// working, and SUCCEED or FAILURE until _update has handled the outcome.
        /// </summary>
        private const int THMODE_GAME = 0;
        private const int THMODE_MIG_START = 1;
        private const int THMODE_MIG_READ = 2;
        private const int THMODE_MIG_CANCEL = 3;
        private const int THMODE_MIG_STATE = 4;
        private const int THSTATE_NONE = -1;
        private const int THSTATE_RUN = 0;
        private const int THSTATE_SUCCEED = 1;
        private const int THSTATE_FAILURE = 2;

        /// <summary>
        /// The current worker thread. Run's finally clears it when that same thread ends. If a
        /// newer thread replaced it, the old thread's outcome is dropped by the identity checks in
        /// Run.
        /// </summary>
        JThread thread_;
        int thMode_;
        int thState_;
        /// <summary>
        /// Input for the worker job, either a migration id or a data code string. Its result is
        /// stored in thResult_ and is a string, an int or a byte[][] depending on thMode_.
        /// </summary>
        Object thArguments_;
        Object thResult_;
        Exception thException_;

        /// <summary>
        /// Created once in Init and reused. _update polls its result_ every frame to learn when the
        /// player confirmed a new game.
        /// </summary>
        SubForm newGameDialog_;
        /// <summary>
        /// Offscreen buffer that renders the background through DynamicRender. Draw blits its image
        /// when it exists and otherwise calls DynamicRender directly.
        /// </summary>
        bririlin.unity.graphics.Offscreen offscreen_;

        /// <summary>
        /// Set once the save has been swapped with its backup. After a later load failure it stops
        /// a second restore offer.
        /// </summary>
        bool restoreTry_;
        int migrationSelect_;
        /// <summary>
        /// Time of the last migration-state poll. 0 means not yet started, and _update then stamps
        /// the current time so the first poll comes 10 s later.
        /// </summary>
        private long migrationCheckTime_;
        private string version_;

        public override string ToString()
        {
            return "TitleForm:" + state_;
        }

        /// <summary>
        /// Prepares the title scene. It loads resources only if needed, sets the sound levels,
        /// builds the demo fighter and starts the music thread. It picks the menu entries by friend
        /// registration and computes ranking gains, writing the current ranks back as the new
        /// baseline.
        /// </summary>
        public override bool Init()
        {
            // The base form must be initialised first, because canvas_ and apdat_ are used just
            // below.
            base.Init();
            canvas_.SetBackground(Graphics.GetColorOfRGB(255, 255, 255));

            // The title resource set is kept on apdat_. Finish disposes it and sets it to null, so
            // entering the title again reloads it here.
            if (apdat_.resTitle_ == null)
            {
                apdat_.resTitle_ = new bririlin.unity.ui.ResourceManager();
                apdat_.resTitle_.Load(RecordStore.ReadRecord(1, 20), 3);
            }

            ChangeState(STATE_MENU);
            apdat_.save_ = null;
            selMenu_ = 0;
            // Both values start from the stored selected slot. selectSave_ is the one later used
            // to load or create a game.
            selectSave_ = apdat_.sysSave_.ints[SystemData.I_SELECT_SAVE];
            currentSave_ = apdat_.sysSave_.ints[SystemData.I_SELECT_SAVE];

            SoundPlayer sp = SoundPlayer.GetInstance();
            // Stored levels are multiplied by 51, so level 3 gives a volume of 153. A stored level
            // of 0 also mutes that channel.
            sp.SetVolume(SoundPlayer.AUDIO_SND, apdat_.sysSave_.ints[SystemData.I_SND_VOL] * 51);
            sp.SetMute(SoundPlayer.AUDIO_SND, apdat_.sysSave_.ints[SystemData.I_SND_VOL]  == 0);
            sp.SetVolume(SoundPlayer.AUDIO_WAV, apdat_.sysSave_.ints[SystemData.I_WAV_VOL] * 51);
            sp.SetMute(SoundPlayer.AUDIO_WAV, apdat_.sysSave_.ints[SystemData.I_WAV_VOL]  == 0);

            POUND_PRESS_CNT = 0;
            // Builds a fresh Character for every source entry, then lets AdjustDataList filter or
            // reorder them for the S_FIELD spec before the demo pilot is picked.
            apdat_.characters_ = new data.Character[apdat_.characterSource_.Length];
            for (int i = 0; i < apdat_.characterSource_.Length; i++)
            {
                apdat_.characters_[i] = new data.Character(i, apdat_.characterSource_[i]);
            }
            apdat_.characters_ = (data.Character[])apdat_.AdjustDataList(apdat_.characters_, data.IDataSpec.S_FIELD);

            data.Character chara = null;
            Vector<object> sub = new Vector<object>();
            // Collects the TYPE_RARWA characters as candidates for the demo pilot and clears their
            // body and wing emblems. One is picked at random, and if there are none the fighter
            // gets a null character.
            for (int i = 0; i < apdat_.characters_.Length; i++)
            {
                data.Character c = apdat_.characters_[i];
                if (c == null) continue;
                if (c.type_ != data.CharacterData.TYPE_RARWA) continue;
                sub.AddElement(c);
                c.bodyEmbelm_ = -1;
                c.wingEmbelm_ = -1;
            }
            if (sub.Size() > 0)
            {
                chara = (data.Character)sub.ElementAt(Util.Random(sub.Size()));
            }

            count_ = 0;
            camX_ = 0F;
            skip_ = false;

            showMenu_ = true;
            showTitle_ = true;
            // While negative, this counter advances even when the form is not active (see
            // _update). The menu therefore stays up for 95 + 114 frames after entry before
            // auto-hiding.
            showMenuFrame_ = -95;

            logoFrame_ = 0;
            // Hides the logo until intro phase 1 starts dropping it.
            logoY_ = int.MaxValue;

            mode_ = 0;
            frame_ = 0;
            titleFrame_ = 0;
            planeGo_ = false;
            thState_ = THSTATE_NONE;
            restoreTry_ = false;

            version_ = "ver" + bririlin.common.cfg.Config.MAJOR_REVISION + "." + StringUtil.FormatString(JString.ValueOf(bririlin.common.cfg.Config.MINOR_REVISION), 2, '0');

            newGameDialog_ = new SubForm(form.StateDecls.MEN_NEWGAME_DIALOG);

            {
                // The demo scene uses fresh fighter and airplane lists on apdat_. The fighter must
                // be in apdat_.fighters_ for UpdateAirplaneImages, UpdateVapour and the z-sort
                // drawing in Draw to include it.
                apdat_.fighters_ = new Vector<object>();
                apdat_.airplanes_ = new Vector<object>();
                apdat_.salvageAirplanes_ = new Vector<object>();

                data.AirplaneData ad = apdat_.airplaneData_[5];
                game.Airplane a = new game.Airplane();

                // Airplane data 5 is reset with NewGame before the airplane is built from it, so
                // the demo plane starts from its new-game state.
                ad.NewGame();
                a.Init(ad);
                apdat_.airplanes_.AddElement(a);

                fighter_ = new game.Fighter();
                fighter_.Init(1, a, 1, chara, 0, 100, 100, false, 0);
                fighter_.SetPosition(6F * game.CreatureData.M, 0F * game.CreatureData.M, 0F * game.CreatureData.M);
                fighter_.SetVapour(true);
                apdat_.fighters_.AddElement(fighter_);

                apdat_.UpdateAirplaneImages(apdat_.fighters_, true);
                // The BGM channel loop setting is set to 0 before the logo music starts. The BGM
                // thread then decides when to switch to the title music.
                apdat_.resSound_.sound[AppData.SND_BGM].SetLoop(0);
                apdat_.PlayBgm(AppData.BGM_LOGO);
                // Timestamp read by the BGM thread to force the music switch after 3400 ms.
                bgmTime_ = JSystem.CurrentTimeMillis();

                // The BGM thread runs this form's Run method, which tells it apart from the worker
                // by comparing the current thread with thBGM_.
                thBGM_ = new JThread(this);
                thBGM_.Start();
            }

            SetSoftlabel();

            MyFriend mf = MyFriend.GetInstance();

            // The friend entry is offered only when a friend is registered, which makes menus_
            // three or two entries long. Selection indexes wrap on menus_.Length, so both sizes
            // work.
            if (mf.CheckRegistFriend())
            {
                menus_ = new int[] { MENU_START, MENU_FRIEND, MENU_DATA };
            }
            else
            {
                menus_ = new int[] { MENU_START, MENU_DATA };
            }

            // DynamicRender becomes the offscreen's draw callback and GetLayoutMethod gives its
            // size and format.
            offscreen_ = Offscreen.CreateOffscreen(DynamicRender, null, GetLayoutMethod);

            // Rank strings are slash-separated with the rank in the first field. The gain is the
            // previous rank minus the current one: stored 120 last time and 100 now gives +20. The
            // previous value is then overwritten, so the next visit compares against this one.
            Util.ArrayInit(rankingUp_, 0);
            if (apdat_.sysSave_.strs[SystemData.S_RANK_1].Length() > 0)
            {
                // With no previous string no gain is computed and the entry stays 0. The current
                // rank still becomes the baseline below.
                if (apdat_.sysSave_.strs[SystemData.S_TRANK_1].Length() > 0)
                {
                    String[] strPos = apdat_.sysSave_.strs[SystemData.S_RANK_1].ToString().Split('/');
                    String[] strTPos = apdat_.sysSave_.strs[SystemData.S_TRANK_1].ToString().Split('/');
                    rankingUp_[0] = int.Parse(strTPos[0]) - int.Parse(strPos[0]);
                }
                apdat_.sysSave_.strs[SystemData.S_TRANK_1] = apdat_.sysSave_.strs[SystemData.S_RANK_1].ToString();
            }
            if (apdat_.sysSave_.strs[SystemData.S_RANK_2].Length() > 0)
            {
                if (apdat_.sysSave_.strs[SystemData.S_TRANK_2].Length() > 0)
                {
                    String[] strPos = apdat_.sysSave_.strs[SystemData.S_RANK_2].ToString().Split('/');
                    String[] strTPos = apdat_.sysSave_.strs[SystemData.S_TRANK_2].ToString().Split('/');
                    rankingUp_[1] = int.Parse(strTPos[0]) - int.Parse(strPos[0]);
                }
                apdat_.sysSave_.strs[SystemData.S_TRANK_2] = apdat_.sysSave_.strs[SystemData.S_RANK_2].ToString();
            }

            // Persists the updated baselines, so a gain is shown only on the first title visit
            // after a rank change.
            apdat_.SaveSystem();

            // Rebuilds the ranking rows from scratch. A row exists only for a non-empty rank
            // string, and its third text is "+gain" only when the gain is positive, otherwise
            // empty.
            rankList_.Clear();
            rankTexts_.Clear();
            if (apdat_.sysSave_.strs[SystemData.S_RANK_1].Length() > 0)
            {
                rankList_.Add(0);
            }
            if (apdat_.sysSave_.strs[SystemData.S_RANK_2].Length() > 0)
            {
                rankList_.Add(1);
            }

            for (int i = 0; i < rankList_.Count; i++)
            {
                int n = rankList_[i];
                if (n == 0)
                {
                    String [] strPos = apdat_.sysSave_.strs[SystemData.S_RANK_1].ToString().Split('/');
                    rankTexts_.Add(new string[] { LT("ﾌﾟﾚｲﾎﾟｲﾝﾄ").ToString(), LT("<0>位", strPos[0]).ToString(), (rankingUp_[n] > 0 ? "+" + rankingUp_[n] : string.Empty).ToString() });
                }
                else
                {
                    String [] strPos = apdat_.sysSave_.strs[SystemData.S_RANK_2].ToString().Split('/');
                    rankTexts_.Add(new string[] { LT("新大陸").ToString(), LT("<0>位", strPos[0]).ToString(), (rankingUp_[n] > 0 ? "+" + rankingUp_[n] : string.Empty).ToString() });
                }
            }

            return true;
        }

        /// <summary>
        /// Renders the background band. It draws the black sky, a tiled top strip and a ground
        /// strip drawn one scanline at a time with a growing scroll factor for depth. Then come
        /// several scenery layers offset by camX_, some moved by loopCounter_ and animated by
        /// frame_, and finally the fighter's shadow. It always returns true.
        /// </summary>
        private bool DynamicRender(Graphics g, bririlin.unity.graphics.Offscreen offscreen)
        {
            int ax = 0;
            int scale;

            // Ground line used for the shadow. It matches the baseline Draw passes to
            // fighter_.Render.
            int bottom = view_.GetGameHeight() - 28;

            // When drawing into the offscreen it is cleared to opaque black first. When called
            // from Draw with null the target was already cleared.
            if (offscreen != null)
            {
                offscreen.Clear(0, 0, 0, 255);
            }

            int backH = view_.GetGameHeight() - 60;

            g.SetColor(0, 0, 0);
            g.FillRect(0F, 0F, view_.GetGameWidth(), backH);

            // Repeats sprite set 7 across the full width, stepping by its sprite width.
            int seb9W = apdat_.resTitle_.seb[7].GetSprite(0, 0)[data.SpriteManager.W];
            for (int x = 0; x < view_.GetGameWidth(); x += seb9W)
            {
                apdat_.resTitle_.DrawSeb(g, x, 0, 7);
            }

            int[] meta = apdat_.resTitle_.seb[5].GetSprite(0, 0);
            int img = meta[data.SpriteManager.IMG];
            Image image = apdat_.resTitle_.img[img];
            const int iw = 44;
            int ih = meta[data.SpriteManager.H];

            // Each ground scanline gets a scroll factor from Graph.Easing of its row, so lower
            // rows move faster. The offset is wrapped into (-44, 0] and the 44-pixel tile is
            // repeated to x 240. With camX_ 100 and a factor of 50: -50, then -50 % 44 = -6, so
            // tiles start at -6.
            int onceW = 1;
            for (int y = 0; y < ih; y += onceW)
            {
                scale = Graph.Easing(1, 100, 60, y, -20);
                ax = 0 - (int)camX_ * scale / 100;
                ax = ax % iw;
                if (ax > 0)
                {
                    ax -= iw;
                }

                // The last scanline is clipped so the source rectangle never goes below the image
                // height ih.
                int onceH = onceW;
                if (y + onceH > ih)
                {
                    onceH = ih - y;
                }
                for (; ax < 240; ax += iw)
                {
                    g.DrawImage(image, ax, backH + y, 0, y, iw, onceH);
                }
            }

            ax = (int)-camX_;

            float scaleS = 0.5f;
            // Each layer scrolls by the easing factor of its own depth. The modulo-500 terms wrap
            // the near layers so they keep reappearing. loopCounter_ terms add a drift independent
            // of the camera, and frame_ / n % 2 alternates two animation frames.
            apdat_.resTitle_.DrawSeb(g, 120 + ((int)(ax * scaleS / 100 - 250) % 500 + 250), backH, 3);

            scale = Graph.Easing(1, 100, 60, 1, -20);
            apdat_.resTitle_.DrawSeb(g, 60 + (ax * scale / 100 - 250) % 500 + 250, backH + 1, 4);

            scale = Graph.Easing(1, 100, 60, 5, -20);
            apdat_.resTitle_.DrawSeb(g, 140 + ((ax - loopCounter_ * 3) * scale / 100), backH + 5, 6, frame_ / 10 % 2);

            scale = Graph.Easing(1, 100, 60, 10, -20);
            apdat_.resTitle_.DrawSeb(g, 60 + ((ax + loopCounter_ / 2) * scale / 100), backH + 10, 9, frame_ / 14 % 2);

            scale = Graph.Easing(1, 100, 60, 12, -20);
            // This layer bobs vertically by a sine of frame_ of amplitude 2.
            apdat_.resTitle_.DrawSeb(g, 220 + (ax * scale / 100), backH + 12 - (40 + AppData.RoundFloat(FastMath.Sin(frame_ * 10) * 2F)), 10);

            scale = Graph.Easing(1, 100, 60, 13, -20);
            apdat_.resTitle_.DrawSeb(g, -1100 + ((ax + loopCounter_ * 50) * scale / 100), backH + 13 - (60 - frame_ / 4 % 2), 11, frame_ / 4 % 2);

            // The shadow is drawn only when the fighter is full size and low. Its alpha comes from
            // Graph.Easing of height minus 50, so it fades as the fighter climbs. x is adjusted by
            // the fighter's render rect so the shadow sits under the plane.
            if (fighter_.scale_ >= 100 && fighter_.h_ <= 80F)
            {
                int[] rect = fighter_.GetRenderRect();
                int x = (int)(fighter_.x_ - camX_);
                x = x - rect[0] + rect[2] * 5 / 100;
                int y = bottom + 2;
                {
                    int alpha = Graph.Easing(255, 0, 30, (int)fighter_.h_ - 50, 0);
                    g.SetRenderMode(Graphics.MODE_ALPHABLEND, alpha, 255 - alpha);
                    apdat_.resTitle_.DrawSeb(g, x, y, 8, frame_ % 2);
                    g.SetRenderMode();
                }
            }

            return true;
        }

        /// <summary>
        /// Offscreen layout: the full game view size, RGB565 and nearest-neighbour filtering.
        /// </summary>
        private void GetLayoutMethod(out int width, out int height, out bririlin.unity.ui.Image.Format format, out bririlin.unity.ui.Image.Filter filterMode)
        {
            width = view_.GetGameWidth();
            height = view_.GetGameHeight();
            format = bririlin.unity.ui.Image.Format.RGB565;
            filterMode = bririlin.unity.ui.Image.Filter.Nearest;
        }

        /// <summary>
        /// Returns the required experience for a level at a given rank. The table row is P_PARAM_UP
        /// + rank * 3, and the value is formatted to width 4.
        /// </summary>
        String GetExp(int level, int rank)
        {
            int req = data.CreatureData.GetValueFromRank(data.CreatureData.E_REQUIRE_LEVEL, data.CreatureData.P_PARAM_UP + rank * 3, level);
            return MyFormBase.Format(req, 4).ToString();
        }

        /// <summary>
        /// Handles the result of the dialog that just closed, then runs _update, then refreshes
        /// soft labels so they reflect any state change made this frame. dialog_ is cleared in
        /// every branch, so each result is handled once.
        /// </summary>
        public override bool Update()
        {
            base.Update();

            if (dialog_ != null)
            {
                // Debug time dialog: value1_ hours are added to the debug rest time, 2 giving
                // 7,200,000 ms. The last-play time is reset and the form closes into the game.
                if (dialog_.type_ == form.StateDecls.MEN_DBG_TIME)
                {
                    if (dialog_.result_ != MyDialog.NONE)
                    {
                        apdat_.save_.lngs[SaveData.L_DEBUG_RESTTIME] += dialog_.value1_ * 3600000L;
                        apdat_.save_.lngs[SaveData.L_FREE_TIME_LAST_PLAY] = AppData.GetTimeMillis();
                        ChangeState(STATE_CLOSE);
                    }
                    dialog_ = null;
                }
                else if (dialog_.dialogId_ == form.DialogDecls.TITLE_RESTORE_CONFIRM)
                {
                    // Restore from backup: both records are read before either is written, so the
                    // main save and backup swap using their original contents. An unreadable
                    // record counts as absent, and only non-empty data is written.
                    if (dialog_.result_ == MyDialog.BUTTON_POSITIVE)
                    {
                        byte[] saveThis, saveBackup;
                        try
                        {
                            saveThis = RecordStore.ReadRecord(0, SaveData.RECORD_FILE);
                        }
                        catch (IllegalFileException)
                        {
                            saveThis = null;
                        }
                        try
                        {
                            saveBackup = RecordStore.ReadRecord(0, SaveData.RECORD_BACKUP);
                        }
                        catch (IllegalFileException)
                        {
                            saveBackup = null;
                        }
                        if (saveBackup != null)
                        {
                            if (saveBackup.Length > 0)
                            {
                                RecordStore.WriteRecord(0, SaveData.RECORD_FILE, saveBackup);
                            }
                        }
                        if (saveThis != null)
                        {
                            if (saveThis.Length > 0)
                            {
                                RecordStore.WriteRecord(0, SaveData.RECORD_BACKUP, saveThis);
                            }
                        }
                        // Marks the restore as tried before retrying the load, so a second failure
                        // shows a plain message instead of another restore offer.
                        restoreTry_ = true;
                        ContinueGame();
                    }
                    dialog_ = null;
                }
                else if (dialog_.dialogId_ == form.DialogDecls.TITLE_MIGRATION_CONFIRM)
                {
                    // Cancelling a pending migration sends the stored migration id to the server
                    // on the worker thread. The outcome comes back in _update as a new migration
                    // status.
                    if (dialog_.result_ == MyDialog.BUTTON_POSITIVE)
                    {
                        dialog_ = null;
                        ThreadStart(THMODE_MIG_CANCEL, apdat_.sysSave_.strs[SystemData.S_MEG_ID].ToString());
                    }
                    dialog_ = null;
                }
            }

            bool update = _update();
            SetSoftlabel();

            return update;
        }

        /// <summary>
        /// Per-frame logic. It advances counters and the intro animation and moves the camera. It
        /// then handles a finished worker job, a confirmed new game, the hidden pound-key shortcut,
        /// menu auto-hide, and the input of the current state. While a foreground worker job runs,
        /// everything after the camera step is skipped.
        /// </summary>
        private bool _update()
        {
            frame_++;
            loopCounter_++;
            titleFrame_++;

            // Intro phase 0: on its first frame the fighter is shrunk to 20% far in the
            // background, facing direction 1 and moving slowly. Its rotation is eased over 40
            // frames.
            if (mode_ == 0)
            {
                if (titleFrame_ == 1)
                {
                    fighter_.scale_ = 20;
                    fighter_.SetPosition(26F * game.CreatureData.M, 0F * game.CreatureData.M, 10F * game.CreatureData.M);
                    fighter_.SetDirection(1);
                    fighter_.speed_ = 0.5F * game.CreatureData.M;
                }

                fighter_.rotate_ = Graph.Easing(fighter_.GetBaseRotate() - 25, fighter_.GetBaseRotate() + 45, 40, titleFrame_, -80);

                // Phase 0 lasts 75 frames, or only 65 once the BGM thread has set planeGo_.
                if (titleFrame_ >= 75 || (titleFrame_ >= 65 && planeGo_))
                {
                    mode_ = 1;
                    titleFrame_ = 0;
                }
            }
            else if (mode_ == 1)
            {
                // Intro phase 1: the fighter is reset to full size, starts at -10 m facing
                // direction 0 with speed 3 m per step, and gets a shadow.
                if (titleFrame_ == 1)
                {
                    fighter_.scale_ = 100;
                    fighter_.SetPosition(-10F * game.CreatureData.M, 0F * game.CreatureData.M, 32F * game.CreatureData.M);
                    fighter_.SetDirection(0);
                    fighter_.speed_ = 3F * game.CreatureData.M;
                    fighter_.shadow_ = true;
                }

                fighter_.rotate_ = Graph.Easing(fighter_.GetBaseRotate() + 40, fighter_.GetBaseRotate(), 43, titleFrame_, 80);

                // From frame 8 the logo drops from -150 to 20 over 25 frames, then bobs 5 pixels
                // around 20 with a sine whose angle advances 3 per frame and wraps at 360. At
                // titleFrame_ 40, shift is 33, 8 frames into the bob, so the angle is 24.
                if (titleFrame_ > 7)
                {
                    int shift = titleFrame_ - 7;
                    logoY_ = Graph.Easing(-150, 20, 25, shift, 90);
                    if (shift > 25)
                    {
                        logoY_ = AppData.RoundFloat(20F + FastMath.Sin((shift - 25) * 3 % 360) * 5F);
                    }
                }

                // After frame 40 the fighter's height drifts by a small sine each frame, which
                // gives a gentle floating motion.
                if (titleFrame_ > 40)
                {
                    int ctr = titleFrame_ - 40;
                    fighter_.h_ = fighter_.h_ + FastMath.Sin(ctr * 5 % 360) * 0.5F;
                }
            }

            fighter_.Update();
            apdat_.UpdateVapour();

            // The camera target keeps the fighter 120 pixels from the left edge. The camera closes
            // half the gap each frame and only moves forward: from 0 with target 200 it goes 100,
            // then 150, then 175.
            int tcamX = (int)fighter_.x_ - 120;

            if (fighter_.scale_ >= 100 && camX_ < tcamX)
            {
                camX_ += ((float)tcamX - camX_) / 2F;
            }

            // Worker handling. A running foreground job blocks the rest of the frame, but a
            // background MIG_STATE poll lets the menu keep working. A finished job is handled
            // once, the finally block returns the state to THSTATE_NONE, and the frame ends.
            if (thState_ != THSTATE_NONE)
            {
                if (thState_ == THSTATE_RUN)
                {
                    if ((thMode_ == THMODE_MIG_STATE) == false)
                    {
                        return true;
                    }
                }
                else
                {
                    try
                    {
                        if (thState_ == THSTATE_SUCCEED)
                        {
                            if (thMode_ == THMODE_GAME)
                            {
                                // In debug builds a loaded game first asks for extra debug time.
                                // Update applies it and then closes to the game.
                                if (IsDebugTime() && !isNewGame_)
                                {
                                    dialog_ = new SubForm(form.StateDecls.MEN_DBG_TIME);
                                    return Push(dialog_);
                                }
                                // STATE_CLOSE starts the fade in Draw and the switch to GameForm
                                // after 12 frames.
                                ChangeState(STATE_CLOSE);
                            }
                            else if (thMode_ == THMODE_MIG_START)
                            {
                                // Sending data succeeded: the server's result is stored as the
                                // migration id and the status becomes MIG_START. The code panel
                                // and back label then appear from the saved status.
                                showMenuFrame_ = 0;
                                apdat_.sysSave_.ints[SystemData.I_SHOW_MIGRATION] = AppData.MIG_START;
                                apdat_.sysSave_.strs[SystemData.S_MEG_ID] = (string)thResult_;
                                apdat_.SaveSystem();
                                ChangeState(STATE_MENU);
                            }
                            else if (thMode_ == THMODE_MIG_READ)
                            {
                                // Received data holds records 0 and 1 in the order MIG_START wrote
                                // them. They replace the local records, system data is reloaded,
                                // the user is told, music and the BGM thread are stopped, and the
                                // app reboots into the boot form flagged as a migration reboot.
                                byte[][] data = (byte[][])thResult_;

                                RecordStore.WriteRecord(0, 0, data[0]);
                                RecordStore.WriteRecord(0, 1, data[1]);
                                apdat_.LoadSystem(null);

                                bririlin.unity.ui.Dialog d = new bririlin.unity.ui.Dialog(0, LT("完了"));
                                d.SetText(LT("データの移行が完了しました。\nアプリを再起動します"));
                                d.Show();

                                try
                                {
                                    if (thBGM_ != null)
                                    {
                                        thBGM_.Interrupt();
                                    }
                                }
                                catch (Exception )
                                {
                                }
                                apdat_.resSound_.sound[AppData.SND_BGM].Stop();
                                BririlinService.GetInstance().Reboot();

                                apdat_.PlayBgm(AppData.BGM_QUIET);
                                apdat_.frmBoot_.migrationReboot_ = true;
                                return formMan_.ChangeCurrentForm(apdat_.frmBoot_);
                            }
                            else if (thMode_ == THMODE_MIG_CANCEL || thMode_ == THMODE_MIG_STATE)
                            {
                                // Cancel and the periodic state poll both return the server's
                                // migration status as an int. It is saved only when it changed, so
                                // regular polling does not write system data each time.
                                if (thMode_ == THMODE_MIG_CANCEL)
                                {
                                    showMenuFrame_ = 0;
                                }
                                int value = (int)thResult_;

                                if (value != apdat_.sysSave_.ints[SystemData.I_SHOW_MIGRATION])
                                {
                                    apdat_.sysSave_.ints[SystemData.I_SHOW_MIGRATION] = value;
                                    apdat_.SaveSystem();
                                }
                            }
                        }
                        else if (thState_ == THSTATE_FAILURE)
                        {
                            // A failed game start brings the menu back. A new game shows a plain
                            // error. A load first offers the backup, and only when a restore was
                            // not already tried and a non-empty backup record exists.
                            if (thMode_ == THMODE_GAME)
                            {
                                apdat_.save_ = null;
                                showMenu_ = true;
                                showTitle_ = true;
                                showMenuFrame_ = 0;
                                if (isNewGame_)
                                {
                                    return Push(LT("ゲーム開始に失敗しました"));
                                }
                                else
                                {
                                    bool prv = false;
                                    if (restoreTry_ == false)
                                    {
                                        byte[] b = RecordStore.ReadRecord(0, SaveData.RECORD_BACKUP);
                                        if (b != null && b.Length > 0)
                                        {
                                            prv = true;
                                        }
                                    }
                                    if (prv)
                                    {
                                        dialog_ = SubForm.MakeDialog(LT("ロードに失敗しました\n１つ前のデータへ戻しますか？"), LT("はい\tいいえ"));
                                        dialog_.dialogId_ = form.DialogDecls.TITLE_RESTORE_CONFIRM;
                                        return Push(dialog_);
                                    }
                                    else
                                    {
                                        return Push(LT("ロードに失敗しました"));
                                    }
                                }
                            }
                            else if (thMode_ != THMODE_MIG_STATE)
                            {
                                if (Http.GetErrorCode() == Http.ERROR_CODE_NONE)
                                {
                                    Push(LT("エラーが発生しました"));
                                }
                                else
                                {
                                    Push(Http.GetErrorText());
                                }
                                showMenuFrame_ = 0;
                            }
                        }
                    }
                    finally
                    {
                        thState_ = THSTATE_NONE;
                        thException_ = null;
                        thArguments_ = null;
                        thResult_ = null;
                    }
                    return true;
                }
            }

            // The new-game dialog was confirmed. result_ is reset first so this runs once.
            // Characters are rebuilt from source, so the game gets fresh Character objects and not
            // the ones Init changed for the demo. Then the chosen character is loaded on the
            // worker.
            if (newGameDialog_.result_ == MyDialog.POSITIVE)
            {
                newGameDialog_.result_ = MyDialog.NONE;

                apdat_.characters_ = new data.Character[apdat_.characterSource_.Length];
                for (int i = 0; i < apdat_.characterSource_.Length; i++)
                {
                    apdat_.characters_[i] = new data.Character(i, apdat_.characterSource_[i]);
                }
                apdat_.characters_ = (data.Character[])apdat_.AdjustDataList(apdat_.characters_, data.IDataSpec.S_FIELD);

                isNewGame_ = true;
                playerChara_ = newGameDialog_.chara_;

                ThreadStart(THMODE_GAME);
                return true;
            }

            // Holding the pound key for more than 80 consecutive active frames opens SpForm.
            // Releasing it or losing focus restarts the count.
            if (Active() && canvas_.CheckKeyState(Canvas.KEY_POUND))
            {
                POUND_PRESS_CNT++;
                if (POUND_PRESS_CNT > 80)
                {
                    POUND_PRESS_CNT = 0;
                    return Push(new SpForm());
                }
            }
            else
            {
                POUND_PRESS_CNT = 0;
            }

            // Negative counts advance even while another form is on top. Positive counts advance
            // only while this form is active, so the menu does not hide behind a dialog.
            if (showMenu_)
            {
                if (showMenuFrame_ < 0 || Active())
                {
                    showMenuFrame_++;
                }
            }

            if (showMenu_ && showMenuFrame_ >= 114)
            {
                showMenu_ = false;
                showTitle_ = false;
            }

            // While a migration is pending, the normal menu is replaced. The back label asks to
            // cancel, and otherwise the status is polled every 10 s. The poll time is re-stamped
            // while any job runs, so the 10 s count starts after the previous job ends.
            if ((apdat_.sysSave_.ints[SystemData.I_SHOW_MIGRATION] == AppData.MIG_START || apdat_.sysSave_.ints[SystemData.I_SHOW_MIGRATION] == AppData.MIG_READ))
            {
                if (apdat_.IsPushSoftLabel(Icon.LT_BACK))
                {
                    showMenuFrame_ = 0;
                    dialog_ = SubForm.MakeDialog(LT("データ移行を中止します"), LT("はい\tいいえ"), MyDialog.BUTTON_NEGATIVE);
                    dialog_.dialogId_ = form.DialogDecls.TITLE_MIGRATION_CONFIRM;
                    return Push(dialog_);
                }

                if (migrationCheckTime_ == 0 || thState_ != THSTATE_NONE)
                {
                    migrationCheckTime_ = JSystem.CurrentTimeMillis();
                }
                if (thState_ == THSTATE_NONE && JSystem.CurrentTimeMillis() - migrationCheckTime_ > 10_000)
                {
                    migrationCheckTime_ = JSystem.CurrentTimeMillis();
                    ThreadStart(THMODE_MIG_STATE, apdat_.sysSave_.strs[SystemData.S_MEG_ID].ToString());
                }
            }
            else if (state_ == STATE_MENU)
            {
                // A closed dialog with value1_ 0 and a positive answer, as set up by the quit
                // prompt below, removes all forms.
                if (dialog_ != null)
                {
                    if (dialog_.value1_ == 0 && dialog_.result_ == MyDialog.BUTTON_POSITIVE)
                    {
                        dialog_ = null;
                        return formMan_.RemoveAllForms();
                    }
                    dialog_ = null;
                }

                // Advances the cursor animation of common sprite set 1.
                apdat_.resCom_.seb[1].Frame();
                // Soft label 2 asks to quit the game and soft label 11 opens the configured site
                // in a browser, matching row 0 of softLabels_.
                if (apdat_.IsPushSoftLabel(2))
                {
                    showMenuFrame_ = 0;
                    dialog_ = SubForm.MakeDialog(LT("ゲームを終了します"), LT("はい\tいいえ"), MyDialog.BUTTON_NEGATIVE);
                    dialog_.value1_ = 0;
                    return formMan_.Push(dialog_);
                }

                if (apdat_.IsPushSoftLabel(11))
                {
                    showMenuFrame_ = 0;
                    Canvas.OpenBrowser(bririlin.common.cfg.Config.URL_SITE);
                }

                // Any key brings the menu back. If it was hidden, DecideKeyState consumes the
                // press and the frame ends, so that press does not also move or pick a menu entry.
                if (Active())
                {
                    bool pMenu = showMenu_;
                    if (canvas_.GetKeypadState() != 0)
                    {
                        showMenu_ = true;
                        showTitle_ = true;
                        showMenuFrame_ = 0;
                        skip_ = true;
                        if (pMenu == false)
                        {
                            canvas_.DecideKeyState();
                            return true;
                        }
                    }

                    if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT))
                    {
                        showMenuFrame_ = 0;
                        // Left and right wrap around menus_: with 3 entries, left from 0 gives (0
                        // - 1 + 3) % 3 = 2.
                        selMenu_ = (selMenu_ - 1 + menus_.Length) % menus_.Length;
                    }
                    if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT))
                    {
                        showMenuFrame_ = 0;
                        selMenu_ = (selMenu_ + 1 + menus_.Length) % menus_.Length;
                    }

                    if (canvas_.CheckKeyPulse(Canvas.KEY_OK))
                    {
                        showMenuFrame_ = 0;
                        int sel = menus_[selMenu_];
                        // Start loads when the slot's existence flag is not -1, and otherwise
                        // opens the new-game dialog.
                        if (sel == MENU_START)
                        {
                            if (apdat_.sysSave_.ints[SystemData.I_SAVE_DATA_EXIST_0 + selectSave_] != -1)
                            {
                                // ゲームロード
                                ContinueGame();
                            }
                            else
                            {
                                NewGame();
                            }
                        }
                        else if (sel == MENU_RANKING)
                        {
                            if (bririlin.common.cfg.Config.TRIAL_VERSION)
                            {
                                Canvas.OpenBrowser(bririlin.common.cfg.Config.URL_SITE);
                            }
                            else
                            {
                                return Push(new RankForm());
                            }
                        }
                        else if (sel == MENU_FRIEND)
                        {
                            // The friend form is pushed and all forms are redrawn right away.
                            Push(FriendData.GetInstance().GetCurrentForm());
                            formMan_.DrawAllForms();
                            return true;
                        }
                        else if (sel == MENU_DATA)
                        {
                            ChangeState(STATE_MIGRATION);
                            return true;
                        }
                    }
                    else if (canvas_.CheckKeyPulse(Canvas.KEY_SUB))
                    {
                        return Push(new RankForm());
                    }

                    if (view_.IsTouch())
                    {
                        showMenuFrame_ = 0;
                    }
                }
            }
            else if (state_ == STATE_CLOSE)
            {
                // STATE_CLOSE waits 12 frames, during which Draw fades the screen strip by strip.
                // Then it creates GameForm with openPub_ set and makes it the current form.
                if (frame_ >= 12)
                {
                    apdat_.frmGame_ = new GameForm();
                    var form = apdat_.frmGame_;
                    {
                        form.openPub_ = true;
                    }
                    return formMan_.ChangeCurrentForm(form);
                }
            }
            else if (state_ == STATE_MIGRATION)
            {
                // A pending dialog here is taken as the answer to the send confirmation. A
                // positive answer with "send" selected starts MIG_START. The frame returns false
                // either way.
                if (dialog_ != null)
                {
                    if (dialog_.result_ == MyDialog.BUTTON_POSITIVE && migrationSelect_ == 0)
                    {
                        ThreadStart(THMODE_MIG_START);
                    }
                    dialog_ = null;
                    return false;
                }

                // Two rows: 0 sends the game data and 1 receives it.
                int menus = 2;

                if (Active())
                {
                    if (canvas_.CheckKeyRepeat(Canvas.KEY_UP))
                    {
                        migrationSelect_ = (migrationSelect_ - 1 + menus) % menus;
                    }
                    if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN))
                    {
                        migrationSelect_ = (migrationSelect_ + 1 + menus) % menus;
                    }

                    if (canvas_.CheckKeyPulse(Canvas.KEY_OK))
                    {
                        if (migrationSelect_ == 0)
                        {
                            return Push(LT("ゲームデータの移行を始めます"), LT("はい\tいいえ"));
                        }
                        // Receiving asks for a data code of up to 12 letters and digits. The
                        // callback starts MIG_READ with the code, and a null code means the input
                        // was cancelled.
                        InputPanel panel = new InputPanel(BririlinText.LT("ﾃﾞｰﾀｺｰﾄﾞを入力して下さい"), string.Empty, 12, InputPanel.TYPE_NUMBER_ALPHABET, BririlinText.LT("ﾃﾞｰﾀｺｰﾄﾞ"));
                        panel.Show(canvas_, delegate(string code) {
                            if (code != null)
                            {
                                ThreadStart(THMODE_MIG_READ, code);
                            }
                        });
                        return true;
                    }
                    else if (apdat_.IsPushSoftLabel(Icon.LT_BACK))
                    {
                        showMenuFrame_ = 0;
                        ChangeState(STATE_MENU);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Shared by the menu and the restore path. It starts a load only when the selected slot's
        /// existence flag is not -1, and otherwise shows a no-save message.
        /// </summary>
        private void ContinueGame()
        {
            if (apdat_.sysSave_.ints[SystemData.I_SAVE_DATA_EXIST_0 + selectSave_] != -1)
            {
                isNewGame_ = false;
                ThreadStart(THMODE_GAME);
            }
            else
            {
                formMan_.Push(SubForm.MakeDialog(LT("セーブデータがありません")));
            }
        }

        /// <summary>
        /// The dialog receives the save slot through arg1_. _update sees its positive result and
        /// starts the new game.
        /// </summary>
        private void NewGame()
        {
            newGameDialog_.arg1_ = selectSave_;
            Push(newGameDialog_);
        }

        /// <summary>
        /// Draws the whole title screen. It clears, draws the background, then the z-sorted fighter
        /// and vapour at the camera offset, then the logo. A try block with exceptions ignored
        /// draws the overlay for the migration status or state_, the version text, and the
        /// random-friend button. The connecting indicator and close fade come last.
        /// </summary>
        public override void Draw(Graphics g)
        {
            base.Draw(g);

            g.ClearRect(0, 0, view_.GetGameWidth(), view_.GetGameHeight());

            if (offscreen_ != null)
            {
                g.DrawImage(offscreen_.Image, 0F, 0F, 0, 0, view_.GetGameWidth(), view_.GetGameHeight());
            }
            else
            {
                DynamicRender(g, null);
            }

            // Z-sort list 0 is cleared every frame before the fighter and vapour re-add their
            // objects.
            apdat_.ClearZSortObjects(0);

            int bottom = view_.GetGameHeight() - 28;

            try
            {
                fighter_.Render((int)-camX_, bottom);
                apdat_.RenderVapour(null, (int)-camX_, bottom);
                apdat_.Zsort(0);
                apdat_.DrawZSortObjects(g, 0, false);
            }
            catch (Exception )
            {
            }

            if (logoY_ != int.MaxValue)
            {
                // Logo size and offset are eased on how far the game height exceeds 230. Taller
                // views get a larger, lower logo, between scale 0.4 and 0.5.
                float logoScale = Graph.Easing(0.4F, 0.5F, 50, view_.GetGameHeight() - 230, 0);
                int logoShift = Graph.Easing(-15, 0, 50, view_.GetGameHeight() - 230, 0);
                g.PushMatrix(Matrix.ScaleTemporary(logoScale, logoScale, 0F, 0F));
                apdat_.resTitle_.DrawSeb(g, 120, logoY_ + logoShift, 2);
                g.PopMatrix();
            }

            try
            {
                if (bririlin.common.cfg.Config.DEBUG)
                {
                    g.SetColor(255, 0, 0);
                    g.DrawString(LT("3月24日18時版").ToString(), 2, 14);
                }

                // Migration panel: a 210 x 80 box centred horizontally and vertically centred in
                // the area below y 160. It shows the data code while sending is pending, or the
                // completion message with the code.
                if (apdat_.sysSave_.ints[SystemData.I_SHOW_MIGRATION] == AppData.MIG_START || apdat_.sysSave_.ints[SystemData.I_SHOW_MIGRATION] == AppData.MIG_READ)
                {
                    {
                        int w = 210;
                        int h = 80;
                        int left = view_.GetGameWidth() / 2 - w / 2;
                        int top = 160 + (view_.GetGameHeight() - 160) / 2 - h / 2;
                        g.SetColor(255, 255, 255);
                        apdat_.FillArcRect(g, left, top, w, h, AppData.ARC_NORMAL);
                        g.SetColor(0, 60, 120);
                        apdat_.FillArcRect(g, left + 2, top + 2, w - 4, h - 4, 2);

                        string text = string.Empty;
                        if (apdat_.sysSave_.ints[SystemData.I_SHOW_MIGRATION] == AppData.MIG_START)
                        {
                            text = LT("移行先の端末を起動して、\nﾃﾞｰﾀｺｰﾄﾞを入力してください。\n\nﾃﾞｰﾀｺｰﾄﾞ『<co=255,255,0><0></co>』", (string)apdat_.sysSave_.strs[SystemData.S_MEG_ID]);
                        }
                        else
                        {
                            text = LT("データの移行が完了しました。\nこちらのアプリは削除して下さい。\nﾃﾞｰﾀｺｰﾄﾞ『<0>』", (string)apdat_.sysSave_.strs[SystemData.S_MEG_ID]);
                        }
                        TextLayout.Draw(g, text, (float)(left + 5), (float)(top + 5), (float)(w - 10), (float)(h - 10), Graphics.GetColorOfRGB(255, 255, 255), TextLayout.H_CENTER, TextLayout.V_CENTER);
                    }
                }
                else if (state_ == STATE_MENU && showMenu_ && thState_ == THSTATE_NONE)
                {
                    if (state_ == STATE_MENU && Active())
                    {
                        // Ranking panel height: 13 pixels per extra row plus 12 plus a 4-pixel
                        // border, so one row is 16 and two rows are 29.
                        if (rankList_.Count > 0)
                        {
                            int left, top, w, h, once, innerW;

                            once = 12;
                            innerW = 120;
                            w = innerW + 4;
                            h = (once + 1) * (rankList_.Count - 1) + once + 4;
                            left = views.Part1GameView.GameWidth / 2 - w / 2;
                            top = view_.GetGameHeight() - 40 - h;

                            int x = left + 2;
                            int y = top + 2;

                            // With two rows, the challenge-area icon is tiled at alpha 150 behind
                            // the second row. Tiles are scaled to 10 pixels high keeping the
                            // aspect ratio, and the last one is clipped proportionally. For a 40 x
                            // 20 sprite: tiles are 20 wide, five fill 100 of 118 pixels, and the
                            // last is 18 wide using 36 source pixels. wonceH holds the drawn width
                            // here.
                            if (rankList_.Count > 1)
                            {
                                int[] sprite = apdat_.resCom_.seb[141].GetSprite(apdat_.challengeArea_.icon_, 0);
                                int cy = y + (once + 1) + 1;

                                int onceH = once - 2;
                                int onceW = sprite[4] * onceH / sprite[5];

                                int wasW = innerW - 2;
                                g.SetRenderMode(Graphics.MODE_ALPHABLEND, 150);
                                for (int cx = 0; cx < wasW; cx += onceW)
                                {
                                    int wonceH = onceW;
                                    int wonceW = sprite[4];
                                    if (cx + wonceH > wasW)
                                    {
                                        wonceH = wasW - cx;
                                        wonceW = wonceW * wonceH / onceW;
                                    }
                                    g.DrawScaledImage(apdat_.resCom_.img[sprite[1]], x + 1 + cx, cy, wonceH, onceH, sprite[2], sprite[3], wonceW, sprite[5]);
                                }
                                g.SetRenderMode();
                            }

                            g.SetColor(0, 0, 0, 128);
                            g.FillRect(left, top, w, h);
                            g.SetColor(0, 0, 0);
                            g.DrawRect2(left, top, w, h);

                            // Each row has a dark label cell and a lighter value cell. The rank is
                            // drawn right-aligned with a 1-pixel black shadow under the white
                            // text. rankTexts_ is indexed by row and rankingUp_ by ranking kind n.
                            for (int i = 0; i < rankList_.Count; i++)
                            {
                                int n = rankList_[i];

                                int lw = 50;
                                int rh = x + lw + 1;

                                g.SetColor(0, 0, 0, 64);
                                g.FillRect(x, y, lw, once);
                                g.SetColor(255, 255, 255, 48);
                                g.FillRect(rh, y, x + innerW - rh, once);

                                int ty = y + 2;
                                int tx = x + innerW - 30;

                                g.PushFont(bririlin.unity.ui.Font.SMALL);
                                g.SetColor(255, 255, 255);
                                g.DrawString(rankTexts_[i][0], x + lw / 2, ty, Graphics.HCENTER);

                                g.SetColor(0, 0, 0);
                                g.DrawString(rankTexts_[i][1], tx, ty + 1, Graphics.RIGHT);

                                g.SetColor(255, 255, 255);
                                g.DrawString(rankTexts_[i][1], tx, ty, Graphics.RIGHT);

                                // Positive gains add a 0.67-scaled arrow sprite and the "+gain"
                                // text in yellow over a black shadow.
                                if (rankingUp_[n] > 0)
                                {
                                    String upText = rankTexts_[i][2];
                                    g.PushMatrix(Matrix.ScaleTemporary(0.67F, 0.67F, 0F, 0F));
                                    apdat_.resCom_.DrawSeb(g, tx + 2, ty - 0.5F, 208);
                                    g.PopMatrix();
                                    g.SetColor(0, 0, 0);
                                    g.DrawString(upText, tx + 2 + 7, ty + 1);

                                    g.SetColor(255, 255, 0);
                                    g.DrawString(upText, tx + 2 + 7, ty);

                                }
                                g.PopFont();

                                y += once + 1;
                            }

                            // The whole ranking panel is a touch area sending KEY_SUB, which
                            // _update turns into opening the ranking form.
                            surface.GameView.AddTouch(g, FormBase.SOFT_LABEL, left, top, w, h, 0, TouchOption.Create(TouchType.DOWNUP).Keys(Canvas.KEY_SUB).Margin(31, 31, 18, 5));
                        }

                        // Menu buttons share the x range 2..238 evenly and are centred in their
                        // slot. Icons are drawn at half scale. The selected one gets a blinking
                        // highlight and an alternate frame, and each button has a 100 x 40 touch
                        // area carrying its position i.
                        for (int i = 0; i < menus_.Length; i++)
                        {
                            int[] point = apdat_.GetEvenlyDivisionArea(2, 238, 0, i, menus_.Length);
                            int x = point[0] + (point[1] - point[0]) / 2;
                            int y = view_.GetGameHeight() - 16;

                            g.PushMatrix(Matrix.ScaleTemporary(0.5F, 0.5F, 0F, 0F));
                            if (i == selMenu_)
                            {
                                apdat_.resTitle_.DrawSeb(g, x, y, 12, loopCounter_ / 4 % 2);
                            }
                            apdat_.resTitle_.DrawSeb(g, x, y, 0, i == selMenu_ ? 1 : 0);
                            g.PopMatrix();

                            if (i == selMenu_)
                            {
                                g.SetColor(255 - 234, 255 - 234, 255 - 234);
                                g.DrawText(TITLENAMES[menus_[i]], x - 30, y, 60F, TextLayout.V_CENTER);
                            }
                            else
                            {
                                g.SetColor(255 - 1, 255 - 1, 255 - 2);
                                g.DrawText(TITLENAMES[menus_[i]], x - 30, y, 60F, TextLayout.V_CENTER);
                            }

                            // The new mark goes on position 1, which holds MENU_FRIEND when the
                            // friend entry is present, while friend data has updates.
                            if (i == 1 && FriendData.GetInstance().IsFriendDataUpdated())
                            {
                                apdat_.DrawNew(g, x - 27, y - 9 - draw_ / 8 % 2, 0, 0.67F);
                            }

                            surface.GameView.AddTouch(g, FormBase.COMMAND, x - 50, y - 20, 100, 40, i);
                        }
                    }
                    if (bririlin.common.cfg.Config.DEBUG && bririlin.common.cfg.Config.SHOW_DEBUG)
                    {
                        g.SetColor(Graphics.GetColorOfRGB(255, 0, 0));
                        g.DrawString("DEBUG MODE", 2, 2);
                    }
                }

                // バージョン表示
                g.PushFont(bririlin.unity.ui.Font.XSMALL);
                g.SetColor(255, 255, 255);
                g.DrawString(version_, 239, 1, bririlin.unity.ui.Font.H_RIGHT);
                g.PopFont();

                // When the menu is hidden, soft-label touch value 1002 is registered. OnTouchEvent
                // uses it to bring the menu back.
                if (state_ == STATE_MENU && !showMenu_ && thState_ == THSTATE_NONE)
                {
                    surface.GameView.AddTouch(FormBase.SOFT_LABEL, 2 + 1000);
                }
                if (bririlin.common.cfg.Config.TRIAL_VERSION)
                {
                    g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
                    g.DrawStringBold(MyFormBase.LT("体験版"), 235, 5, Graphics.GetColorOfRGB(0, 0, 0), Graphics.RIGHT);
                }

                // The random-friend button appears only with no job running, no migration pending,
                // in STATE_MENU, with a random friend available, after the first app start and
                // with a registered friend. Its touch value 1001 opens that friend's form.
                if (thState_ == THSTATE_NONE && apdat_.sysSave_.ints[SystemData.I_SHOW_MIGRATION] == AppData.MIG_NONE)
                {
                    BririlinService ks = BririlinService.GetInstance();
                    FriendData fd = FriendData.GetInstance();
                    if (state_ == STATE_MENU && fd.ExistRandomFriend() == true && ks.GetStartCount() > 1 && MyFriend.GetInstance().CheckRegistFriend())
                    {
                        int[] buttonPoint = FriendForm.DrawRandomFriend(g, view_.GetGameWidth() / 2, 15);
                        if (buttonPoint != null)
                        {
                            surface.GameView.AddTouch(g, FormBase.SOFT_LABEL, buttonPoint[0], buttonPoint[1], buttonPoint[2], buttonPoint[3], 1000 + 1, TouchOption.Create().Margin(31, 31, 18, 0));
                        }
                    }
                }

                // Migration screen: a 240 x 240 origin centred in the view, holding a window with
                // two choice rows and an instruction text above them.
                if (state_ == STATE_MIGRATION && thState_ == THSTATE_NONE && Active())
                {
                    g.PushOrigin((view_.GetGameWidth() - 240) / 2, (view_.GetGameHeight() - 240) / 2);
                    {
                        int baseY;
                        {
                            // データ移行
                            int w = 218;
                            int h = 246;

                            String title = LT("<co=60,100,200>◆ ゲームデータの移行方法 ◆</co>");

                            int[] x = DrawWindow(g, w, h, title, BLACK_ARCBORDER_ARCTITLE | TITLE_HCENTER, 8, 8, BORDER_WHITE);
                            // Rows are laid out bottom-up from the window's Y5 edge, drawing i = 1
                            // first. Each row is 20 high with a 1-pixel gap, so row 0 ends up
                            // above row 1. The text then fills the space between the window top
                            // and baseY.
                            baseY = x[Y5] - 3;
                            {
                                int once = 20;
                                int onceW = x[X3] - 8;
                                for (int i = 1; i >= 0; i--)
                                {
                                    {
                                        g.SetColor(AppData.COLOR_RULED_LINE);
                                        g.DrawLine(x[X1] + 3, baseY - once, x[X2] - 3, baseY - once, 1F);
                                    }
                                    if (i == 0)
                                    {
                                        g.SetColor(AppData.COLOR_LINE);
                                        g.DrawLine(x[X1] + 1, baseY - once - 1, x[X2] - 1, baseY - once - 1, 1F);
                                    }

                                    int posX = x[X1] + 3 + 2;
                                    int posY = baseY - once + 4;
                                    {
                                        g.SetColor(30, 30, 30);
                                        if (i == migrationSelect_)
                                        {
                                            g.SetColor(AppData.COLOR_SELECT_BG);
                                            g.FillRect(x[X1] + 3 + 1, baseY - once + 1, onceW - 1, 18);
                                            g.SetColor(AppData.COLOR_SELECT_TEXT);
                                        }
                                        if (i == 0)
                                        {
                                            apdat_.resCom_.DrawSeb(g, posX, posY - 2, 44 + 175, 0);
                                            g.DrawString(LT("ゲームデータを送る"), posX + 42, posY);
                                        }
                                        else
                                        {
                                            apdat_.resCom_.DrawSeb(g, posX, posY - 2, 44 + 175, 1);
                                            g.DrawString(LT("ゲームデータを受け取る"), posX + 42, posY);
                                        }

                                        // Each row's touch value is SUB_MENU | i. SetTouchValue
                                        // masks off the low 16 bits to find SUB_MENU and stores
                                        // the value as migrationSelect_.
                                        surface.GameView.AddTouch(g, FormBase.COMMAND, x[X1], baseY - once, x[X3], 20, SUB_MENU | i);
                                    }
                                    if (migrationSelect_ == i && Active())
                                    {
                                        apdat_.resCom_.seb[Icon.CURSOR].Draw(g, posX - 5, posY + 6, apdat_.resCom_.img, ResourceManager.RIGHT);
                                        apdat_.resCom_.seb[Icon.CURSOR].Frame();
                                    }

                                    baseY -= once + 1;
                                }
                            }

                            String s1 = "Android";
                            String s2 = "iOS";
                            // When APPLI_TYPE is 3 the two platform names swap places in the
                            // text's <0> and <1> slots.
                            if (bririlin.common.cfg.Config.APPLI_TYPE == 3)
                            {
                                String t = s1; s1 = s2; s2 = t;
                            }
                            {
                                String text = LT("① 現在プレイしている端末で\n「ゲームデータを送る」を選び、\n表示されるデータコードをメモします。\n\n② 移行先の端末でアプリを起動し\n「ゲームデータを受け取る」を選び、\nパスワードを入力してダウンロードします。\n\n<co=255,64,0>データコードの有効期限は1週間です\n移行元の端末ではプレイ出来なくなります\n<0>から<1>、異なる言語版アプリへのデータ移行は出来ません</co>", s1 + "\t" + s2);
                                g.PushFont(bririlin.unity.ui.Font.XSMALL);
                                g.SetColor(30, 30, 30);
                                // Localisation setting is turned off only for this text layout and
                                // restored right after.
                                Font.PushLocalizeSetting(false);
                                TextLayout.Draw(g, text, x[X1] + 5, x[Y2] + 5, x[X3] - 10, baseY - 5 - (x[Y2] + 5), g.GetColor(), 4, TextLayout.V_CENTER);
                                Font.PopLocalizeSetting();
                                g.PopFont();
                            }
                        }

                    }
                    g.PopOrigin();
                }
            }
            catch (Exception )
            {
            }

            // The connecting indicator covers foreground jobs only. Background MIG_STATE polls run
            // without it.
            if (thState_ != THSTATE_NONE && thMode_ != THMODE_MIG_STATE)
            {
                apdat_.DrawConnecting(g, view_.GetGameWidth() / 2, view_.GetGameHeight() / 2);
            }

            // Close fade: 5-pixel vertical strips darken with an easing argument that grows 30 per
            // frame and with distance from x 120, so outer strips go black first. At frame_ 7,
            // strip 0 gets 120 and strip 120 gets 0.
            if (state_ == STATE_CLOSE)
            {
                int once = 5;
                for (int i = 0; i < view_.GetGameWidth(); i += once)
                {
                    int alpha = Graph.Easing(0, 255, 60, JMath.Abs(120 - i) + 60 - (10 - frame_) * 30 + 30, 0);
                    g.SetRenderMode(Graphics.MODE_ALPHABLEND, alpha, 255 - alpha);
                    g.SetColor(0, 0, 0);
                    g.FillRect(i, 0, once, view_.GetGameHeight());
                    g.SetRenderMode();
                }
            }
        }

        public override bool Resume()
        {
            base.Resume();
            return true;
        }

        /// <summary>
        /// Frees the offscreen and the shared title resources and clears both references, so a
        /// later Init reloads the resources and creates a new offscreen.
        /// </summary>
        public override bool Finish()
        {
            base.Finish();

            if (offscreen_ != null)
            {
                offscreen_.Dispose();
            }
            offscreen_ = null;

            if (apdat_.resTitle_ != null)
            {
                apdat_.resTitle_.Dispose();
            }
            apdat_.resTitle_ = null;

            return true;
        }

        /// <summary>
        /// Changing state restarts frame_. This is why STATE_CLOSE's 12-frame wait and fade count
        /// from the moment of entry.
        /// </summary>
        private void ChangeState(int state)
        {
            state_ = state;
            frame_ = 0;
        }

        /// <summary>
        /// Starts from the softLabels_ row for state_. A pending send shows only back on the right,
        /// a completed receive shows nothing, and a running foreground job also blanks both labels.
        /// </summary>
        public void SetSoftlabel()
        {
            int left = softLabels_[state_][0];
            int right = softLabels_[state_][1];
            int ofs = 2 < softLabels_[state_].Length ? softLabels_[state_][2] : -1;
            int prv = 3 < softLabels_[state_].Length ? softLabels_[state_][3] : -1;

            if (apdat_.sysSave_.ints[SystemData.I_SHOW_MIGRATION] == AppData.MIG_START)
            {
                left = 0;
                right = Icon.LT_BACK;
            }
            if (apdat_.sysSave_.ints[SystemData.I_SHOW_MIGRATION] == AppData.MIG_READ)
            {
                left = right = 0;
            }

            if (thread_ != null && thMode_ != THMODE_MIG_STATE)
            {
                left = right = 0;
                ofs = prv = -1;
            }

            SetSoftLabel(left, right, ofs, prv);
        }

        /// <summary>
        /// Tiles a title sprite across the width: x is wrapped into (-w, 0] and repeated up to 240.
        /// With x 50 and w 44, drawing starts at 6 - 44 = -38.
        /// </summary>
        private void DrawRepeat(Graphics g, int seb, int x, int y, int w, int frame)
        {
            x = x % w;
            if (x > 0)
            {
                x -= w;
            }
            for (; x < 240; x += w)
            {
                apdat_.resTitle_.DrawSeb(g, x, y, seb, frame);
            }
        }

        /// <summary>
        /// Soft labels are blanked first. Any previous worker is interrupted and waited for. The
        /// job fields are set before the new thread starts, and thread_ is assigned before Start,
        /// so Run's identity check sees the new thread as current.
        /// </summary>
        public void ThreadStart(int thMode, Object arg = null)
        {
            SetSoftLabel(0, 0, -1, -1);
            ThreadInterrupt();
            thException_ = null;
            thMode_ = thMode;
            thState_ = THSTATE_RUN;
            thArguments_ = arg;
            thread_ = new JThread(this);
            thread_.Start();
        }

        /// <summary>
        /// Interrupts the current worker, then waits in 100 ms steps, at most 10 times, for Run's
        /// finally to clear thread_. After about 1 s it stops waiting. ThreadStart then replaces
        /// thread_, and a late outcome from the old thread is ignored.
        /// </summary>
        public void ThreadInterrupt()
        {
            try
            {
                if (thread_ != null)
                {
                    thread_.Interrupt();
                }
            }
            catch (Exception )
            {
            }
            int timeoutCount = 0;
            while (thread_ != null)
            {
                try
                {
                    JThread.Sleep(100);
                }
                catch (Exception )
                {
                }
                timeoutCount++;
                if (timeoutCount >= 10) break;
            }
        }

        /// <summary>
        /// Entry point for both helper threads. The BGM thread waits until the logo music stops or
        /// 3400 ms pass, flags planeGo_ and starts the title music. The worker runs the job for
        /// thMode_ and publishes the result or the failure only while it is still thread_. Either
        /// thread clears its own reference when it ends.
        /// </summary>
        public void Run()
        {
            try
            {
                // bgm
                if (JThread.CurrentThread() == thBGM_)
                {
                    // The loop stops if this form leaves the form manager, so no music switch
                    // happens after leaving the title.
                    try
                    {
                        while (formMan_.GetFormIndex(this) != -1)
                        {
                            if (apdat_.resSound_.sound[AppData.SND_BGM].GetState() != SoundPlayer.ST_PLAYING || JSystem.CurrentTimeMillis() - bgmTime_ > 3400)
                            {
                                planeGo_ = true;
                                JThread.Sleep(100);	// 終了し切る前に切り替えてノイズが鳴らないように
                                apdat_.PlayBgm(AppData.BGM_TITLE);
                                break;
                            }
                            JThread.Sleep(1);
                        }
                    }
                    catch (System.Threading.ThreadAbortException)
                    {
                    }
                    // 終了
                }
                // ゲーム処理
                else
                {
                    Object result = null;	// 結果は、このスレッドが今のスレッドのままのときだけ渡す
                    try
                    {
                        BririlinService ks = BririlinService.GetInstance();
                        if (thMode_ == THMODE_GAME)
                        {
                            // The load or new-game job optionally reinitialises all app data
                            // first, when that was reserved, then creates or loads the selected
                            // slot.
                            JThread.Sleep(100);

                            if (apdat_.reservedAllInit_)
                            {
                                apdat_.AllInit();
                            }

                            if (isNewGame_)
                            {
                                apdat_.NewGame(selectSave_, playerChara_);
                            }
                            else
                            {
                                try
                                {
                                    apdat_.LoadGame(selectSave_, null);
                                }
                                catch (Exception e)
                                {
                                    // When loading fails, the mirror record and then the stored
                                    // native preference are tried in turn. Each candidate is first
                                    // parsed as a SecureProperty, so data that does not parse is
                                    // skipped. A candidate that loads is written back as the main
                                    // save file. If neither works, the original exception is
                                    // rethrown.
                                    bool ret = false;
                                    for (int i = 0; i < 2; i++)
                                    {
                                        try
                                        {
                                            byte[] tmp = null;
                                            if (i == 0)
                                            {
                                                tmp = RecordStore.ReadRecord(0, SaveData.RECORD_MIRROR);
                                            }
                                            else if (i == 1)
                                            {
                                                tmp = bririlin.unity.native.BririlinPlugin.GetPreference("save");
                                            }
                                            if (tmp == null || tmp.Length <= 0) continue;
                                            {
                                                bririlin.unity.util.SecureProperty p = new bririlin.unity.util.SecureProperty(AppData.defSaveP_, AppData.defSaveI_, AppData.defSaveL_, AppData.defSaveS_, AppData.defSaveB_);
                                                p.Load(tmp);
                                                p = null;
                                            }
                                            apdat_.LoadGame(selectSave_, tmp);
                                            RecordStore.WriteRecord(0, SaveData.RECORD_FILE, tmp);
                                            ret = true;
                                            break;
                                        }
                                        catch (Exception )
                                        {
                                        }
                                    }
                                    if (ret == false)
                                    {
                                        throw e;
                                    }
                                }
                            }
                        }
                        else if (thMode_ == THMODE_MIG_START)
                        {
                            // Records 0 and 1 are written one after the other into one buffer and
                            // uploaded. The server's reply, later cast to string, becomes the
                            // migration id.
                            ByteArrayOutputStream @out = new ByteArrayOutputStream();

                            StreamUtil.Write(@out, RecordStore.ReadRecord(0, 0), true);
                            StreamUtil.Write(@out, RecordStore.ReadRecord(0, 1), true);

                            byte[] migrationData = @out.ToByteArray();
                            @out.Close();

                            result = ks.ConnectMigrationStart(migrationData);
                        }
                        else if (thMode_ == THMODE_MIG_READ)
                        {
                            // The downloaded buffer is split back into records until it is
                            // exhausted, and the server is told the transfer finished. _update
                            // expects at least two records in the result.
                            String code = (String)thArguments_;
                            byte[] migrationData = ks.ConnectMigrationRead(code);

                            List<byte[]> list = new List<byte[]>();

                            ByteArrayInputStream @in = new ByteArrayInputStream(migrationData);
                            while (@in.Available() > 0)
                            {
                                list.Add(StreamUtil.Read(@in, true));
                            }
                            @in.Close();

                            ks.ConnectMigrationComplete(code);

                            result = list.ToArray();
                        }
                        else if (thMode_ == THMODE_MIG_CANCEL)
                        {
                            // Both cancel and state calls return the migration status as an int,
                            // used by _update.
                            result = ks.ConnectMigrationCancel((string)thArguments_);
                        }
                        else if (thMode_ == THMODE_MIG_STATE)
                        {
                            result = ks.ConnectMigrationState((string)thArguments_);
                        }
                        // Only the current worker may publish. A thread replaced by ThreadStart
                        // finishes without touching shared state.
                        if (JThread.CurrentThread() == thread_)
                        {
                            thResult_ = result;
                            thState_ = THSTATE_SUCCEED;
                        }
                    }
                    catch (Exception e)
                    {
                        if (JThread.CurrentThread() == thread_)
                        {
                            thException_ = e;
                            thState_ = THSTATE_FAILURE;
                        }
                        // Failures are logged only when printing is enabled in the config.
                        if (bririlin.common.cfg.Config.PRINT)
                        {
                            Log.Info(e);
                        }
                    }
                }
            }
            finally
            {
                // Each thread clears only its own reference. ThreadInterrupt waits on thread_
                // becoming null.
                if (JThread.CurrentThread() == thBGM_)
                {
                    thBGM_ = null;
                }
                if (JThread.CurrentThread() == thread_)
                {
                    thread_ = null;
                }
            }
        }

        /// <summary>
        /// Debug time is offered whenever the build is a debug build.
        /// </summary>
        private bool IsDebugTime()
        {
            return (bririlin.common.cfg.Config.DEBUG);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// The high 16 bits of type give the touch category, so SUB_MENU | 1 maps to SUB_MENU. Menu
        /// and migration categories report the current selection, and others go to the base form.
        /// </summary>
        public override int GetTouchValue(int type, int index)
        {
            type = (int)(type & 0xFFFF0000L);
            switch (type)
            {
                case TOUCH_LABEL:
                    return selMenu_;
                case SUB_MENU:
                    return migrationSelect_;
            }
            return base.GetTouchValue(type, index);
        }

        /// <summary>
        /// Same masking as GetTouchValue: a touch on a menu label or migration row sets the
        /// matching selection, and other categories go to the base form.
        /// </summary>
        public override void SetTouchValue(int type, int value)
        {
            type = (int)(type & 0xFFFF0000L);
            switch (type)
            {
                case TOUCH_LABEL:
                    selMenu_ = value;
                    break;
                case SUB_MENU:
                    migrationSelect_ = value;
                    break;
                default:
                    base.SetTouchValue(type, value);
                    break;
            }
        }

        /// <summary>
        /// Handles soft-label touch values 1000 to 1002 on click. 1000 opens the free daily billing
        /// item, 1001 the random friend's form, and 1002 brings the hidden menu back. It returns
        /// false for these three ids and true for anything else.
        /// </summary>
        public override bool OnTouchEvent(bririlin.unity.surface.TouchEvent e)
        {
            bririlin.unity.surface.TouchComponent c = e.component;
            if (c.id == bririlin.unity.surface.FormBase.SOFT_LABEL && c.value == 1000 + 0)
            {
                if (e.type == bririlin.unity.surface.TouchType.CLICK)
                {
                    showMenuFrame_ = 0;

                    MyBilling b = MyBilling.GetInstance();
                    SubForm sf = new SubForm(form.StateDecls.SHP_CHARMED_DIALOG);
                    sf.billingItem_ = b.GetItem(MyBilling.I_FREE_EVERY_DAY);
                    Push(sf);
                }
                return false;
            }
            else if (c.id == bririlin.unity.surface.FormBase.SOFT_LABEL && c.value == 1000 + 1)
            {
                if (e.type == bririlin.unity.surface.TouchType.CLICK)
                {
                    showMenuFrame_ = 0;
                    FriendData fd = FriendData.GetInstance();
                    Push(fd.GetCurrentForm(fd.GetRandomFriend()));
                    formMan_.DrawAllForms();
                }
                return false;
            }
            else if (c.id == bririlin.unity.surface.FormBase.SOFT_LABEL && c.value == 1000 + 2)
            {
                if (e.type == bririlin.unity.surface.TouchType.CLICK)
                {
                    showMenu_ = true;
                    showTitle_ = true;
                    showMenuFrame_ = 0;
                }
                return false;
            }
            return true;
        }

    }

}
