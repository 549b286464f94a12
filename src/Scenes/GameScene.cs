/*
 * Builds the Game scene in code. Build makes the canvas, GameController and GamePlayUI first,
 * since nearly every later step hangs objects on them or fills their fields; it then adds sound,
 * ads, the effect pools and the stadium dressing, the field, the ball and both characters, wires
 * input and the skill manager to those objects, and fills the HUD and panels. The skill,
 * tournament and sharing parts come last because they read fields that BuildHud and BuildPanels
 * set, such as panelsGamePlay.panelHUD, panelResult and panelPause. GROUND, GOAL_X, GOAL_HEIGHT
 * and SIDES place and name the paired left and right objects, and the helpers At, Box, Draw,
 * Effect and Animate do the repeated setup.
 */
using System.Collections.Generic;
using Plugin;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The Game scene: the field, the ball, both characters, the managers, the HUD and its panels, as the
/// scene file holds them. The skill, tournament and sharing parts are built by the partial methods of
/// the files beside it, once GamePlayUI exists. The persistent managers (LoadSceneManager,
/// PlayFabController, GoogleAnalyticsControl) come from the Home scene.
/// </summary>
public static partial class GameScene
{
    /// <summary>Top of the ground, where the goals stand.</summary>
    const float GROUND = -3.5f;
    /// <summary>x of each goal's centre; the mouth opens from 8.45 to the net at 10.35.</summary>
    const float GOAL_X = 9.6f;
    /// <summary>
    /// The net box is this tall, and the crossbar's box sits just above it, centred at GOAL_HEIGHT
    /// + 0.15 = 3.65 over the ground.
    /// </summary>
    const float GOAL_HEIGHT = 3.5f;
    /// <summary>
    /// Index 0 is the left side and 1 the right one, in every loop over pairs: goals, scores,
    /// avatars and result or intro figures.
    /// </summary>
    static readonly string[] SIDES = { "Left", "Right" };

    /// <summary>
    /// The order matters: goalHolder reads game.goalLeft and goalRight, which only BuildField sets;
    /// cpu.head needs the skin that BuildCharacter made; the partial parts need the panels built
    /// just before them.
    /// </summary>
    public static void Build()
    {
        Transform canvas = SceneTools.Obj("Canvas").transform;
        GameController game = SceneTools.Add<GameController>("GameController");
        GamePlayUI ui = SceneTools.Add<GamePlayUI>("GamePlayUI", canvas);

        SceneTools.Add<SoundManager>("SoundManager");
        // data supplies the stadium list that BuildDressing walks, so it must exist before that
        // call.
        DataCommon data = Catalogue.CreateDataCommon();
        // Characters drop onto the ground from here.
        data.characterPos = new[] { new Vector3(-4f, GROUND + 1f, 0f), new Vector3(4f, GROUND + 1f, 0f) };
        SceneTools.Add<AdsController>("AdsController");
        SceneTools.Add<ManagerAds>("ManagerAds");
        BuildPools();
        BuildDressing(data);

        BuildField(game);
        BallController ball = BuildBall();
        PlayerControl player = BuildCharacter<PlayerControl>("Player", "Player");
        player.property.moveSpeed = 5f;
        player.property.jumpForce = 9f;
        FsmCpu cpu = BuildCharacter<FsmCpu>("Cpu", "Cpu");
        // The CPU's tuning is a ScriptableObject made in memory and filled by GenData, not loaded
        // from an asset.
        cpu.data = ScriptableObject.CreateInstance<CpuData>();
        cpu.data.GenData();
        cpu.player = player;
        cpu.ball = ball.transform;
        // rootHead is the Head transform that BuildCharacter placed 0.25 above the body's centre.
        cpu.head = cpu.charSkin.rootHead;

        // The player and its input point at each other, and GamePlayUI reaches the same
        // InputControl for the on-screen buttons.
        InputControl input = SceneTools.Add<InputControl>("InputControl");
        input.playerControl = player;
        player.inputControl = input;
        ui.inputControlPlayer = input;
        CharacterSkillManager skills = SceneTools.Add<CharacterSkillManager>("CharacterSkillManager");
        skills.player = player;
        skills.cpu = cpu;
        skills.ball = ball;
        // Left goal first, then right, the same order as SIDES.
        skills.goalHolder = new List<GoalPos> { game.goalLeft, game.goalRight };

        BuildHud(canvas, game, ui);
        BuildPanels(canvas, game, ui);

        BuildSkills(canvas, game, ui);
        BuildTournament(canvas, game, ui);
        BuildSharing(canvas, game, ui);
    }

    /// <summary>
    /// These are void partial methods with no access modifier, so if no file gives one a body, the
    /// compiler drops it together with its call in Build.
    /// </summary>
    static partial void BuildSkills(Transform canvas, GameController game, GamePlayUI ui);
    static partial void BuildTournament(Transform canvas, GameController game, GamePlayUI ui);
    static partial void BuildSharing(Transform canvas, GameController game, GamePlayUI ui);

    #region World
    /// <summary>
    /// The ground (tagged Field), the walls and ceiling, and both goals: GoalPos on the object named
    /// GoalLeft/GoalRight whose net scores on touch, its crossbar TopGoalLeft/TopGoalRight (tagged
    /// GoalBorder) and the front part that follows it.
    /// </summary>
    static void BuildField(GameController game)
    {
        GameObject ground = SceneTools.Obj("Field");
        ground.tag = "Field";
        // The 30 by 2 box has offset -1, so it spans y from GROUND - 2 to GROUND: its top edge
        // lies exactly at -3.5, where characters and goals stand.
        Box(ground, new Vector2(30f, 2f), new Vector2(0f, -1f)).transform.position = new Vector3(0f, GROUND, 0f);
        string[] walls = { "WallLeft", "WallRight", "WallTop" };
        // The side walls, 1 wide at x ±11.1, have inner faces at ±10.6; being 16 tall around y 3,
        // they reach from -5 to 11. The 24-wide ceiling at y 8 spans x from -12 to 12.
        Vector3[] wallPos = { new Vector3(-11.1f, 3f, 0f), new Vector3(11.1f, 3f, 0f), new Vector3(0f, 8f, 0f) };
        Vector2[] wallSize = { new Vector2(1f, 16f), new Vector2(1f, 16f), new Vector2(24f, 1f) };
        for (int i = 0; i < walls.Length; i++)
            Box(SceneTools.Obj(walls[i]), wallSize[i], Vector2.zero).transform.position = wallPos[i];

        GoalPos[] goals = new GoalPos[2];
        for (int i = 0; i < goals.Length; i++)
        {
            // side is -1 for the left goal (i = 0) and +1 for the right, and it mirrors every x
            // offset below.
            float side = i == 0 ? -1f : 1f;
            GoalPos goal = goals[i] = SceneTools.Add<GoalPos>("Goal" + SIDES[i]);
            // The FieldPlay value is taken straight from i, so whichever value is 0 belongs to the
            // left goal.
            goal.fieldGoal = (EnumsManager.FieldPlay)i;
            goal.transform.position = new Vector3(side * GOAL_X, GROUND, 0f);
            // Offsets rather than child positions, so a goal skill's y scale grows the goal from the ground.
            Box(goal.gameObject, new Vector2(0.3f, GOAL_HEIGHT), new Vector2(side * 0.9f, GOAL_HEIGHT / 2f));
            GameObject bar = At(SceneTools.Obj("TopGoal" + SIDES[i], goal.transform), 0f, 0f);
            bar.tag = "GoalBorder";
            // The crossbar's 2.3-wide box centres on the goal, spanning 9.6 ± 1.15 = 8.45 to 10.75
            // for the right goal, at 3.5 to 3.8 above the ground.
            Box(bar, new Vector2(2.3f, 0.3f), new Vector2(0f, GOAL_HEIGHT + 0.15f));
            // Draw is handed no parent, so this front part is placed by copying the goal's world
            // position rather than by being a child of it.
            goal.posGoal2 = Draw("Goal" + SIDES[i] + "Front", null).transform;
            goal.posGoal2.position = goal.transform.position;
            // Both goal effects play once and hide at their last frame.
            goal.effectGoalLarge = Effect("EffectGoalLarge", goal.transform, false);
            goal.effectGoalSmall = Effect("EffectGoalSmall", goal.transform, false);
        }
        game.goalLeft = goals[0];
        game.goalRight = goals[1];
    }

    static BallController BuildBall()
    {
        GameObject go = SceneTools.Obj("Ball");
        go.tag = "Ball";
        go.layer = LayerMask.NameToLayer("Ball");
        BallController ball = go.AddComponent<BallController>();
        ball.rb = go.AddComponent<Rigidbody2D>();
        // A lively ball that rolls on (the stand-in's circles slide rather than roll).
        ball.rb.sharedMaterial = new PhysicsMaterial2D { bounciness = 0.6f, friction = 0.02f };
        CircleCollider2D circle = go.AddComponent<CircleCollider2D>();
        circle.radius = 0.35f;
        ball.colliderBall = circle;
        ball.ball = go.AddComponent<SpriteRenderer>();
        ball.trailRenderer = go.AddComponent<TrailRenderer>();
        // The ball starts 1 above the centre of the field, 4.5 above the ground.
        ball.ballStartingPosition = new Vector3(0f, 1f, 0f);
        ball.effectShootSkill = Effect("EffectShootSkill", go.transform, true);
        // The shoot-skill effect gets the ball's own rigidbody so it can turn to face the ball's
        // motion.
        ball.effectShootSkill.AddComponent<EffectRotateToVelocity>().myRigidbody2D = ball.rb;
        ball.effectFreezeBall = Effect("EffectFreezeBall", go.transform, true);
        return ball;
    }

    /// <summary>
    /// A character: body (head circle, foot box) on layer Player, its skin parts (Head with face,
    /// hat and glasses; the shoe on its turning root), an Animator with a state per
    /// TypeAnimCharacter, and its effects. Side, speeds and place are set when it starts.
    /// </summary>
    static T BuildCharacter<T>(string name, string tag) where T : CharacterControl
    {
        GameObject go = SceneTools.Obj(name);
        go.tag = tag;
        go.layer = LayerMask.NameToLayer("Player");
        Rigidbody2D body = go.AddComponent<Rigidbody2D>();
        body.mass = 5f;
        body.gravityScale = 2.5f;
        // FreezeRotation keeps the body upright when it is hit; bounciness 0 stops it bouncing
        // when it lands.
        body.constraints = RigidbodyConstraints2D.FreezeRotation;
        body.sharedMaterial = new PhysicsMaterial2D { bounciness = 0f };
        CircleCollider2D headShape = go.AddComponent<CircleCollider2D>();
        headShape.radius = 0.6f;
        // The head circle spans y -0.35 to 0.85 around the body's pivot; the foot box below spans
        // -0.7 to -0.2, overlapping it so the two shapes leave no gap.
        headShape.offset = new Vector2(0f, 0.25f);
        Box(go, new Vector2(0.7f, 0.5f), new Vector2(0f, -0.45f));

        CharacterSkin skin = go.AddComponent<CharacterSkin>();
        skin.myAnim = go.AddComponent<Animator>();
        // One state for each TypeAnimCharacter value, named by ToString, so the state names match
        // the enum names; Idle gets 1f and every other state 0.4f.
        foreach (TypeAnimCharacter state in System.Enum.GetValues(typeof(TypeAnimCharacter)))
            skin.myAnim.AddState(state.ToString(), state == TypeAnimCharacter.Idle ? 1f : 0.4f);
        // The Head object sits at 0.25, the same height as the head circle's offset, so the drawn
        // head lies on its collider.
        skin.head = At(SceneTools.Obj("Head", go.transform), 0f, 0.25f).AddComponent<Head>();
        skin.head.head = skin.head.gameObject.AddComponent<SpriteRenderer>();
        skin.head.face = Draw("Face", skin.head.transform);
        skin.rootHead = skin.head.transform;
        // No hat or glasses unless CharacterSkin finds them bought.
        skin.hat = Draw("Hat", skin.rootHead, true);
        skin.glass = Draw("Glass", skin.rootHead, true);
        skin.rootShoe = At(SceneTools.Obj("RootShoe", go.transform), 0f, -0.55f);
        skin.shoe = At(SceneTools.Obj("Shoe", skin.rootShoe.transform), 0f, 0f).AddComponent<Shoe>();
        skin.shoe.shoe = skin.shoe.gameObject.AddComponent<SpriteRenderer>();

        T character = go.AddComponent<T>();
        character.charSkin = skin;
        character.shoe = skin.shoe;
        // Nothing above adds a Movement, so this finds one only if adding T put it there; with
        // none, the next line throws a NullReferenceException.
        character.movement = go.GetComponent<Movement>();
        character.movement.characterControl = character;
        character.objEffectJump = Effect("EffectJump", go.transform, false);
        character.objEffectFreeze = Effect("EffectFreeze", go.transform, true);
        character.objEffectMiniature = Effect("EffectMiniature", go.transform, true);
        character.objEffectGiantPlayer = Effect("EffectGiantPlayer", go.transform, true);
        character.objEffectProgressShootSkill = Effect("EffectProgressShootSkill", go.transform, true);
        character.objEffectUseSkill = Effect("EffectUseSkill", go.transform, true);
        character.mySpriteSkillAvatar = Draw("SkillAvatar", go.transform);
        // The skill avatar stays hidden until something turns it on.
        character.mySpriteSkillAvatar.gameObject.SetActive(false);
        return character;
    }

    /// <summary>The pooled effects: ball and body hits, skill ends, and the goal fireworks.</summary>
    static void BuildPools()
    {
        // Five pooled effect types; each gets 3 copies at start.
        PoolObjectType[] types = { PoolObjectType.HitEffect, PoolObjectType.EffectBallHitOther, PoolObjectType.EffectSkillIceEnd, PoolObjectType.FreezeOppsEnd, PoolObjectType.FireWorkEffect };
        PoolTargetObject[] targets = new PoolTargetObject[types.Length];
        for (int i = 0; i < types.Length; i++)
        {
            // Each hides when its frames end (PanelEffect's own switch-off stops when the panel closes).
            GameObject prefab = Animate(new GameObject(types[i].ToString()).MarkAsPrefab(), false);
            targets[i] = new PoolTargetObject { type = types[i], prefab = prefab, total = 3 };
        }
        // One PoolsList holds all five targets.
        SceneTools.Add<PoolManager>("PoolManager").poolsList = new[] { new PoolsList { targetObject = targets } };
    }

    /// <summary>
    /// The crowd's art (AudienceData), and each stadium template's audience, flickering lights
    /// (MapObject) and passing blimp (MovementGameObject); GameController shows a copy of the current one.
    /// </summary>
    static void BuildDressing(DataCommon data)
    {
        AudienceData art = SceneTools.Add<AudienceData>("AudienceData");
        // Three crowd colours.
        art.AudienceColor = new[] { new Color(0.9f, 0.1f, 0.1f), new Color(0.1f, 0.2f, 0.9f), new Color(1f, 0.9f, 0.1f) };
        // Two groups with two poses each; each pose stacks two layers named by group and pose
        // digits, so group 1, pose 0 uses "Crowd10" and "Shirts10".
        art.GroupAudience = new GroupsAudienceSprite[2];
        for (int g = 0; g < art.GroupAudience.Length; g++)
        {
            AudienceSprite[] poses = new AudienceSprite[2];
            for (int p = 0; p < poses.Length; p++)
                poses[p] = new AudienceSprite { layer = new[] { Catalogue.Art("Crowd" + g + p), Catalogue.Art("Shirts" + g + p) } };
            art.GroupAudience[g] = new GroupsAudienceSprite { audienceSprites = poses };
        }

        // Every stadium template receives its own audience, lights and blimp under its root.
        foreach (StadiumData stadium in data.GetSkinByType<StadiumManager>().ListData)
        {
            Transform root = stadium.Stadium.transform;
            AudienceByStadium crowd = SceneTools.Add<AudienceByStadium>("Audience", root);
            crowd.groupAudience = new Audience[2];
            for (int g = 0; g < crowd.groupAudience.Length; g++)
            {
                // Group x is g * 8 - 4, so the two groups stand at -4 and 4, at height 5.
                GameObject group = At(SceneTools.Obj("AudienceGroup" + g, crowd.transform), g * 8f - 4f, 5f);
                Draw("Crowd", group.transform);
                Draw("Shirts", group.transform);
                // idGroup repeats the index g, which ties each object to the matching group of
                // AudienceData art.
                crowd.groupAudience[g] = new Audience { idGroup = g, audience = group };
            }
            MapObject lights = SceneTools.Add<MapObject>("MapObject", root);
            lights.listParticle = new List<GameObject> { Effect("Light0", lights.transform, true), Effect("Light1", lights.transform, true) };
            MovementGameObject blimp = At(SceneTools.Obj("Blimp", root), -10f, 6.5f).AddComponent<MovementGameObject>();
            // The blimp starts at x -10 heading right within the range -14 to 14, at speed 0.5;
            // Flash is the trigger it fires.
            blimp.rangeLimit = new[] { -14f, 14f };
            blimp.speed = 0.5f;
            blimp.isMoveRight = true;
            blimp.animObject = blimp.gameObject.AddComponent<Animator>();
            blimp.animObject.AddState("Fly", 1f, true);
            blimp.animObject.AddState("Flash", 0.5f);
            blimp.triggerName = "Flash";
            blimp.startTime = 3f;
        }
    }
    #endregion

    #region HUD
    /// <summary>
    /// The on-screen controls (held arrows and jump, kick) and the HUD: scores, clock, names and
    /// avatars, golden-goal notice and the pause button.
    /// </summary>
    static void BuildHud(Transform canvas, GameController game, GamePlayUI ui)
    {
        PanelsGamePlay panels = ui.panelsGamePlay;
        Transform controls = SceneTools.Obj("panelButtonsController", canvas).transform;
        panels.panelButtonsController = controls.gameObject;
        // Left, right and jump need both press and release, so they use Hold; kick needs only a
        // click.
        Hold("btnLeft", controls, ui.HandlePointerLeftDown, ui.HandlePointerLeftUp);
        Hold("btnRight", controls, ui.HandlePointerRightDown, ui.HandlePointerRightUp);
        Hold("btnJump", controls, ui.HandlePointerJumpDown, ui.handlePointerJumpUp);
        SceneTools.Button("btnKick", controls, ui.ButtonKick);

        Transform hud = SceneTools.Obj("panelHUD", canvas).transform;
        panels.panelHUD = hud.gameObject;
        // The HUD's animator gets two states, Idle and change, both given 0f.
        Animator slide = hud.gameObject.AddComponent<Animator>();
        slide.AddState("Idle", 0f, true);
        slide.AddState("change", 0f);
        ui.textScore = new Text[2];
        ui.infoPlayer = new InfoPlayer[2];
        for (int i = 0; i < 2; i++)
        {
            // Each score label starts at "0".
            ui.textScore[i] = SceneTools.Label("textScore" + SIDES[i], hud, "0");
            ui.infoPlayer[i] = new InfoPlayer
            {
                avatarPlayer = SceneTools.Picture("avatarPlayer" + SIDES[i], hud),
                textNamePlayer = SceneTools.Label("textNamePlayer" + SIDES[i], hud)
            };
        }
        ui.timeCountDown = SceneTools.Picture("timeCountDown", hud);
        ui.timeText = SceneTools.Label("timeText", ui.timeCountDown.transform);
        // Flies from below the clock into it when a skill adds time.
        ui.txtTimeEffect = SceneTools.Label("txtTimeEffect", ui.timeCountDown.transform);
        // The time bonus label starts 60 below the clock and hidden.
        ui.txtTimeEffect.transform.localPosition = new Vector3(0f, -60f, 0f);
        ui.txtTimeEffect.gameObject.SetActive(false);
        ui.textGoldenGoal = SceneTools.Label("textGoldenGoal", hud, "Golden goal!").gameObject;
        // Scale zero hides the golden-goal notice while leaving it active, ready to be scaled up.
        ui.textGoldenGoal.transform.localScale = Vector3.zero;
        SceneTools.Button("btnPause", hud, game.Pause);
    }

    /// <summary>
    /// The result, pause, goal-effect and intro panels, closed until the match opens them.
    /// </summary>
    static void BuildPanels(Transform canvas, GameController game, GamePlayUI ui)
    {
        PanelsGamePlay panels = ui.panelsGamePlay;

        PanelResult result = SceneTools.Add<PanelResult>("panelResult", canvas, false);
        panels.panelResult = result;
        Transform r = result.transform;
        ui.imageResult = SceneTools.Picture("imageResult", r);
        // The result title art is indexed Win, Lose, Draw, in that order.
        ui.resultText = new[] { Catalogue.Art("Win"), Catalogue.Art("Lose"), Catalogue.Art("Draw") };
        ui.playerResult = new ShowCharacterResult[2];
        for (int i = 0; i < 2; i++)
        {
            string side = SIDES[i];
            ShowCharacterResult show = ui.playerResult[i] = SceneTools.Add<ShowCharacterResult>("playerResult" + side, r);
            show.head = SceneTools.Picture("resultHead" + side, show.transform);
            show.face = SceneTools.Picture("resultFace" + side, show.transform);
            show.avatar = SceneTools.Picture("resultAvatar" + side, show.transform);
            show.textName = SceneTools.Label("resultName" + side, show.transform);
            show.textScore = SceneTools.Label("resultScore" + side, show.transform);
        }
        ui.boardCoinTrans = SceneTools.Obj("boardCoin", r).AddComponent<RectTransform>();
        ui.totalCoinText = SceneTools.Label("totalCoinText", ui.boardCoinTrans);
        ui.rewardCoinTrans = SceneTools.Obj("rewardCoin", r).AddComponent<RectTransform>();
        ui.rewardText = SceneTools.Label("rewardText", ui.rewardCoinTrans);
        // The coin counter effect writes into rewardText, the label under the reward board.
        result.effectAddCoin = ui.rewardCoinTrans.gameObject.AddComponent<EffectAddCoin>();
        result.effectAddCoin.textCoin = ui.rewardText;
        result.psCoinAdd = Effect("psCoinAdd", r, true);
        ui.psCoinAddTrans = result.psCoinAdd.transform;
        // One group per GameMode value: a single match, then the tournament.
        Transform oneMatch = SceneTools.Obj("groupButtonOneMatch", r).transform;
        Transform tournament = SceneTools.Obj("groupButtonTournament", r).transform;
        // groupButton holds the one-match buttons at index 0 and the tournament buttons at index
        // 1.
        result.groupButton = new[] { oneMatch.gameObject, tournament.gameObject };
        // Indexes 0 to 2 are the one-match buttons and 3 the tournament's Next, in the same order
        // as groupButton.
        ui.btnInResultpanel = new[]
        {
            SceneTools.Button("btnPlayAgain", oneMatch, game.ButtonPlayAgain),
            SceneTools.Button("btnHome", oneMatch, game.ButtonHome),
            SceneTools.Button("btnShop", oneMatch, game.ButtonShop),
            SceneTools.Button("btnNextTournament", tournament, ui.ButtonNextTournament)
        };

        PanelPause pause = SceneTools.Add<PanelPause>("panelPause", canvas, false);
        panels.panelPause = pause;
        SceneTools.Button("btnResume", pause.transform, game.ButtonResume);
        SceneTools.Button("btnHomePause", pause.transform, game.ButtonHome);

        PanelEffect effect = SceneTools.Add<PanelEffect>("panelEffect", canvas, false);
        panels.panelEffect = effect;
        effect.imageGoal = SceneTools.Picture("imageGoal", effect.transform).gameObject;
        effect.effectsPosition = new Transform[3];
        for (int i = 0; i < effect.effectsPosition.Length; i++)
            effect.effectsPosition[i] = At(SceneTools.Obj("fireworks" + i, effect.transform), i * 6f - 6f, 3f).transform;

        // The intro's one-shot animation starts play from its event near the end.
        PanelIntro intro = SceneTools.Add<PanelIntro>("panelIntro", canvas, false);
        panels.panelIntro = intro;
        intro.playerIntro = new PlayerIntro[2];
        for (int i = 0; i < 2; i++)
        {
            intro.playerIntro[i] = new PlayerIntro
            {
                head = SceneTools.Picture("introHead" + SIDES[i], intro.transform),
                face = SceneTools.Picture("introFace" + SIDES[i], intro.transform)
            };
        }
        Animator introAnim = intro.gameObject.AddComponent<Animator>();
        introAnim.AddState("Intro", 3f, true);
        // The event fires at 2.9, inside the 3-long Intro state, calling DeactivePanelIntro on the
        // panel.
        introAnim.AddEvent("Intro", 2.9f, "DeactivePanelIntro");
    }

    /// <summary>A button held down: pointer down and up call the given handlers (an Event Trigger).</summary>
    static void Hold(string name, Transform parent, UnityAction down, UnityAction up)
    {
        EventTrigger trigger = SceneTools.Picture(name, parent).gameObject.AddComponent<EventTrigger>();
        UnityAction[] calls = { down, up };
        EventTriggerType[] ids = { EventTriggerType.PointerDown, EventTriggerType.PointerUp };
        for (int i = 0; i < calls.Length; i++)
        {
            // The handler is copied to a local first: the lambda would otherwise capture the
            // shared loop variable i, which is 2 once the loop ends, and index past the end of the
            // array.
            UnityAction call = calls[i];
            EventTrigger.Entry entry = new EventTrigger.Entry { eventID = ids[i] };
            // The pointer data is ignored; the handler takes no arguments.
            entry.callback.AddListener(data => call());
            trigger.triggers.Add(entry);
        }
    }
    #endregion

    #region Helpers
    static GameObject At(GameObject go, float x, float y)
    {
        // Sets the local position and returns the same object, so a call can wrap the object's
        // creation.
        go.transform.localPosition = new Vector3(x, y, 0f);
        return go;
    }

    static BoxCollider2D Box(GameObject go, Vector2 size, Vector2 offset)
    {
        // A new collider on each call, so one object can carry several, as a character does with
        // its head circle and foot box.
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = size;
        box.offset = offset;
        return box;
    }

    static SpriteRenderer Draw(string name, Transform parent, bool blank = false)
    {
        SpriteRenderer sprite = At(SceneTools.Obj(name, parent), 0f, 0f).AddComponent<SpriteRenderer>();
        // The sprite is looked up by the object's own name; blank leaves it empty.
        if (!blank) sprite.sprite = Catalogue.Art(name);
        return sprite;
    }

    /// <summary>An effect, off until the game shows it: frames played by AnimPlay, looping or hiding at the end.</summary>
    static GameObject Effect(string name, Transform parent, bool loop)
    {
        // The false creates the object switched off; it only shows when the game turns it on.
        return Animate(At(SceneTools.Obj(name, parent, false), 0f, 0f), loop);
    }

    static GameObject Animate(GameObject go, bool loop)
    {
        AnimPlay anim = go.AddComponent<AnimPlay>();
        anim.spriteRender = go.AddComponent<SpriteRenderer>();
        // Frames are the object's name plus 0, 1 and 2, so "EffectJump" plays "EffectJump0" to
        // "EffectJump2".
        anim.listSprite = new[] { Catalogue.Art(go.name + "0"), Catalogue.Art(go.name + "1"), Catalogue.Art(go.name + "2") };
        anim.isLoop = loop;
        // A looping effect stays on; any other hides after its last frame.
        anim.isHideOnEnd = !loop;
        return go;
    }
    #endregion
}
