/*
 * Builds the game's object hierarchy in code and then starts the engine. Build creates the
 * managers one by one through the small helpers Add, Obj, Panel, Part and Put, and stores the new
 * objects in the fields those managers read. Obstacle sets are registered as loadable resources,
 * and pooled pickups and obstacles are made into assets. The managers in GameLoader's list and the
 * world pieces in MainManager's list are left inactive, and EngineHost.StartScene runs only after
 * every reference is in place. Lane turns a lane index into a local x, with lane 2 at the centre,
 * so obstacles, pickups and the runner's LaneWidth all line up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Builds the game's scene in code, as the game's Unity scene holds it: one object per controller,
    /// named after its class, with the references and named children its scripts look up, and blank
    /// placeholder art. Objects are created in the order their Awake and Start calls need them; the
    /// parts GameLoader and MainManager load stay inactive until those enable them.
    /// </summary>
    public static class Scene
    {
        /// <summary>
        /// Obstacle sets are registered under this prefix and loaded back by the same path, so the
        /// name format here must match the "00" format in Build and ObstacleSet.
        /// </summary>
        const string ObstaclePath = "InGame/Prefabs/Pf_Obstacles/";
        /// <summary>
        /// Fifty sets, with indexes 0 to 49, all fitting the two-digit name format.
        /// </summary>
        const int ObstacleCount = 50;
        /// <summary>
        /// Shared by the runner's lane spacing and by Lane, so the x position of each placed object
        /// falls on a lane the runner can move to.
        /// </summary>
        const float LaneWidth = 2.5f;

        public static void Build()
        {
            var plugin = Add<PluginManager>("PluginManager");
            plugin.StorePageUrl = "market://details?id=com.example.runner";
            plugin.FacebookPageUrl = "https://www.facebook.com/example.runner";
            plugin.TutorialVideoUrl = "https://www.youtube.com/watch?v=runner-tutorial";

            // Each sound field gets a blank clip from Sound, and the AudioSource comes on the same
            // object as the manager.
            var sound = Add<SoundManager>("SoundManager", null, typeof(AudioSource));
            sound.ButtonClickSound = Sound("Click");
            sound.CoinSound = Sound("Coin");
            sound.ArchCoinSound = Sound("ArchCoin");
            sound.UnLockSound = Sound("UnLock");
            sound.PowerUpSound = Sound("PowerUp");
            sound.CounterSound = Sound("Counter");
            Add<MusicManager>("MusicManager", null, typeof(AudioSource)).GameMusic = Sound("GameMusic");

            var attributes = Add<GameAttributes>("GameAttributes");
            attributes.AllowBend = true;
            // The GameManager is created before the in-game panels because most of those panels
            // are stored in its fields right after they are made.
            var game = Add<GameManager>("GameManager");
            Add<TakeScreenShot>("TakeScreenShot");
            Add<Input_Manager>("Input_Manager");
            Add<BendManager>("BendManager");

            // The in-game container starts inactive. Its labels and the fast-run panel are created
            // active, but stay hidden until the container is switched on.
            var inGame = Panel("Container_InGame", null, false).transform;
            game.Container_InGame = inGame.gameObject;
            Add<dfLabel>("LBL_DailyCoinCounter", inGame);
            // The score and coin labels are bound to GameManager members, so their text follows
            // Score_String and Coins_Local.
            Bind(Add<dfLabel>("LBL_Score", inGame), game, "Score_String");
            Bind(Add<dfLabel>("LBL_Coins", inGame), game, "Coins_Local");
            game.Fast_Panel_Button = Panel("Panel_FastRun", inGame);
            game.Container_PauseMenu = Panel("Container_PauseMenu", null, false);
            // The pause menu gets its own mission panel; MissionUI_Controller gets a second one in
            // Menus.
            game.MissionSetParent = MissionSet(game.Container_PauseMenu.transform);
            game.Container_ResumeCounter = Panel("Container_ResumeCounter", null, false);
            Bind(Add<dfLabel>("LBL_Counter", game.Container_ResumeCounter.transform), game, "ResumeTimerTicks");
            Add<Mgr_DailyMissions>("Mgr_DailyMissions").MissionPopUp = PopUp("DailyMissionPopUp", inGame);
            Add<FastRun>("FastRun").FastPanel = game.Fast_Panel_Button;

            // The runner comes before the cameras because the follow camera takes its transform as
            // its target.
            var player = Runner();
            var camera = Add<Camera_Controller>("Camera_Controller", null, typeof(Camera));
            camera.transform.position = new Vector3(0f, 3.5f, -4f);
            camera.target = player.transform;
            // The menu camera carries a path animator with a 5-second path. The same animator is
            // passed to Menus and becomes PlayerManager's StartAnimator.
            var menuCamera = Add<MMCamera_Controller>("MMCamera_Controller", null, typeof(Camera), typeof(CameraPathAnimator));
            menuCamera.transform.position = new Vector3(9f, 1.8f, -60f);
            menuCamera.transform.eulerAngles = new Vector3(0f, 270f, 0f);
            menuCamera.GetComponent<CameraPathAnimator>().pathTime = 5f;
            game.PlayerCamera = camera.transform;
            game.MainMenuCamera = menuCamera.transform;

            // Inactive until GameLoader enables it. Its two world pieces are flagged as loaded and
            // are inactive too.
            var mainManager = Part<MainManager>("MainManager");
            mainManager.EnableList = new List<MyLoader> { World("HomeTrack", typeof(HomeTrack_Controller)), World("CityProps", typeof(Ctrl_RandomObject)) };
            var objects = Part<ObjectManager>("ObjectManager");
            FillPools(objects);
            var tracks = Part<TrackManager>("TrackManager");
            tracks.m_Parent_Track = Obj("Tracks");
            for (int i = 0; i < 6; i++)
                Put(Obj("Track_" + i, tracks.m_Parent_Track.transform, typeof(Ctrl_Track), typeof(MeshRenderer)), 0f, 0f, 36f * i);
            tracks.mIndexArray = Enumerable.Range(0, 6).ToList();
            var obstacles = Part<ObstacleManager>("ObstacleManager");
            obstacles.ParentGamePrefab = Obj("Obstacles").transform;
            for (int i = 0; i < ObstacleCount; i++)
                EngineHost.RegisterAsset(ObstaclePath + "Pf_Obstacle_" + i.ToString("00"), ObstacleSet(i));
            // The demo set is loaded back through Resources.Load, which depends on the
            // registration in the loop above having run first.
            obstacles.Demo_Prefab_Obj = (GameObject)Resources.Load(ObstaclePath + "Pf_Obstacle_00");
            var powerUps = Part<PowerUp_Manager>("PowerUp_Manager");
            powerUps.Main2D = Add<dfAtlas>("Main2D");
            powerUps.NewAtlas = Add<dfAtlas>("NewAtlas");
            // Four power-up bars, numbered 0 to 3, placed under the in-game container.
            powerUps.ProgressBarList = Enumerable.Range(0, 4).Select(i => PowerUpBar(i, inGame)).ToArray();
            var missions = Part<Mgr_Missions>("Mgr_Missions");
            missions.MissionPopUp = PopUp("MissionPopUp", inGame);
            missions.Google_Achievement_List = Enumerable.Range(1, 10).Select(i => "achievement_mission_set_" + i).ToList();

            // The loader's splash panel, progress bar and tips are its own children, so the screen
            // command lists them as paths under GameLoader.
            var loader = Add<GameLoader>("GameLoader");
            loader.SplashScreen = Panel("Panel_Splash", loader.transform);
            loader.progressBar = Add<dfProgressBar>("PB_Loading", loader.SplashScreen.transform);
            loader.TipPanelList = Enumerable.Range(0, 3).Select(i => Add<dfPanel>("Panel_Tip_" + i, loader.SplashScreen.transform)).ToList();
            // With an opacity of 0, the tips count as hidden for the screen command until
            // something raises their opacity.
            loader.TipPanelList.ForEach(tip => tip.Opacity = 0f);
            // The order in which the loader takes its parts. Program.Report names the entry at the
            // bar's whole value minus one, so a value of 4 prints ObjectManager.
            loader.EnableList = new List<MyLoader> { attributes, game, mainManager, objects, tracks, powerUps, missions, obstacles };

            // Menus needs the menu camera's animator. StartScene comes last, after every field has
            // been set.
            Menus(menuCamera.GetComponent<CameraPathAnimator>());
            EngineHost.StartScene();
        }

        /// <summary>The runner with its model, the chaser, the shield effect and the coin-hit effect.</summary>
        static Player_Controller Runner()
        {
            // With its centre at local zero and a height of 2, the controller placed at y 1 has
            // its bottom at y 0.
            var runner = Put(Obj("Player_Controller", null, typeof(CharacterController)), 0f, 1f, 0f);
            // The runner is tagged Player.
            runner.tag = "Player";
            var controller = runner.GetComponent<CharacterController>();
            controller.center = Vector3.zero;
            controller.height = 2f;
            controller.radius = 0.4f;
            var player = runner.AddComponent<Player_Controller>();
            player.LaneWidth = LaneWidth;

            // The model's offset of -1 brings it down to y 0 in the world, level with the bottom
            // of the controller.
            var model = Put(Obj("Model", runner.transform, typeof(Animation)), 0f, -1f, 0f);
            var run = model.AddComponent<AnimationManager>();
            // Each set wraps a blank clip of the given name and length, which is also added to the
            // model's Animation component.
            AnimationManager.AnimationSet Set(string name, float length) => new() { animation = Clip(model, name, length) };
            run.MaxRunSpeed = 1.5f;
            run.StartAnim = Set("Start", 1f);
            run.RunStraight = Set("Run", 0.7f);
            run.JumpUp_1 = Set("Jump_1", 0.75f);
            run.JumpUp_2 = Set("Jump_2", 0.75f);
            run.JumpUp_3 = Set("Jump_3", 0.75f);
            run.JumpUp_4 = Set("Jump_4", 0.75f);
            run.JumpTo_SlideDown = Set("JumpTo_Slide", 0.8f);
            run.SlideDown_1 = Set("Slide_1", 0.8f);
            run.SlideDown_2 = Set("Slide_2", 0.8f);
            run.SlideDown_3 = Set("Slide_3", 0.8f);
            run.BarSlide = Set("Bar_Slide", 1f);
            run.DeadHit = Set("Dead_Hit", 1f);
            run.DeadFall = Set("Dead_Fall", 1.2f);
            run.StartOnFall = new[] { Obj("StarsOnFall", model.transform) };

            // The chaser is a child of the runner, level with the model and six units behind it.
            // Its clips go on its own Animation component.
            var chaser = Put(Obj("Chaser", runner.transform, typeof(Animation), typeof(Female_Controller)), 0f, -1f, -6f);
            var chase = chaser.AddComponent<FemaleAnimationManager>();
            FemaleAnimationManager.AnimationSet ChaserSet(string name, float length) => new() { animation = Clip(chaser, name, length) };
            chase.MaxRunSpeed = 1.5f;
            chase.RunStraight = ChaserSet("Run", 0.7f);
            chase.JumpLeft = ChaserSet("Jump_Left", 0.5f);
            chase.JumpRight = ChaserSet("Jump_Right", 0.5f);
            chase.JumpUp = ChaserSet("Jump_Up", 0.75f);
            chase.JumpRepeat = ChaserSet("Jump_Repeat", 0.5f);
            chase.JumpDown = ChaserSet("Jump_Down", 0.5f);
            chase.Hit = ChaserSet("Hit", 1f);

            // The shield mesh is a child of ShieldFX, which carries the Animator and the shield
            // controller.
            Obj("Shield_Mesh", Obj("ShieldFX", runner.transform, typeof(Animator), typeof(ShieldFX_Controller)).transform, typeof(MeshRenderer));
            Obj("CoinHit", runner.transform, typeof(MeshRenderer));
            return player;
        }

        /// <summary>Every UI controller with its panels; the main menu after the dialogs its Start shows.</summary>
        static void Menus(CameraPathAnimator intro)
        {
            var popUps = Add<UserPopUp>("UserPopUp");
            // Twelve inactive dialogs. Index 1 is named FreeCoinPopUp and index 6 PromoController,
            // and each gets a controller below; the rest get generic names.
            popUps.UserDialog_List = Enumerable.Range(0, 12)
                .Select(i => Panel(i == 1 ? "FreeCoinPopUp" : i == 6 ? "PromoController" : "UserDialog_" + i, popUps.transform, false)).ToList();
            var freeCoins = popUps.UserDialog_List[1].AddComponent<FreeCoinPopUp>();
            freeCoins.PanelButton = Panel("Panel_Buttons", freeCoins.transform);
            // Four buttons, Btn_1 to Btn_4, at local x 0 to 3. The tuple then gives them to the
            // four button fields in that order.
            var coinButtons = Enumerable.Range(0, 4).Select(i => Put(Button("Btn_" + (i + 1), freeCoins.PanelButton.transform), i, 0f, 0f)).ToArray();
            (freeCoins.Btn_1, freeCoins.Btn_2, freeCoins.Btn_3, freeCoins.Btn_4) = (coinButtons[0], coinButtons[1], coinButtons[2], coinButtons[3]);
            freeCoins.PanelCollect = Panel("Panel_Collect", freeCoins.transform);
            freeCoins.Congrats_Label = Add<dfLabel>("LBL_Congrats", freeCoins.PanelCollect.transform);
            var promo = popUps.UserDialog_List[6].AddComponent<PromoController>();
            (promo.Ad_Title, promo.Ad_Desc, promo.Ad_Icon) = Promo(promo.transform);

            var quit = Add<QCD_Controller>("QCD_Controller");
            // Four panels named UI_QCD_0 to UI_QCD_3 under the quit controller.
            for (int i = 0; i < 4; i++)
                Panel("UI_QCD_" + i, quit.transform);

            var gameOver = Add<GameOver_Controller>("GameOver_Controller");
            // The assignment returns the new panel, so "over" is its transform and the game-over
            // widgets below are its children.
            var over = (gameOver.MainObject = Panel("Panel_GameOver", gameOver.transform, false)).transform;
            gameOver.LabelTotalCoins = Bind(Add<dfLabel>("LBL_TotalCoins", over), gameOver, "Coins_Total");
            gameOver.LabelLocalScore = Bind(Add<dfLabel>("LBL_LocalScore", over), gameOver, "Score_Local");
            gameOver.LabelLocalCoins = Bind(Add<dfLabel>("LBL_LocalCoins", over), gameOver, "Coins_Local");
            gameOver.NewHighScore = Add<dfLabel>("LBL_NewHighScore", over).transform;
            gameOver.Confetti = Add<ParticleSystem>("Confetti", over).transform;
            (gameOver.Ad_Title, gameOver.Ad_Desc, gameOver.Ad_Icon) = Promo(over);
            // The ad panel is a child of the game-over panel, so it shows only while that panel
            // does.
            var ads = Add<AdPanelController>("AdPanelController", over);
            ads.PromoButton_1 = Button("Btn_Promo_1", ads.transform);
            ads.PromoButton_2 = Button("Btn_Promo_2", ads.transform);
            ads.GrandpaButton_3 = Button("Btn_Promo_3", ads.transform);
            ads.VideoAd_ForHealthKitButton = Button("Btn_Video_HealthKit", ads.transform);
            ads.VideoAd_ForCoinsButton = Button("Btn_Video_Coins", ads.transform);
            ads.AppPromo = Add<dfSprite>("Sprite_AppPromo", ads.transform).gameObject;

            var tutorials = Add<Tutorials_Controller>("Tutorials_Controller");
            tutorials.MainObject = Panel("Panel_Tutorials", tutorials.transform, false);
            tutorials.Panel_Swipe_Parent = Panel("Panel_SwipeTips", tutorials.transform);
            tutorials.Panel_Swipe_Left = Panel("Panel_Swipe_Left", tutorials.Panel_Swipe_Parent.transform);
            tutorials.Panel_Swipe_Right = Panel("Panel_Swipe_Right", tutorials.Panel_Swipe_Parent.transform);
            tutorials.Panel_Swipe_Up = Panel("Panel_Swipe_Up", tutorials.Panel_Swipe_Parent.transform);
            tutorials.Panel_Swipe_Down = Panel("Panel_Swipe_Down", tutorials.Panel_Swipe_Parent.transform);

            var restart = Add<RestartChance_Controller>("RestartChance_Controller");
            var byKey = (restart.ContinueByKey = Panel("Panel_ContinueByKey", restart.transform, false)).transform;
            restart.LabelTotalKey = Add<dfLabel>("LBL_TotalKey", byKey).transform;
            restart.LabelReqKey = Add<dfLabel>("LBL_ReqKey", byKey).transform;
            restart.TimeOutBar_Key = Add<dfProgressBar>("PB_TimeOut_Key", byKey).transform;
            var byVideo = (restart.ContinueByWatchingVideo = Panel("Panel_ContinueByVideo", restart.transform, false)).transform;
            restart.LabelTotalKey_1 = Add<dfLabel>("LBL_TotalKey_1", byVideo).transform;
            restart.LabelReqKey_1 = Add<dfLabel>("LBL_ReqKey_1", byVideo).transform;
            restart.TimeOutBar_Key_1 = Add<dfProgressBar>("PB_TimeOut_Key_1", byVideo).transform;
            restart.TimeOutBar_WatchVideo = Add<dfProgressBar>("PB_TimeOut_Video", byVideo).transform;

            // The continue manager's object also carries a dfPanel.
            Add<Continue_Manager>("Continue_Manager", null, typeof(dfPanel));
            var missionMenu = Add<MissionUI_Controller>("MissionUI_Controller", null, typeof(dfPanel));
            missionMenu.MissionSetParent = MissionSet(missionMenu.transform);
            missionMenu.DailyMissionSetParent = DailyMissionSet(missionMenu.transform);
            // The shop panel sits at the scene root and starts inactive.
            Add<Shop_Controller>("Shop_Controller").MainObject = Panel("Panel_Shop", null, false);
            var buy = Add<Buy_Controller>("Buy_Controller");
            buy.MainObject = Panel("Panel_BuyCoins", buy.transform, false);
            Add<dfLabel>("Lbl_Desc", buy.MainObject.transform);
            buy.button_FreeCoins = Add<dfButton>("Btn_FreeCoins", buy.MainObject.transform);
            var noCoins = Add<No_Coins_Controller>("No_Coins_Controller");
            noCoins.MainObject = Panel("Panel_NoCoins", noCoins.transform, false);
            noCoins.button_FreeCoins = Button("Btn_FreeCoins", noCoins.MainObject.transform);

            var mainUI = Add<MainUI_Controller>("MainUI_Controller");
            // The main menu panel starts inactive. The labels in its top panel are bound to the
            // controller's TotalCoin and TotalStar.
            var menu = (mainUI.MainObject = Panel("Panel_MainMenu", mainUI.transform, false)).transform;
            mainUI.TopPanel = Panel("Panel_Top", menu).transform;
            Bind(Add<dfLabel>("LBL_TotalCoin", mainUI.TopPanel), mainUI, "TotalCoin");
            Bind(Add<dfLabel>("LBL_TotalStar", mainUI.TopPanel), mainUI, "TotalStar");
            mainUI.Icon_Sound = Add<dfSprite>("Icon_Sound", menu).transform;
            mainUI.Remove_Ads_Button = Button("Btn_RemoveAds", menu);
            mainUI.FreeCoinsButton = Add<dfButton>("Btn_FreeCoins", menu);
            mainUI.WaitButton = Add<dfButton>("Btn_Wait", menu);
            // Range(2, 5) gives players 2 to 6. Each button gets an unlock key such as
            // "Player_2_Unlocked". Player 1's button is added separately in PlayerManager's list.
            mainUI.Player_Button_List = Enumerable.Range(2, 5).Select(i => UnlockButton(i, menu)).ToList();

            var players = Add<PlayerManager>("PlayerManager");
            players.StartAnimator = intro;
            mainUI.AllPlayerObject = Obj("AllPlayers");
            // One z value per menu player, close to the menu camera's z of -60.
            float[] spotZ = { -60f, -58.69f, -61.3f, -57f, -63.45f, -65f };
            players.PlayerList = Enumerable.Range(0, 6)
                .Select(i => Put(Obj("Player_" + (i + 1), mainUI.AllPlayerObject.transform, typeof(Animation)), i % 3 == 0 || i == 5 ? 5f : 2f, 0f, spotZ[i])).ToList();
            // Btn_Player_1 comes first, then players 2 to 6, so button i lines up with
            // PlayerList[i].
            players.Player_Button_List = new[] { Button("Btn_Player_1", menu) }.Concat(mainUI.Player_Button_List.Select(b => b.gameObject)).ToList();
        }

        /// <summary>A promotion's title, text and icon, as PromoController and GameOver_Controller show it.</summary>
        static (Transform, Transform, Transform) Promo(Transform parent) =>
            (Add<dfLabel>("Ad_Title", parent).transform, Add<dfLabel>("Ad_Desc", parent).transform, Add<dfWebSprite>("Ad_Icon", parent).transform);

        /// <summary>A property binding on the label: its text follows the source's member each frame.</summary>
        static Transform Bind(dfLabel label, Component source, string member)
        {
            // The binding's source is the component, its member is the field or property name, and
            // its target is the label. The label's transform is returned so it can be stored
            // directly.
            var binding = label.gameObject.AddComponent<dfPropertyBinding>();
            (binding.DataSource, binding.DataMember, binding.DataTarget) = (source, member, label);
            return label.transform;
        }

        static PlayerBtn_Controller UnlockButton(int player, Transform menu)
        {
            // Each unlock button also carries a dfPanel. Its locked state is a button and its
            // unlocked state is a sprite.
            var button = Add<PlayerBtn_Controller>("Btn_Player_" + player, menu, typeof(dfPanel));
            button.UnlockKey = "Player_" + player + "_Unlocked";
            button.LockedObject = Button("Btn_Unlock", button.transform);
            button.UnlockedObject = Add<dfSprite>("Sprite_Unlocked", button.transform).gameObject;
            return button;
        }

        /// <summary>A mission panel as Mgr_Missions.UpdateMissionValues reads it.</summary>
        static Transform MissionSet(Transform parent)
        {
            var set = Panel("MissionSet", parent).transform;
            // Three missions, Mission_01 to Mission_03, each with a label and two sprites, plus
            // two labels on the set itself.
            for (int i = 1; i <= 3; i++)
            {
                var mission = Panel("Mission_0" + i, set).transform;
                Add<dfLabel>("Mission_Label", mission);
                Many<dfSprite>(mission, "Mission_PG", "Misson_OK");
            }
            Many<dfLabel>(set, "LBL_NxtScoreLevel", "LBL_Congrats");
            return set;
        }

        /// <summary>The daily mission panel as Mgr_DailyMissions.UpdateDailyMissionValues reads it.</summary>
        static Transform DailyMissionSet(Transform parent)
        {
            var set = Panel("DailyMissionSet", parent).transform;
            // Five daily missions, D_Mission_01 to D_Mission_05, plus three status labels on the
            // set.
            for (int i = 1; i <= 5; i++)
            {
                var day = Panel("D_Mission_0" + i, set).transform;
                Add<dfSprite>("Mission_PG", day);
                // The chained assignment hides both the OK and the CD sprites, so only the
                // progress sprite starts visible.
                Add<dfSprite>("Mission_OK", day).IsVisible = Add<dfSprite>("Mission_CD", day).IsVisible = false;
            }
            Many<dfLabel>(set, "LBL_DataConnection", "LBL_Next_Mission", "LBL_NxtScoreLevel");
            return set;
        }

        static Transform PopUp(string name, Transform parent)
        {
            // The pop-up panel starts inactive, at the stored position, with a single label.
            var popUp = Panel(name, parent, false);
            popUp.GetComponent<dfPanel>().Position = new Vector3(0f, 640f, 0f);
            Add<dfLabel>("PopUp_Label", popUp.transform);
            return popUp.transform;
        }

        static Transform PowerUpBar(int index, Transform parent)
        {
            var bar = Add<dfProgressBar>("PB_PowerUp_" + index, parent);
            // The bar is created both hidden and disabled.
            bar.IsVisible = bar.IsEnabled = false;
            Add<dfSprite>("Icon", bar.transform);
            return bar.transform;
        }

        /// <summary>A loader part: inactive until GameLoader enables it.</summary>
        static T Part<T>(string name) where T : Component
        {
            // The whole object is deactivated, not only the component, so its Awake waits until
            // the loader activates it.
            var part = Add<T>(name);
            part.gameObject.SetActive(false);
            return part;
        }

        /// <summary>A piece of the world that MainManager enables; it reports loaded at once.</summary>
        static MyLoader World(string name, Type kind)
        {
            var piece = Obj(name, null, kind);
            // Three props at x -8, at z -70, -60 and -50 relative to the piece.
            for (int i = 0; i < 3; i++)
                Put(Obj(name + "_Prop_" + i, piece.transform, typeof(MeshRenderer)), -8f, 0f, -70f + 10f * i);
            var loader = piece.AddComponent<MyLoader>();
            // IsLoaded is set before the piece is deactivated, so it reports loaded as soon as
            // MainManager enables it.
            loader.IsLoaded = true;
            piece.SetActive(false);
            return loader;
        }

        /// <summary>ObjectManager's pooled prefabs, kept out of the scene as assets.</summary>
        static void FillPools(ObjectManager objects)
        {
            // The pool root stays in the scene. DummyObject is placed under it at (-100, 0, -100).
            objects.ParentGamePrefab = Obj("Pool").transform;
            objects.DummyObject = Put(Obj("DummyObject", objects.ParentGamePrefab), -100f, 0f, -100f);
            objects.Coin = Asset(Coin("Coin", null));
            var coinSet = Obj("Coin_Set", null, typeof(Coin_Parent));
            // The coin set holds five child coins, and its Coin_Parent lists their controllers in
            // child order.
            coinSet.GetComponent<Coin_Parent>().m_Coins = Enumerable.Range(0, 5).Select(i => Coin("Coin_" + i, coinSet.transform).GetComponent<Coin_Controller>()).ToList();
            objects.Coin_Set = Asset(coinSet);

            // A trigger box 1 unit high-centred, 2 tall and 1 long. Its leaf quad is a child of
            // the star.
            var star = Trigger(Obj("Star", null, typeof(Star_Controller)), 1f, 2f, 1f);
            Obj("Obj_Star", star.transform, typeof(MeshRenderer));
            star.GetComponent<Star_Controller>().CombineFXQuad = LeafQuad(star.transform);
            objects.Star = Asset(star);

            // Each power-up model becomes its own asset before the set itself is made into one.
            var power = Trigger(Obj("Power_Set", null, typeof(PowerUp_Controller)), 1f, 2f, 1f).GetComponent<PowerUp_Controller>();
            power.CombineFXQuad = LeafQuad(power.transform);
            power.Magnet_Prefab = Asset(Obj("PU_Magnet", null, typeof(MeshRenderer)));
            power.DoubleX_Prefab = Asset(Obj("PU_DoubleX", null, typeof(MeshRenderer)));
            power.Shield_Prefab = Asset(Obj("PU_Shield", null, typeof(MeshRenderer)));
            power.Turbo_Prefab = Asset(Obj("PU_Turbo", null, typeof(MeshRenderer)));
            power.HealthKit_Prefab = Asset(Obj("PU_HealthKit", null, typeof(MeshRenderer)));
            objects.Power_Set = Asset(power.gameObject);

            // Heights worked out from centre and height: the small barricade spans y 0 to 1, the
            // large one y 0.5 to 2.5, and the vehicles y 0 to 3 over a length of 10 or 8.
            objects.Barricade_Small = Asset(Obstacle("Barricade_Small", Obstacle_Controller.ObstacleType.Jumpable, 0.5f, 1f, 0.5f));
            objects.Barricade_Large = Asset(Obstacle("Barricade_Large", Obstacle_Controller.ObstacleType.Duckable, 1.5f, 2f, 0.5f));
            objects.Loco_Bus = Asset(Obstacle("Loco_Bus", Obstacle_Controller.ObstacleType.Normal, 1.5f, 3f, 10f));
            objects.Loco_Truck_1 = Asset(Obstacle("Loco_Truck_1", Obstacle_Controller.ObstacleType.Normal, 1.5f, 3f, 8f));
        }

        static GameObject Coin(string name, Transform parent)
        {
            // A coin's trigger box spans y 0 to 1 and is 1 unit long. The visible mesh is a
            // separate child.
            var coin = Trigger(Obj(name, parent, typeof(Coin_Controller)), 0.5f, 1f, 1f);
            Obj("Obj_Coin", coin.transform, typeof(MeshRenderer));
            return coin;
        }

        static GameObject Obstacle(string name, Obstacle_Controller.ObstacleType type, float centerY, float height, float length)
        {
            var obstacle = Trigger(Obj(name, null, typeof(Obstacle_Controller), typeof(MeshRenderer)), centerY, height, length);
            // The type given here is stored on the obstacle's controller as OBC_Type.
            obstacle.GetComponent<Obstacle_Controller>().OBC_Type = type;
            return obstacle;
        }

        /// <summary>The pulsing quad of a pickup, with the leaves it throws when picked.</summary>
        static Transform LeafQuad(Transform parent)
        {
            var quad = Obj("CombineFXQuad", parent).transform;
            // Eight numbered leaves plus one static leaf, all children of the quad.
            for (int i = 0; i < 8; i++)
                Obj("Leaf_" + i, quad, typeof(MeshRenderer));
            Obj("Leaf_Static", quad, typeof(MeshRenderer));
            return quad;
        }

        /// <summary>
        /// One obstacle set, 72 units long. The first six (the easy band, and the demo set) block only
        /// the footpaths; the rest take turns among four layouts of barriers, vehicles and pickups.
        /// </summary>
        static GameObject ObstacleSet(int index)
        {
            // Every set is tagged ObstaclePrefab, and its name matches the path it is registered
            // under in Build.
            var set = Obj("Pf_Obstacle_" + index.ToString("00"), null, typeof(ObstaclePrefab_Controller));
            set.tag = "ObstaclePrefab";
            var root = set.transform;
            // Indexes 0 to 5 take the -1 case. After that, index % 4 chooses the layout: 6 gives
            // case 2, 7 the default case, 8 case 0 and 9 case 1.
            switch (index < 6 ? -1 : index % 4)
            {
                case -1:
                    Node(root, ObjectNode.Type.Coin_Set, 2, 8f);
                    // The arc's lane cycles with the index: sets 0 to 5 put it in lanes 1, 2, 3,
                    // 1, 2, 3.
                    CoinArc(root, 1 + index % 3, 35f);
                    Node(root, ObjectNode.Type.Star, 3, 50f);
                    Node(root, ObjectNode.Type.Power_Set, 2, 62f);
                    // Lanes 0 and 4 lie at x -5 and 5, outside lanes 1 to 3 at x -2.5 to 2.5.
                    // These barricades therefore stand beside the running lanes.
                    Node(root, ObjectNode.Type.Barricade_Small, 0, 30f);
                    Node(root, ObjectNode.Type.Barricade_Small, 4, 55f);
                    Signs(root, 4, 20f);
                    break;
                case 0:
                    for (int lane = 1; lane <= 3; lane++)
                    {
                        Node(root, ObjectNode.Type.Barricade_Small, lane, 20f);
                        Node(root, ObjectNode.Type.Barricade_Large, lane, 50f);
                    }
                    // The detector is three lanes wide (7.5 units) and sits at y 2.5 above the row
                    // of small barricades at z 20.
                    Put(Trigger(Obj("JumpOverDetector", root, typeof(JumpOverDetector_Controller)), 0f, 0.5f, 1f, 3f * LaneWidth), 0f, 2.5f, 20f);
                    Node(root, ObjectNode.Type.Coin_Set, 2, 28f);
                    break;
                case 1:
                    Vehicle(root, ObjectNode.Type.Loco_Bus, 3, 60f);
                    Node(root, ObjectNode.Type.Loco_Truck_1, 1, 30f);
                    Node(root, ObjectNode.Type.Coin_Set, 2, 10f);
                    Node(root, ObjectNode.Type.Star, 2, 45f);
                    Signs(root, 0, 5f);
                    break;
                case 2:
                    // Entry and exit sit in lane 4, at x 5, at z 20 and 40.
                    Put(Trigger(Obj("SliderEntry", root, typeof(SliderEntry)), 1f, 2f, 1f), Lane(4), 0f, 20f);
                    Put(Trigger(Obj("SliderExit", root, typeof(SliderExit)), 1f, 2f, 1f), Lane(4), 0f, 40f);
                    CoinArc(root, 2, 15f);
                    Node(root, ObjectNode.Type.Barricade_Large, 2, 45f);
                    Node(root, ObjectNode.Type.Barricade_Small, 1, 45f);
                    Node(root, ObjectNode.Type.Power_Set, 3, 30f);
                    break;
                default:
                    Node(root, ObjectNode.Type.Barricade_Small, 3, 15f);
                    Vehicle(root, ObjectNode.Type.Loco_Truck_1, 1, 50f);
                    Node(root, ObjectNode.Type.Coin_Set, 2, 30f);
                    CoinArc(root, 3, 50f);
                    break;
            }
            return set;
        }

        /// <summary>
        /// Lane 2 maps to x 0. Lane 1 gives -2.5, lane 3 gives 2.5, and lanes 0 and 4 give -5 and
        /// 5.
        /// </summary>
        static float Lane(int lane) => (lane - 2) * LaneWidth;

        static ObjectNode Node(Transform parent, ObjectNode.Type type, int lane, float z)
        {
            // The node is named after its type, for example Node_Coin_Set, and placed at the
            // lane's x and the given z, on local y 0.
            var node = Put(Obj("Node_" + type, parent, typeof(ObjectNode)), Lane(lane), 0f, z).GetComponent<ObjectNode>();
            node.ObjType = type;
            return node;
        }

        static void CoinArc(Transform parent, int lane, float z) =>
            Put(Obj("CoinArc", parent, typeof(CoinChain_Controller)), Lane(lane), 0f, z);

        /// <summary>A vehicle that drives at the runner once it comes within reach.</summary>
        static void Vehicle(Transform parent, ObjectNode.Type type, int lane, float z)
        {
            // The vehicle's parent is tagged Loco_Parent and holds its node as a child.
            var loco = Put(Obj("Loco_Parent", parent, typeof(DynamicLocomotive_Controller)), Lane(lane), 0f, z);
            loco.tag = "Loco_Parent";
            // Lane 2, the middle one, puts the node at the vehicle's own place.
            loco.GetComponent<DynamicLocomotive_Controller>().PrefabNode = Node(loco.transform, type, 2, 0f);
        }

        static void Signs(Transform parent, int lane, float z)
        {
            // The signs are pushed 2 units further out from the centre than their lane: lane 4
            // gives x 7, and lane 0 gives x -7.
            var signs = Put(Obj("Traffic_Signs", parent, typeof(Traffic_Signs)), Lane(lane) + Mathf.Sign(Lane(lane)) * 2f, 0f, z);
            signs.GetComponent<Traffic_Signs>().m_SignCollection = Enumerable.Range(0, 3)
                .Select(i => Obj("Sign_" + i, signs.transform, typeof(MeshRenderer))).ToList();
        }

        static GameObject Trigger(GameObject go, float centerY, float height, float length, float width = 1.5f)
        {
            // The trigger box is centred on the object's x and z. Only its height, its length
            // along z and its width (1.5 by default) change.
            var box = go.AddComponent<BoxCollider>();
            box.isTrigger = true;
            box.center = new Vector3(0f, centerY, 0f);
            box.size = new Vector3(width, height, length);
            return go;
        }

        static GameObject Asset(GameObject root)
        {
            // The object is returned unchanged, so the call can sit inside an assignment.
            EngineHost.MakeAsset(root);
            return root;
        }

        static GameObject Obj(string name, Transform parent = null, params Type[] components)
        {
            var go = new GameObject(name);
            // With worldPositionStays false, the values set later through Put are local to the
            // parent.
            if (parent != null)
                go.transform.SetParent(parent, false);
            foreach (var component in components)
                go.AddComponent(component);
            return go;
        }

        /// <summary>
        /// T goes first, so GetComponent&lt;T&gt; returns the component this call just added, and
        /// the extra types are added after it.
        /// </summary>
        static T Add<T>(string name, Transform parent = null, params Type[] more) where T : Component =>
            Obj(name, parent, more.Prepend(typeof(T)).ToArray()).GetComponent<T>();

        static void Many<T>(Transform parent, params string[] names) where T : Component
        {
            foreach (var name in names)
                Add<T>(name, parent);
        }

        static GameObject Panel(string name, Transform parent, bool active = true)
        {
            var panel = Obj(name, parent, typeof(dfPanel));
            // Inactive panels hide all their children, and FindObjectsOfType in the screen command
            // skips them.
            panel.SetActive(active);
            return panel;
        }

        static GameObject Button(string name, Transform parent) => Add<dfButton>(name, parent).gameObject;

        static GameObject Put(GameObject go, float x, float y, float z)
        {
            go.transform.localPosition = new Vector3(x, y, z);
            return go;
        }

        /// <summary>A blank clip of that name and length, added to the object's Animation.</summary>
        static AnimationClip Clip(GameObject owner, string name, float length)
        {
            // The clip is empty and is registered with the Animation component under its own name,
            // so it can be looked up by that name.
            var clip = new AnimationClip { name = name, length = length };
            owner.GetComponent<Animation>().AddClip(clip, name);
            return clip;
        }

        /// <summary>
        /// One second of silence: 44100 samples at 44100 Hz on a single channel, not streamed.
        /// </summary>
        static AudioClip Sound(string name) => AudioClip.Create(name, 44100, 1, 44100, false);
    }
}
