using System.Collections;
using System.Linq;
using System.Reflection;
using Fentaza.Dreamscapes;
using Fentaza.Dreamscapes.Utility;
using Fentaza.Dreamscapes.UI;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace GamePlayer
{
    /// <summary>
    /// "05-Match-Three": the level of BookKeepingMatchThreeLoadData.currentLoadoutData. An orthographic camera of size 8
    /// sees 120 screen points a board unit, and cells are 1 unit apart around the screen centre (540, 960), so cell
    /// (column, row) of a C x R board is at x = 540 + 120 * (column - (C - 1) / 2), y = 960 + 120 * ((R - 1) / 2 - row).
    /// Board: cells "Board/Grid c,r" with their frame, tiles "Tiles/Tile c,r" with their colour's (or kind's) sprite on
    /// "Frame" (a bomb shows its kind below it: "Across" or "Down" for a stripe, "Area", "Rainbow"), decorations and
    /// elements under "Board"; blasts, effects and combo texts under "Effects". UI: the HUD with the goals, the boosters
    /// and the settings with Quit (MatchThree_InGame), the quit question (MatchThree_Quit), the booster advice
    /// (MatchThree_Advice), the retry loadout (Generic_Loadout) and reward (MainMenu_Reward) it leads to, the out-of-moves
    /// offer to play on (MatchThree_OutOfMoves), the result (MatchThree_Result) and the lose screen (MatchThree_Lose).
    /// </summary>
    public static class MatchThreeScene
    {
        public static void Build()
        {
            var camera = new GameObject("Main Camera").AddComponent<Camera>();
            camera.tag = "MainCamera";
            // The camera's half-height is 8 units, so 16 units span a 1920-point-high screen: 1920
            // / 16 = 120 points a unit.
            camera.orthographicSize = 8;
            // At z = -10 the camera looks toward +z, at the board at z 0.
            camera.transform.position = new Vector3(0, 0, -10);
            SceneKit.EventSystem();

            var tiles = new GameObject("Tiles").AddComponent<DynamicPoolManager>();
            var effects = new GameObject("Effects").AddComponent<DynamicPoolManager>();
            new GameObject("TileController").AddComponent<TileController>();
            var tracker = new GameObject("SolutionTracker").AddComponent<SolutionTracker>();
            tracker.particleSuggester = SceneKit.Sprite(tracker.transform, "Hint", "Effects/Hint").gameObject;
            tracker.additionalParticleSuggester = SceneKit.Sprite(tracker.transform, "Hint Pair", "Effects/Hint").gameObject;
            var reshuffle = new GameObject("Reshuffle");
            reshuffle.AddComponent<Animator>();
            var canvasReshuffle = reshuffle.AddComponent<CanvasReshuffle>();
            canvasReshuffle.particleReshuffleBegin = SceneKit.Child(reshuffle.transform, "Reshuffling", false);
            canvasReshuffle.particleReshuffleFinish = SceneKit.Child(reshuffle.transform, "Reshuffled", false);

            var goalPool = new GameObject("Goal Pops").AddComponent<GoalObjectPool>();
            var goalObjects = ScriptableObject.CreateInstance<GoalObjectMapData>();
            var assets = ScriptableObject.CreateInstance<MatchThreeAssets>();
            var boosters = new GameObject("Boosters").AddComponent<InGameBoosterController>();
            var bonusBombs = new GameObject("Bonus Bombs").AddComponent<BonusBombSpawner>();
            // Seven units up is y = 960 + 120 * 7 = 1800, near the top of the screen.
            bonusBombs.transform.position = new Vector3(0, 7, 0);
            var bonusCoins = new GameObject("Bonus Coins");
            bonusCoins.AddComponent<DynamicPoolManager>();
            var coinSpawner = bonusCoins.AddComponent<BonusCoinCollectSpawner>();
            coinSpawner.collectPoint = SceneKit.Child(bonusCoins.transform, "Coin Counter").transform;
            // This is x = 540 + 120 * 4 = 1020 and y = 1800, toward the top right.
            coinSpawner.collectPoint.position = new Vector3(4, 7, 0);
            bonusCoins.AddComponent<BonusCoinTextUpdater>();
            var rule = new GameObject("Rule Effect").AddComponent<RuleParticleEffect>();
            var specialAsset = ScriptableObject.CreateInstance<MatchThreeSpecialAsset>();
            GameObject ui;
            UIState[] services;
            // Everything made in this block is a template the scene makes copies of. That includes
            // the windows and the other objects made with no parent.
            using (Engine.Prefabs())
            {
                assets.gridPrefab = GridPrefab<GridTile>("Grid");
                var tileAnimator = TileAnimator();
                assets.tilePrefab = TilePrefab<Tile>("Tile", tileAnimator);
                assets.tileSpawnerPrefab = new GameObject("Tile Spawner", typeof(TileSpawner));
                goalPool.goalObjectPopPrefab = GoalPopPrefab(goalObjects);
                BoardKinds(assets, tileAnimator);
                bonusBombs.bonusBombParticlePrefab = Pooled<BonusBombParticle>("Bonus Bomb");
                bonusBombs.bonusBombParticlePrefab.GetComponent<BonusBombParticle>().changeBombEffectPrefab = Effect("Bomb Change", 0.3f);
                coinSpawner.bonusCollectCoinPrefab = Pooled<BonusCoinCollectParticle>("Coin");
                var coinAnimator = new RuntimeAnimatorController("Coin");
                coinAnimator.AddState("Idle", new AnimationClip("Coin@Idle", 1f));
                coinSpawner.bonusCollectCoinPrefab.AddComponent<Animator>().runtimeAnimatorController = coinAnimator;
                rule.ruleParticleEffectPrefab = Effect("Extra Moves", 0.3f);
                // The list is read by position. Positions 0 and 1 have no text prefab, and
                // positions 2 to 4 show these words.
                foreach (string combo in new[] { null, null, "Sweet!", "Great!", "Amazing!" })
                    specialAsset.matchThreeComboTextEffectDataList.Add(new MatchThreeSpecialAsset.MatchThreeComboTextEffectData { comboTextEffectPrefab = combo == null ? null : ComboText(combo) });
                ui = Windows();
                services = ServiceWindows.Build(ui.transform);
            }

            var installer = SceneKit.Installer<MatchThreeSceneInstaller>();
            // With tileGap (1, -1), columns step one unit to the right and rows one unit down, as
            // in the formula above. On a 6-column board, column 0 is at x = 540 + 120 * (0 - 2.5)
            // = 240. gridMask must name the layer GridPrefab puts cells on.
            installer.matchThreeSetting = new MatchThreeSetting
            {
                tileGap = new Vector2(1, -1),
                zGap = new Vector2(0.01f, 0.01f),
                mechanicType = MechanicType.SWAP,
                tileSpeed = 6,
                tileAcceleration = 30,
                maxSpeed = 20,
                gridMask = LayerMask.GetMask("Grid"),
            };
            installer.matchThreeSpecialSetting = new MatchThreeSpecialSetting { requireChocoNotDestroyed = true };
            installer.dynamicPoolTile = tiles;
            installer.dynamicPoolExplosion = effects;
            installer.solutionTracker = tracker;
            installer.goalObjectPool = goalPool;
            installer.inGameBoosterController = boosters;
            installer.bonusBombSpawner = bonusBombs;
            installer.matchThreeSpecialAsset = specialAsset;
            SceneContext context = SceneKit.Context(installer, SceneKit.Installer<GameplayUIInstaller>());

            var assetsInstaller = ScriptableObject.CreateInstance<MatchThreeAssetsInstaller>();
            assetsInstaller.matchThreeAssets = assets;
            assetsInstaller.bombComboDataCollection = ScriptableObject.CreateInstance<MatchThreeBombComboDataCollection>();
            assetsInstaller.matchThreeAudioData = new MatchThreeAudioData();
            var goalAssetInstaller = ScriptableObject.CreateInstance<MatchThreeGoalAssetInstaller>();
            goalAssetInstaller.goalObjectMapData = goalObjects;
            var globalAssetInstaller = ScriptableObject.CreateInstance<MatchThreeGlobalAssetInstaller>();
            globalAssetInstaller.goalObjectMapData = ScriptableObject.CreateInstance<GoalSpriteMapData>();
            context.ScriptableObjectInstallers.AddRange(new ScriptableObjectInstaller[] { assetsInstaller, goalAssetInstaller, globalAssetInstaller });

            // Each state that names a window needs a window of that name among the ones built here
            // or by ServiceWindows. Transition_BlockerModal names none.
            UiPrefab.Install(context, "05-Match-Three", new[] { ui }, services.Concat(new[] {
                UiPrefab.State(EnumState.MatchThree_InGame, EnumWindowBehavior.Replace, EnumWindowName.MatchThree_InGame),
                UiPrefab.State(EnumState.MatchThree_Quit, EnumWindowBehavior.None, EnumWindowName.MatchThree_Quit),
                UiPrefab.State(EnumState.MatchThree_Advice, EnumWindowBehavior.None, EnumWindowName.MatchThree_Advice),
                UiPrefab.State(EnumState.Generic_Loadout, EnumWindowBehavior.None, EnumWindowName.Generic_Loadout),
                UiPrefab.State(EnumState.MainMenu_Reward, EnumWindowBehavior.None, EnumWindowName.MainMenu_Reward),
                UiPrefab.State(EnumState.Transition_BlockerModal, EnumWindowBehavior.None),
                UiPrefab.State(EnumState.MatchThree_OutOfMoves, EnumWindowBehavior.Replace, EnumWindowName.MatchThree_OutOfMoves),
                UiPrefab.State(EnumState.MatchThree_Result, EnumWindowBehavior.Replace, EnumWindowName.MatchThree_Result),
                UiPrefab.State(EnumState.MatchThree_Lose, EnumWindowBehavior.Replace, EnumWindowName.MatchThree_Lose) }).ToArray());
        }

        /// <summary>The frame animation of the tiles: Idle, and Match (0.2 s, then the tile goes back to its pool).</summary>
        static RuntimeAnimatorController TileAnimator()
        {
            var controller = new RuntimeAnimatorController("Tile");
            controller.AddState("Idle");
            // The behaviour on Match returns the tile to its pool when the 0.2 s clip is done.
            controller.AddState("Match", new AnimationClip("Tile@Match", 0.2f)).AddStateMachineBehaviour<TileFrameFinishMatchAnimationBehavior>();
            controller.GetState("Match").AddExitTransition("Idle");
            // A tile enters Match from any state when the "Match" parameter fires.
            controller.AddAnyStateTransition("Match", "Match");
            return controller;
        }

        /// <summary>
        /// A tile of the class: the tile with its selection and its views, and the "Frame" child that shows the kind and
        /// plays the match.
        /// </summary>
        static GameObject TilePrefab<T>(string name, RuntimeAnimatorController controller) where T : Tile
        {
            var root = new GameObject(name);
            root.AddComponent<MatchThreeBaseTileViewController>();
            var frame = new GameObject("Frame");
            // Passing false keeps the frame's local position at zero, on the tile.
            frame.transform.SetParent(root.transform, false);
            frame.AddComponent<Animator>().runtimeAnimatorController = controller;
            var renderer = frame.AddComponent<SpriteRenderer>();
            frame.AddComponent<MatchThreeTileViewComponent>().component = renderer;
            var frameAnimator = frame.AddComponent<TileFrameAnimator>();
            var tile = root.AddComponent<T>();
            tile.spriteRenderer = renderer;
            tile.tileFrameAnimator = frameAnimator;
            // The frame animator and the tile refer to each other, and the selection reaches the
            // animator too.
            frameAnimator.tile = tile;
            tile.tileSelectable = root.AddComponent<TileSelectable>();
            tile.tileSelectable.tileFrameAnimator = frameAnimator;
            return root;
        }

        /// <summary>A cell of the class: on the "Grid" layer that blasts look for, with its frame's sixteen pieces.</summary>
        static GameObject GridPrefab<T>(string name) where T : GridTile
        {
            // This is the layer gridMask looks for. NameToLayer only finds a layer the project
            // defines.
            var grid = new GameObject(name, typeof(T), typeof(BoxCollider2D)) { layer = LayerMask.NameToLayer("Grid") };
            var border = grid.AddComponent<GridBorder>();
            // Every public field of GridBorder gets a child SpriteRenderer named after the field.
            // FieldInfo.SetValue throws on a field that cannot hold a SpriteRenderer.
            foreach (FieldInfo piece in typeof(GridBorder).GetFields())
                piece.SetValue(border, new GameObject(piece.Name, typeof(SpriteRenderer)) { transform = { parent = grid.transform } }.GetComponent<SpriteRenderer>());
            return grid;
        }

        static TileData Kind(string id) { return TileDataCenter.Instance.GetData<TileData>(id); }

        static AbstractAssetData Board(string id) { return TileDataCenter.Instance.GetData<AbstractAssetData>(id); }

        /// <summary>
        /// What stands for each kind of the board's data on it: the chocolate, the bombs with their blasts, the exit cell
        /// (for clovers), the lotus, the ice over tiles, the gnome, the teleporter, the clover receiver and the colour
        /// switcher; and the board's frame.
        /// </summary>
        static void BoardKinds(MatchThreeAssets assets, RuntimeAnimatorController tileAnimator)
        {
            Kind("Chocolate").prefab = TilePrefab<ChocolateTile>("Chocolate", tileAnimator);
            // A stripe shows its direction with these two sprites, so Bomb gives it no idle
            // sprite.
            GameObject stripe = Bomb<StripeExplosiveTile>("Stripe", Pooled<StripeBombController>("Stripe Blast"), assets, tileAnimator);
            var stripeTile = stripe.GetComponent<StripeExplosiveTile>();
            stripeTile.hStaffSpriteRenderer = SceneKit.Sprite(stripe.transform, "Across", "Bombs/Stripe Across");
            stripeTile.vStaffSpriteRenderer = SceneKit.Sprite(stripe.transform, "Down", "Bombs/Stripe Down");
            Bomb<ExplosiveTile>("Area", Pooled<AreaBombRadius>("Area Blast"), assets, tileAnimator);
            GameObject rainbowBlast = Pooled<RainbowRadius>("Rainbow Blast");
            // Each rainbow blast makes its trails from this template.
            var trail = new GameObject("Trail", typeof(TrailRenderer));
            trail.AddComponent<RainbowTrailEffect>()._trailRenderer = trail.GetComponent<TrailRenderer>();
            rainbowBlast.GetComponent<RainbowRadius>().rainbowTrailEffectPrefab = trail;
            Bomb<ExplosiveTile>("Rainbow", rainbowBlast, assets, tileAnimator);

            // The exit cell takes the Clover kind, which makes it the clovers' way out.
            GameObject wayout = Board("Wayout").prefab = GridPrefab<WayoutGrid>("Wayout");
            wayout.GetComponent<WayoutGrid>().desiredTileData = Kind("Clover");
            SceneKit.Sprite(wayout.transform, "Exit", "Board/Wayout");
            var lotus = new GameObject("Lotus", typeof(SpriteRenderer)).AddComponent<Lotus>();
            lotus.lotusMoveEffect = SceneKit.Child(lotus.transform, "Move").AddComponent<ParticleSystem>();
            lotus.lotusMoveTransform = lotus.lotusMoveEffect.transform;
            Board("Lotus").prefab = lotus.gameObject;
            var ice = new GameObject("Ice").AddComponent<TileDecoration>();
            SceneKit.Set(ice, "frontSpriteRenderer", SceneKit.Child(ice.transform, "Front").AddComponent<SpriteRenderer>());
            SceneKit.Set(ice, "backSpriteRenderer", SceneKit.Child(ice.transform, "Back").AddComponent<SpriteRenderer>());
            Board("Ice").prefab = ice.gameObject;
            Board("Gnome").prefab = new GameObject("Gnome", typeof(SpriteRenderer), typeof(Gnome));
            var teleporter = new GameObject("Teleporter").AddComponent<Teleporter>();
            teleporter.teleportReceiver = SceneKit.Child(teleporter.transform, "Teleport Receiver").AddComponent<TeleportReceiver>();
            teleporter.teleportSpawner = SceneKit.Child(teleporter.transform, "Teleport Spawner").AddComponent<TeleportSpawner>();
            Board("Teleporter").prefab = teleporter.gameObject;
            var receiver = new GameObject("Clover Receiver").AddComponent<CloverReceiver>();
            receiver.receiverTransform = receiver.transform;
            receiver.spriteRenderer = receiver.gameObject.AddComponent<SpriteRenderer>();
            receiver.cloverTileData = Kind("Clover");
            Board("Clover Receiver").prefab = receiver.gameObject;
            var switcher = new GameObject("Color Switcher").AddComponent<ColorSwitcher>();
            switcher.spriteRenderer = switcher.gameObject.AddComponent<SpriteRenderer>();
            switcher.changeColorParticlePrefab = Effect("Color Change", 0.3f);
            Board("Color Switcher").prefab = switcher.gameObject;

            assets.borderData = ScriptableObject.CreateInstance<BorderData>();
            // Every public field of BorderData loads the sprite "Border/" plus the field's name.
            // Resources.Load gives null where no such sprite exists.
            foreach (FieldInfo piece in typeof(BorderData).GetFields())
                piece.SetValue(assets.borderData, Resources.Load<Sprite>("Border/" + piece.Name));
            assets.particleGridGlowPrefab = Effect("Glow", 0.3f);
        }

        /// <summary>
        /// A bomb kind of the scene (in the order stripe, area, rainbow): its tile, made from the tile's frame animation,
        /// its blast, and what shows its kind while it waits.
        /// </summary>
        static GameObject Bomb<T>(string id, GameObject blast, MatchThreeAssets assets, RuntimeAnimatorController tileAnimator) where T : ExplosiveTile
        {
            // The cast throws unless the id's data is ExplosiveData.
            var data = (ExplosiveData)Kind(id);
            data.prefab = TilePrefab<T>(id, tileAnimator);
            data.explosiveRadiusPrefab = blast;
            data.frameAnimator = tileAnimator;
            if (!(data.prefab.GetComponent<T>() is StripeExplosiveTile))
                data.prefab.GetComponent<T>().idleEffect = SceneKit.Sprite(data.prefab.transform, id, "Bombs/" + id).gameObject;
            // Explosives are added in call order: stripe, area, rainbow.
            assets.explosives.Add(data);
            return data.prefab;
        }

        /// <summary>An object of the explosion pool with its component.</summary>
        static GameObject Pooled<T>(string name) where T : Component
        {
            // DynamicPoolObject lets the pool reuse the object.
            return new GameObject(name, typeof(DynamicPoolObject), typeof(T));
        }

        /// <summary>An effect that shows for its length, then turns itself off.</summary>
        static GameObject Effect(string name, float seconds)
        {
            var effect = new GameObject(name);
            effect.AddComponent<EffectLifetime>().seconds = seconds;
            return effect;
        }

        /// <summary>A combo text, shown at the board's centre for a second.</summary>
        static GameObject ComboText(string text)
        {
            GameObject combo = Effect("Combo", 1f);
            combo.AddComponent<Text>().text = text;
            return combo;
        }

        /// <summary>Plays Unity's part of an effect prefab: a particle effect that disables its object when it stops.</summary>
        sealed class EffectLifetime : MonoBehaviour
        {
            public float seconds;

            void OnEnable()
            {
                // Deactivating an object stops its coroutines, so a pooled effect that is enabled
                // again gets a fresh countdown.
                StartCoroutine(TurnOff());
            }

            IEnumerator TurnOff()
            {
                // WaitForSeconds counts scaled time, so a time scale of 0 holds the effect on.
                yield return new WaitForSeconds(seconds);
                // The effect is turned off, not destroyed, so its pool can reuse it.
                gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// The goal item that pops out of a cleared tile (0.3 s) and flies to its goal panel, where the panel counts it, with a
        /// sound as it pops and one as it arrives; the map gives every tile kind its pop animation.
        /// </summary>
        static GameObject GoalPopPrefab(GoalObjectMapData map)
        {
            var pop = new GameObject("Goal Pop");
            var controller = new RuntimeAnimatorController("Goal Pop");
            controller.AddState("Idle");
            var clip = new AnimationClip("Goal Pop@Pop", 0.3f);
            // The event comes at the clip's end. Unity sends it to scripts on the Animator's
            // object, where GoalObjectPop sits.
            clip.AddEvent(new AnimationEvent { functionName = "OnAnimationEnd", time = 0.3f });
            controller.AddState("Pop", clip).AddExitTransition("Idle");
            controller.AddAnyStateTransition("Pop", "Pop");
            pop.AddComponent<Animator>();
            var goalPop = pop.AddComponent<GoalObjectPop>();
            var sounds = pop.AddComponent<GoalObjectAudio>();
            sounds.audioClipOnSpawn = new AudioClip("Goal Pop", 0.3f);
            sounds.audioClipOnArrive = new AudioClip("Goal Arrive", 0.3f);
            var icon = new GameObject("Icon");
            icon.transform.SetParent(pop.transform, false);
            goalPop.goalObjectTransform = icon.transform;
            goalPop.spriteRenderer = icon.AddComponent<SpriteRenderer>();
            // The move runs linearly from start to end. Both scale curves are 0 at their ends, so
            // no extra scale is added.
            goalPop.moveAnimationCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
            goalPop.additionalScaleXAlongMove = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 0));
            goalPop.additionalScaleYAlongMove = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 0));
            map.defaultGoalObjectData.popObjectPrefab = pop;
            // Every tile kind and board kind in these resource folders pops with the same
            // animator.
            foreach (AbstractAssetData kind in Resources.LoadAll<TileData>("Data/Tile Data").Concat(Resources.LoadAll<AbstractAssetData>("Data/Board Data")))
                map.goalObjectDataList.Add(new GoalObjectMapData.GoalObjectData { goalData = kind, basePopAnimator = controller });
            return pop;
        }

        /// <summary>
        /// The windows: the HUD (goal panels, bonus coins, the three shovels with their counts, settings with Quit), the
        /// quit question, the booster advice with the retry loadout and the reward it leads to, the out-of-moves offer
        /// (coins or a rewarded ad, and the bombs it gives), the result and the lose screen, both leading home.
        /// </summary>
        static GameObject Windows()
        {
            GameObject root = SceneKit.Child(null, "MatchThree");

            UIWindowBehaviour game = UiPrefab.Window(root.transform, "Game", EnumWindowName.MatchThree_InGame);
            var hud = game.gameObject.AddComponent<CanvasGUIGame>();
            hud.textLimitLeft = SceneKit.Text(game.transform, "Limit", "");
            hud.textBonusCoin = SceneKit.Text(game.transform, "Bonus", "");
            hud.panelGoalContainer = SceneKit.Child(game.transform, "Goals").transform;
            hud.panelSettings = SceneKit.Child(game.transform, "Settings", false);
            ServiceWindows.NavigationButton(hud.panelSettings.transform, "Quit", EnumButtonBehavior.GoToState, EnumState.MatchThree_Quit);
            Toggle music = SceneKit.Toggle(hud.panelSettings.transform, "Music");
            // This needs the audio manager the first scene built and kept across loads.
            music.isOn = Fentaza.Dreamscapes.Audio.AudioControlManager.Instance.bgmManager.IsMusicOn;
            music.onValueChanged.AddPersistentListener(Fentaza.Dreamscapes.Audio.AudioControlManager.Instance.bgmManager.SetMusic);
            // The shovels lie along the bottom of the screen, under the board.
            GameObject shovels = SceneKit.Child(game.transform, "Boosters");
            // The bar sits 860 points below the window's centre. If that centre is the screen's
            // (960), that leaves 100 points from the bottom.
            shovels.transform.localPosition = new Vector3(0, -860, 0);
            shovels.AddComponent<Animator>().runtimeAnimatorController = BoosterAnimator();
            var toggle = shovels.AddComponent<ToggleBoosterUsedAnimator>();
            // Both events are created empty, so they are never null.
            toggle.eventOnBoosterActivated = new UnityEngine.Events.UnityEvent();
            toggle.eventOnBoosterDeactivated = new UnityEngine.Events.UnityEvent();
            foreach (var (name, type) in new[] { ("Shovel", BoosterType.SHOVEL), ("Shovel Stripe", BoosterType.SHOVEL_STRIPE), ("Shovel Area", BoosterType.SHOVEL_AREA) })
            {
                var shovel = ScriptableObject.CreateInstance<BoosterData>();
                shovel.name = name;
                shovel.boosterType = type;
                shovel.boosterIcon = Resources.Load<Sprite>("Boosters/" + name);
                hud.boosters.Add(shovel);
                hud.boosterButtons.Add(SceneKit.Button(shovels.transform, name, name));
                // Here Count already includes this shovel, so the three sit at x = -300, 0 and
                // 300.
                hud.boosterButtons.Last().transform.localPosition = new Vector3(300 * hud.boosters.Count - 600, 0, 0);
                hud.boosterAmounts.Add(SceneKit.Text(hud.boosterButtons.Last().transform, "Amount", ""));
            }

            UIWindowBehaviour quit = UiPrefab.Window(root.transform, "Quit", EnumWindowName.MatchThree_Quit);
            var quitPanel = quit.gameObject.AddComponent<CanvasGUIQuitMatchThree>();
            SceneKit.Text(quit.transform, "Title", "Quit the level? It counts as lost.");
            SceneKit.Button(quit.transform, "Quit", "Quit").onClick.AddPersistentListener(quitPanel.Quit);
            SceneKit.Button(quit.transform, "Close", "X").onClick.AddPersistentListener(quitPanel.Close);

            UIWindowBehaviour adviceWindow = UiPrefab.Window(root.transform, "Advice", EnumWindowName.MatchThree_Advice);
            var advice = adviceWindow.gameObject.AddComponent<CanvasGUIAdviceWindow>();
            advice.boosterImage = SceneKit.Image(adviceWindow.transform, "Icon");
            advice.informationText = SceneKit.Text(adviceWindow.transform, "Information", "");
            advice.useSection = SceneKit.Child(adviceWindow.transform, "Use");
            advice.buySection = SceneKit.Child(adviceWindow.transform, "Buy");
            advice.textBoosterAmount = SceneKit.Text(advice.buySection.transform, "Amount", "");
            advice.textCost = SceneKit.Text(advice.buySection.transform, "Cost", "");
            advice.buttonBuy = SceneKit.Button(adviceWindow.transform, "Ok", "Ok");
            advice.buttonClose = SceneKit.Button(adviceWindow.transform, "Close", "X");
            advice.eventOnClose = new UnityEngine.Events.UnityEvent();

            ServiceWindows.Loadout(root.transform);
            ServiceWindows.Notice(root.transform, "Reward", EnumWindowName.MainMenu_Reward, "Bought!");
            // Made with no parent: the template each goal panel of the HUD is copied from.
            GameObject goal = SceneKit.Child(null, "Goal");
            hud.panelGoalPrefab = goal.AddComponent<GUIPanelGoal>();
            hud.panelGoalPrefab.imageGoal = SceneKit.Image(goal.transform, "Icon");
            hud.panelGoalPrefab.textProgress = SceneKit.Text(goal.transform, "Left", "");
            hud.panelGoalPrefab.iconSuccess = SceneKit.Image(goal.transform, "Done");
            hud.panelGoalPrefab.iconFailed = SceneKit.Image(goal.transform, "Failed");

            UIWindowBehaviour outOfMoves = UiPrefab.Window(root.transform, "OutOfMoves", EnumWindowName.MatchThree_OutOfMoves);
            var playOn = outOfMoves.gameObject.AddComponent<GUIPanelPlayOn>();
            SceneKit.Text(outOfMoves.transform, "Title", "Out of moves!");
            playOn.goalPanelListContainer = SceneKit.Child(outOfMoves.transform, "Goals").transform;
            GameObject goalIntro = SceneKit.Child(null, "Goal");
            var intro = goalIntro.AddComponent<GUIPanelGoalIntro>();
            intro.imageGoal = SceneKit.Image(goalIntro.transform, "Icon");
            intro.textProgress = SceneKit.Text(goalIntro.transform, "Left", "");
            playOn.goalPanelPrefab = goalIntro;
            playOn.almostThereObject = SceneKit.Text(outOfMoves.transform, "AlmostThere", "Almost there!").gameObject;
            playOn.textRuleExtender = SceneKit.Text(outOfMoves.transform, "Extra", "");
            playOn.buttonPlayOn = SceneKit.Button(outOfMoves.transform, "PlayOn", "Play on");
            playOn.textCost = SceneKit.Text(playOn.buttonPlayOn.transform, "Cost", "");
            playOn.buttonPlayOnAds = SceneKit.Button(outOfMoves.transform, "PlayOnAds", "Watch an ad to play on");
            playOn.buttonClose = SceneKit.Button(outOfMoves.transform, "Close", "X");
            playOn.boosterContainer = SceneKit.Child(outOfMoves.transform, "Boosters").transform;
            SceneKit.Text(playOn.boosterContainer, "Label", "And bombs:");
            GameObject booster = SceneKit.Child(null, "Booster");
            var boosterView = booster.AddComponent<GUIPanelPlayOnBooster>();
            boosterView.imageBooster = SceneKit.Image(booster.transform, "Icon");
            boosterView.textAmount = SceneKit.Text(booster.transform, "Amount", "");
            playOn.playOnBoosterPrefab = booster;
            playOn.skeletonGraphic = SceneKit.Child(outOfMoves.transform, "Character").AddComponent<Spine.Unity.SkeletonGraphic>();

            UIWindowBehaviour result = UiPrefab.Window(root.transform, "Result", EnumWindowName.MatchThree_Result);
            var postWin = result.gameObject.AddComponent<MatchThreePostWinManager>();
            SceneKit.Text(result.transform, "Title", "Level complete!");
            SceneKit.Button(result.transform, "Continue", "Continue").onClick.AddPersistentListener(postWin.BackToEnvironmentAfterWin);

            UIWindowBehaviour lose = UiPrefab.Window(root.transform, "Lose", EnumWindowName.MatchThree_Lose);
            SceneKit.Text(lose.transform, "Title", "Level failed");
            SceneKit.Button(lose.transform, "Continue", "Continue").onClick.AddPersistentListener(postWin.BackToEnvironmentAfterWin);
            return root;
        }

        /// <summary>The booster bar's animation: "On" while a booster waits for a tile, "Off" once it is put back or used.</summary>
        static RuntimeAnimatorController BoosterAnimator()
        {
            var controller = new RuntimeAnimatorController("Boosters");
            controller.AddState("Off");
            controller.AddState("On");
            // "Trigger-Enter" switches the bar on from any state, and "Trigger-Exit" switches it
            // off.
            controller.AddAnyStateTransition("On", "Trigger-Enter");
            controller.AddAnyStateTransition("Off", "Trigger-Exit");
            return controller;
        }
    }
}
