// The level scenes: one builder for every level, with what differs between levels as data. The hero fights from
// six cover points in a row along x (facing +z); the HUD, the UI camera and the prefabs the scripts spawn.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>Unity's Ignore Raycast layer: the hero's parts, its arrows and the cover triggers, which the camera's ray passes.</summary>
    const int IgnoreRaycast = 2;

    /// <summary>A clip of the art: its name, length, wrap mode and its events (time, function, int parameter).</summary>
    static AnimationClip Clip(string name, float length, WrapMode wrap, params object[] events)
    {
        AnimationClip c = new AnimationClip { name = name, length = length, wrapMode = wrap };
        // Events come in triples of time, function name and int parameter, and each triple adds
        // one event. The casts unbox exactly, so a time written as an int such as 1 instead of 1f
        // throws InvalidCastException, and so does a parameter given as a float. Death's triple
        // 1.5f, "KillUnit", 0 gives one event at 1.5 s.
        for (int i = 0; i + 2 < events.Length + 1; i += 3)
            c.AddEvent(new AnimationEvent { time = (float)events[i], functionName = (string)events[i + 1], intParameter = (int)events[i + 2] });
        return c;
    }

    static Animation Clips(GameObject g, params AnimationClip[] clips)
    {
        Animation a = g.AddComponent<Animation>();
        // Each clip is registered under its own name, so the scripts can play it only by the exact
        // name given to Clip.
        foreach (AnimationClip c in clips) a.AddClip(c, c.name);
        return a;
    }

    /// <summary>
    /// Builds a whole level: camera, ground, six linked cover points, HUD, UI camera, hero, enemies
    /// and support powers, then the extras picked by level name. The hero is made before Hud, which
    /// stores it, and Enemies runs before the catapults, which are stored on its spawner. Returns
    /// the hero.
    /// </summary>
    static GameObject Level(string name)
    {
        Camera cam = Make.Camera("Main Camera", new Vector3(0, 2f, -10f), false, 55f);
        GameObject ground = Make.Obj("Ground", Vector3.zero);
        BoxCollider g = ground.AddComponent<BoxCollider>();
        // The ground box is 300 wide and 1 thick, lowered by half its height so its top face lies
        // at y 0.
        g.size = new Vector3(300f, 1f, 300f);
        g.center = new Vector3(0, -0.5f, 0);

        // Cover points, chained left to right.
        CoverTrigger1[] covers = new CoverTrigger1[6];
        for (int i = 0; i < covers.Length; i++)
        {
            // The covers sit 5 apart at x -10, -5, 0, 5, 10 and 15, just above the ground.
            GameObject c = Make.Obj("Cover" + (i + 1), new Vector3(-10f + 5f * i, 0.1f, 0));
            c.layer = IgnoreRaycast;
            BoxCollider t = c.AddComponent<BoxCollider>();
            t.isTrigger = true;
            // The trigger is 1 by 3 by 1, raised by half its height so it spans 0 to 3 above the
            // cover's own position.
            t.size = new Vector3(1f, 3f, 1f);
            t.center = new Vector3(0, 1.5f, 0);
            covers[i] = c.AddComponent<CoverTrigger1>();
            covers[i].coverPointNum = i + 1;
            covers[i]._minAngle = -60;
            covers[i]._maxAngle = 60;
            // The cover and uncover picks cycle through the first three enum values, so covers 1
            // and 4, 2 and 5, and 3 and 6 share the same pair.
            covers[i]._coverAnimation = (CoverTrigger1.CPtsCoverAnims)(i % 3);
            covers[i]._unCoverAnimation = (CoverTrigger1.CPtsUnCoverAnims)(i % 3);
            covers[i]._AnimToPrevCPoint = CoverTrigger1.CPtsTraversalAnims.SprintRun;
            covers[i]._AnimToNextCPoint = CoverTrigger1.CPtsTraversalAnims.RajiniDiveRoll;
            // Odd-numbered covers get the camera on the right, even ones on the left.
            covers[i]._camOffsetSide = i % 2 == 0 ? CoverTrigger1.CameraOffsetSide.Right : CoverTrigger1.CameraOffsetSide.Left;
        }
        // The links come in a second pass because each neighbour must exist before it can be
        // referenced. The first cover gets no previous point and the last no next, leaving those
        // fields unset.
        for (int i = 0; i < covers.Length; i++)
        {
            if (i > 0) covers[i]._prevCoverPoint = covers[i - 1].transform;
            if (i < covers.Length - 1) covers[i]._nextCoverPoint = covers[i + 1].transform;
        }

        // The HUD object is made here and filled by Hud once the hero exists.
        GameObject hud = Make.Obj("HUD", Vector3.zero);
        hud.tag = "HUD";
        GameObject uiCam = UICamera();
        GameObject hero = Hero(covers);
        Hud(hud, hero);
        // Throws for a level name missing from LevelWaves.
        AISpawnSystem spawner = Enemies(name);
        // Palace levels use the particle rain; court-room and tutorial levels use prefab arrows.
        SupportPowers(hero.GetComponent<NORVAVOController>(), name.StartsWith("PalaceGrounds"));
        // The catapults sit at z 30, nearer than the spawn points at 45. Level 4 gets one on the
        // left; level 5 gets one on each side, at x -8 and 8.
        if (name == "PalaceGrounds_Lvl04") spawner.CatapultRefLvl4 = EnemyCatapult("EnemyCatapult4", new Vector3(-8f, 0, 30f));
        if (name == "PalaceGrounds_Lvl05")
        {
            spawner.CatapultRefLvl5 = EnemyCatapult("EnemyCatapult5", new Vector3(-8f, 0, 30f));
            spawner.CatapultRefLvl6 = EnemyCatapult("EnemyCatapult6", new Vector3(8f, 0, 30f));
        }

        GameObject status = Make.Obj("ingamestatusDisplay", new Vector3(0, 8f, 10f));
        // The status object and its text prefab both sit at (0, 8, 10), above and ahead of the
        // covers, and the text starts empty.
        status.AddComponent<ingamestatusDisplay>().statusObject = Engine.Prefab(() => Make.Text("statusMessage", new Vector3(0, 8f, 10f), "").gameObject);
        Make.Obj("Vulture", new Vector3(0, 25f, 40f)).AddComponent<Vulture>();
        Make.Obj("windmill", new Vector3(-30f, 5f, 60f)).AddComponent<rotateSimple>();
        // Only court-room levels get the running dog, at speed 6 with a looping run clip.
        if (name.StartsWith("CourtRoom"))
        {
            GameObject dog = Make.Obj("Doberman", new Vector3(12f, 0, 30f));
            dog.AddComponent<NavMeshAgent>().speed = 6f;
            Clips(dog, Clip("DB_Run", 0.5f, WrapMode.Loop));
            dog.AddComponent<Dboerman>();
        }
        if (name == "Tutorial_Level")
        {
            // Only the tutorial places a practice archer, off to the left beyond the outermost
            // cover at x -10.
            GameObject target = Make.Obj("PracticeArcher", new Vector3(-15f, 0.1f, 12f));
            target.AddComponent<CharacterController>().height = 1.8f;
            target.AddComponent<ArcherTest>();
        }
        // A wall 200 wide and 10 high at z 60, behind the spawn points at z 45.
        Make.Obj("backWall", new Vector3(0, 5f, 60f)).AddComponent<BoxCollider>().size = new Vector3(200f, 10f, 1f);
        return hero;
    }

    /// <summary>
    /// Builds the player: the controller collider, skeleton, hidden armour parts, a collision
    /// trigger, the animation set, the control scripts, the bow and arrow attach points, and the
    /// prefabs the controller spawns. It needs at least six covers, since Cover1 to Cover6 read
    /// indexes 0 to 5; Level always passes six.
    /// </summary>
    static GameObject Hero(CoverTrigger1[] covers)
    {
        GameObject hero = Make.Obj("Player", Vector3.zero);
        hero.tag = "Player";
        hero.layer = IgnoreRaycast;
        CharacterController cc = hero.AddComponent<CharacterController>();
        // A centre at 1 with a height of 2 makes the capsule span y 0 to 2, with its feet on the
        // ground.
        cc.center = new Vector3(0, 1f, 0);
        cc.height = 2f;
        cc.radius = 0.4f;
        hero.AddComponent<AudioSource>();
        // spline is used below both as the node LookAtCrossHair rotates and as its target.
        Transform spline = Make.Obj("Spline_02_J", new Vector3(0, 1.2f, 0), Make.Obj("Spline_01_J", new Vector3(0, 1f, 0), Make.Obj("Root_J", new Vector3(0, 1f, 0), hero.transform).transform).transform).transform;
        GameObject geometry = Make.Obj("Geometry", Vector3.zero, hero.transform);
        // Each armour part gets a renderer that is switched off from the start.
        foreach (string part in new[] { "Lt_hand_Armour1", "Rt_hand_Armour1", "Lt_leg_Armour", "Rt_leg_Armour", "Lt_hand_Armour2", "Rt_hand_Armour2", "Armour1" })
            Make.Obj(part, Vector3.zero, geometry.transform).AddComponent<SkinnedMeshRenderer>().enabled = false;
        GameObject body = Make.Obj("NORVAVO_Collision", new Vector3(0, 1f, 0), hero.transform);
        body.AddComponent<BoxCollider>().size = new Vector3(0.8f, 2f, 0.8f);
        // The collider is fetched again with GetComponent, since the size assignment above keeps
        // no variable for it.
        body.GetComponent<BoxCollider>().isTrigger = true;
        body.AddComponent<NORVAVO_Collision>();
        body.layer = IgnoreRaycast;

        const WrapMode once = WrapMode.Once, loop = WrapMode.Loop, hold = WrapMode.ClampForever;
        // The events below pass this integer value of the Aim state to ChangePlayerState. It is
        // taken from the enum at compile time, so reordering CharacterState changes the value the
        // clips carry.
        const int aim = (int)NORVAVOController.CharacterState.Aim;
        // The normal and split shots differ only in the arrow state passed at 0.25 s, 0 against 3.
        // The rapid-fire clip loops every 0.4 s, so WaitingForApproval, ChangeArrowState,
        // PlayRapidFireAudio and SpawnNewArrow repeat each cycle. The crouch, left-cover and
        // right-cover clips pass 1, 2 and 3 to CoverIdleAnims at their end.
        Clips(hero,
            Clip("AimIdle", 1f, loop), Clip("IntroRunDive", 1f, loop),
            Clip("RajiniShoot", 0.6f, once, 0.25f, "ChangeArrowState", 0, 0.55f, "ChangePlayerState", aim),
            Clip("RajiniSplitShoot", 0.6f, once, 0.25f, "ChangeArrowState", 3, 0.55f, "ChangePlayerState", aim),
            Clip("RajiniRShoot", 0.4f, loop, 0f, "WaitingForApproval", 0, 0.1f, "ChangeArrowState", 0, 0.1f, "PlayRapidFireAudio", 0, 0.3f, "SpawnNewArrow", 0),
            Clip("RapidShootBlend", 0.5f, once, 0.45f, "ChangePlayerState", aim),
            Clip("RajiniCrouch", 0.5f, once, 0.5f, "CoverIdleAnims", 1), Clip("RajiniLCover", 0.5f, once, 0.5f, "CoverIdleAnims", 2),
            Clip("RajiniRCover", 0.5f, once, 0.5f, "CoverIdleAnims", 3),
            Clip("CrouchBreath", 2f, loop), Clip("LCoverIdle", 2f, loop), Clip("RCoverIdle", 2f, loop),
            Clip("RajiniGetUp", 0.5f, once, 0.5f, "ChangePlayerState", aim), Clip("RajiniLGetout", 0.5f, once, 0.5f, "ChangePlayerState", aim),
            Clip("RajiniRGetout", 0.5f, once, 0.5f, "ChangePlayerState", aim),
            Clip("SprintRun", 1f, loop), Clip("RajiniDiveRoll", 1f, loop), Clip("RajiniRoll", 1f, loop), Clip("RajiniSwatTrunL", 1f, loop),
            Clip("RajiniSwatTrunR", 1f, loop), Clip("Rajinirun", 1f, loop), Clip("Cartwheel", 1f, loop),
            Clip("NORVAVO_GetHit_Shortened", 0.6f, hold),
            RainOfArrowsClip("ROA_C"), RainOfArrowsClip("ROA_L"), RainOfArrowsClip("ROA_R"),
            Clip("Victory_A", 3f, hold, 2.5f, "VictoryAnimationCompleted", 0), Clip("Defeated", 3f, hold, 2.5f, "DefeatedAnimationCompleted", 0));

        NORVAVOController c = hero.AddComponent<NORVAVOController>();
        hero.AddComponent<NORVAVOCameraController>();
        PlayerGratification grat = hero.AddComponent<PlayerGratification>();
        grat.m_GUISkin = new GUISkin();
        grat.m_BloodSmearRef = Make.Tex("bloodSmear");
        LookAtCrossHair look = hero.AddComponent<LookAtCrossHair>();
        look._nodeToRotate = spline;
        look._target = spline;

        c.Cover1 = covers[0].transform; c.Cover2 = covers[1].transform; c.Cover3 = covers[2].transform;
        c.Cover4 = covers[3].transform; c.Cover5 = covers[4].transform; c.Cover6 = covers[5].transform;
        // The bow point lies left of the body and the arrow point right of it, 0.3 and 0.2 forward
        // respectively.
        c.BowAttachPt = Make.Obj("BowAttachPt", new Vector3(-0.3f, 1.4f, 0.3f), hero.transform).transform;
        c.ArrowAttachPt = Make.Obj("ArrowAttachPt", new Vector3(0.2f, 1.5f, 0.2f), hero.transform).transform;
        GameObject bow = Make.Obj("Bow", c.BowAttachPt.position, c.BowAttachPt);
        Make.Obj("Bow1", bow.transform.position, bow.transform);
        Make.Obj("Bow2", bow.transform.position, bow.transform);
        Clips(bow, Clip("Bownormal", 0.5f, once), Clip("BowShoot", 0.5f, once), Clip("Strech", 0.5f, once), Clip("Bow_ROA_C", 1f, once),
            Clip("Bow_ROA_R", 1f, once), Clip("RapidFire", 0.4f, loop));
        bow.AddComponent<LL_Bow>();
        c.BowSpawned = bow.transform;
        // Each prefab is built by its own function through Engine.Prefab and kept as a transform.
        c.Arrow = Engine.Prefab(ArrowPrefab).transform;
        c._catapultPrefab = Engine.Prefab(PlayerCatapult).transform;
        c._areaMarkerModel = Engine.Prefab(() => Make.Obj("AreaMarker", Vector3.zero)).transform;
        c._victoryCamAnimObjectRef = Engine.Prefab(() => CameraMove("VictoryCamera")).transform;
        c._defeatedCamAnimObjectRef = Engine.Prefab(() => CameraMove("DefeatedCamera")).transform;
        // Damage per hit rises from arrows at 5, through spears at 8 and axes at 10, to bombs at
        // 15 and catapults at 20.
        c.m_DamageFromArrows = 5f; c.m_DamageFromAxes = 10f; c.m_DamageFromSpears = 8f; c.m_DamageFromBombs = 15f; c.m_DamageFromCatapults = 20f;
        return hero;
    }

    /// <summary>The hero's rain-of-arrows clip: the bow and arrow turn up, the camera follows the arrow, and the
    /// rain begins before the hero settles back in cover.</summary>
    static AnimationClip RainOfArrowsClip(string name)
    {
        // All events fall inside the 2 s clip: bow at 0.3 s, arrow at 0.5 s, camera follow at 0.8
        // s, then ROAAnimComplete at 1.5 s and ROAAinmCompletedEvent at 1.9 s. The centre, left
        // and right rain clips all use these same timings.
        return Clip(name, 2f, WrapMode.Once, 0.3f, "SetBowRotation", 0, 0.5f, "SetArrowRotation", 0, 0.8f, "SetCamFollowROA", 0,
            1.5f, "ROAAnimComplete", 0, 1.9f, "ROAAinmCompletedEvent", 0);
    }

    /// <summary>The rain of arrows: falling arrows as prefabs (court-room levels) or as the tagged particle systems
    /// (palace levels), and the launch effects on the hero's arrow.</summary>
    static void SupportPowers(NORVAVOController c, bool particles)
    {
        // The flag picks the rain mode, yet both the prefab and the three tagged particle systems
        // are made for every level.
        c.m_ParticleMethod = particles;
        c.m_NumberOfArrows = 20;
        c.m_TimeForRainOfArrows = 2f;
        c.m_DelayAfterROAAnimation = 0.5f;
        c.m_RainOfArrowsPrefab = Engine.Prefab(() => { GameObject a = Make.Obj("RainArrow", Vector3.zero); a.tag = "Weapon"; a.AddComponent<RainOfArrows_Arrow>(); return a; });
        c.m_RainOfArrowsLaunchParticlePrefab = Engine.Prefab(() => { GameObject p = Make.Obj("ROALaunch", Vector3.zero); p.AddComponent<ParticleSystem>(); p.AddComponent<PFX_Script>(); return p; });
        c.m_RainOfArrowsLaunchTrailParticlePrefab = Engine.Prefab(() => { GameObject p = Make.Obj("ROATrail", Vector3.zero); p.AddComponent<ParticleSystem>(); p.AddComponent<PFX_Script>(); return p; });
        // Three tagged rain systems at x -10, 0 and 10, 20 up and 20 forward over the field.
        for (int i = 0; i < 3; i++)
        {
            GameObject rain = Make.Obj("RainOfArrows" + i, new Vector3(-10f + 10f * i, 20f, 20f));
            rain.tag = "ROA_Tag";
            rain.AddComponent<ParticleSystem>();
        }
    }

    /// <summary>A siege catapult of the enemy: Catapult with its model (Catapult_AI, tagged EnemyCatapult, a trigger to
    /// take arrows, the stone joint, and its Throw and Dismantle clips) and its boulder.</summary>
    static GameObject EnemyCatapult(string name, Vector3 position)
    {
        GameObject g = Make.Obj(name, position);
        Catapult c = g.AddComponent<Catapult>();
        c._maxFireInterval = 6;
        c._boulder = Engine.Prefab(BoulderPrefab).transform;
        // The model is built inside the lambda as its own prefab and stored as a transform; the
        // boulder comes from the same BoulderPrefab that the player's catapult uses.
        c._catapultModel = Engine.Prefab(() =>
        {
            GameObject m = Make.Obj("CatapultModel", Vector3.zero);
            m.tag = "EnemyCatapult";
            BoxCollider box = m.AddComponent<BoxCollider>();
            box.isTrigger = true;
            // The arrow trigger is 3 by 3 by 4, raised so it spans y 0 to 3.
            box.size = new Vector3(3f, 3f, 4f);
            box.center = new Vector3(0, 1.5f, 0);
            // The stone joint sits at the top, 3 up and 1.5 forward, under Root_J.
            Make.Obj("Catapult_Stone_J", new Vector3(0, 3f, 1.5f), Make.Obj("Root_J", Vector3.zero, m.transform).transform);
            // ThrowBoulder fires at 0.6 s of the 1 s throw. DismantleDestroy fires at 1.9 s of the
            // 2 s dismantle clip, which holds its last frame.
            Clips(m, Clip("Throw", 1f, WrapMode.Once, 0.6f, "ThrowBoulder", 0), Clip("Dismantle", 2f, WrapMode.ClampForever, 1.9f, "DismantleDestroy", 0));
            Catapult_AI ai = m.AddComponent<Catapult_AI>();
            // The three damages are a tenth, a half and all of the 100 maximum health.
            ai.m_MaxHealth = 100f;
            ai.m_DamageFromArrows = 10f;
            ai.m_DamageFromExplosiveArrows = 50f;
            ai.m_DamageFromPlayerCatapult = 100f;
            return m;
        }).transform;
        return g;
    }

    /// <summary>The end-of-level camera move: its "Take 001" clip carries the camera joint round the hero.</summary>
    static GameObject CameraMove(string name)
    {
        GameObject g = Make.Obj(name, Vector3.zero);
        // The camera joint starts 2.5 up and 4 behind its root.
        Make.Obj("Death_Camera_J", new Vector3(0, 2.5f, -4f), Make.Obj("Death_Camera_Root", Vector3.zero, g.transform).transform);
        Clips(g, Clip("Take 001", 3f, WrapMode.ClampForever));
        return g;
    }

    /// <summary>The arrow: tagged Weapon, a trigger box with a kinematic rigidbody, its mesh and its front node.</summary>
    static GameObject ArrowPrefab()
    {
        // Reuses the weapon box, then thins it to 0.05 across.
        GameObject a = Weapon("Arrow");
        a.tag = "Weapon";
        a.layer = IgnoreRaycast;
        a.GetComponent<BoxCollider>().size = new Vector3(0.05f, 0.05f, 0.8f);
        Make.Obj("Arrow", Vector3.zero, a.transform).AddComponent<SkinnedMeshRenderer>();
        // The front node sits 0.4 ahead of Arrow_J, half the box's 0.8 length.
        Make.Obj("mh_Frntnode", new Vector3(0, 0, 0.4f), Make.Obj("Arrow_J", Vector3.zero, a.transform).transform);
        HL_Arrow arrow = a.AddComponent<HL_Arrow>();
        arrow.TargetGuider = Make.Obj("TargetGuider", Vector3.zero, a.transform).transform;
        // Detaching right after creation leaves the guider as a separate root object that no
        // longer moves with the arrow; the field keeps its reference.
        arrow.TargetGuider.parent = null;
        arrow._explosonPFX = Engine.Prefab(Explosion);
        return a;
    }

    /// <summary>An explosive arrow's blast: a weapon-tagged sphere that hurts what it touches, gone after 3 s.</summary>
    static GameObject Explosion()
    {
        GameObject e = Make.Obj("Explosion", Vector3.zero);
        e.tag = "Weapon";
        SphereCollider s = e.AddComponent<SphereCollider>();
        s.isTrigger = true;
        s.radius = 3f;
        e.AddComponent<Rigidbody>().isKinematic = true;
        e.AddComponent<ParticleSystem>();
        e.AddComponent<HL_Arrow>();
        e.AddComponent<ExplosionPFX>();
        e.AddComponent<PFX_Script>();
        return e;
    }

    /// <summary>
    /// The player's catapult gets only a boulder; no model, fire interval or health is set on it.
    /// </summary>
    static GameObject PlayerCatapult()
    {
        GameObject c = Make.Obj("PlayerCatapult", Vector3.zero);
        Catapult cat = c.AddComponent<Catapult>();
        cat._boulder = Engine.Prefab(BoulderPrefab).transform;
        return c;
    }

    static GameObject BoulderPrefab()
    {
        GameObject b = Make.Obj("Boulder", Vector3.zero);
        b.AddComponent<MeshRenderer>();
        b.AddComponent<ParticleSystem>();
        b.AddComponent<SphereCollider>().radius = 0.5f;
        Rigidbody r = b.AddComponent<Rigidbody>();
        // Kinematic and without gravity, the boulder moves only where script places it, while its
        // sphere still takes part in collisions.
        r.isKinematic = true;
        r.useGravity = false;
        b.AddComponent<Boulder>().m_BoudlerDebris = Engine.Prefab(() => { GameObject d = Make.Obj("BoulderDebris", Vector3.zero); d.AddComponent<PFX_Script>(); return d; });
        return b;
    }

    /// <summary>The HUD object: HUD with its crosshair GUITexture and button art, StatTracker and ScorecardScreen.</summary>
    static void Hud(GameObject hud, GameObject hero)
    {
        // Attaches the three HUD-side scripts and wires the crosshair, text, button art and music
        // onto HUD.
        HUD h = hud.AddComponent<HUD>();
        hud.AddComponent<StatTracker>();
        hud.AddComponent<ScorecardScreen>();
        h._player = hero;
        GameObject cross = Make.Obj("Crosshair", new Vector3(0.5f, 0.5f, 0));
        // A GUITexture is placed in viewport space, so (0.5, 0.5) is the screen centre; a zero
        // scale leaves its size to the texture's pixelInset alone.
        cross.transform.localScale = Vector3.zero;
        h._guiTexture = cross.AddComponent<GUITexture>();
        h._guiTexture.texture = Make.Tex("crosshair");
        h._guiText = Make.Obj("HUDText", new Vector3(0.5f, 0.9f, 0)).AddComponent<GUIText>();
        // Every public field of HUD declared exactly as Texture gets a texture named after the
        // field. The type test is an exact match, so a field declared as Texture2D would be
        // skipped.
        foreach (var f in typeof(HUD).GetFields().Where(f => f.FieldType == typeof(Texture)))
            f.SetValue(h, Make.Tex(f.Name));
        h.BgmusicHandler = Engine.Prefab(() =>
        {
            GameObject m = Make.Obj("BgMusic", Vector3.zero);
            m.AddComponent<AudioSource>().clip = new AudioClip { name = "music" };
            m.AddComponent<MenuBGMusicHandler>();
            return m;
        });
    }

    /// <summary>The UI camera with the 3D HUD: the in-game UI (health bar, traversal and catapult buttons) and the defeated screen.</summary>
    static GameObject UICamera()
    {
        // The UI camera is parked 1000 below the level, so its orthographic view looks at the UI
        // objects built around it, away from the level at y 0.
        GameObject ui = Make.Obj("UICamera", new Vector3(0, -1000f, 0));
        ui.tag = "UIHealthCam";
        ui.AddComponent<Camera>().orthographic = true;
        // All in-game UI pieces share the ingameUI position, 10 in front of the camera.
        GameObject inGame = Make.Obj("ingameUI", ui.transform.position + new Vector3(0, 0, 10f), ui.transform);
        three3dHud t = ui.AddComponent<three3dHud>();
        t.inGameUI = inGame;
        t.leftButton = Make.Obj("leftButton", inGame.transform.position, inGame.transform);
        t.rightButton = Make.Obj("rightButton", inGame.transform.position, inGame.transform);
        t.catapultButton = Make.Obj("catapultButton", inGame.transform.position, inGame.transform);
        // The defeated screen and its button are GUIElements in viewport space with zero scale, so
        // their text and pixelInset set their size.
        t.DeafeatedScreen = Make.Obj("DefeatedScreen", new Vector3(0.5f, 0.6f, 0), ui.transform);
        t.DeafeatedScreen.transform.localScale = Vector3.zero;
        t.DeafeatedScreen.AddComponent<GUIText>().text = "DEFEATED";
        GameObject menuButton = Make.Obj("MainMenuButton", new Vector3(0.5f, 0.4f, 0), t.DeafeatedScreen.transform);
        menuButton.transform.localScale = Vector3.zero;
        GUITexture b = menuButton.AddComponent<GUITexture>();
        b.texture = Make.Tex("mainMenuButton");
        // The inset centres a 200 by 80 pixel button on its point, at 0.4 of the screen height.
        b.pixelInset = new Rect(-100f, -40f, 200f, 80f);
        // The health bars, the scar and the arm base are all children of ingameUI and start at its
        // position.
        healthControl hc = ui.AddComponent<healthControl>();
        hc.redBar = Make.Obj("redBar", inGame.transform.position, inGame.transform).transform;
        hc.yellbar = Make.Obj("yellowBar", inGame.transform.position, inGame.transform).transform;
        hc.whitebar = Make.Obj("whiteBar", inGame.transform.position, inGame.transform).transform;
        hc.scarObj = Make.Obj("scar", inGame.transform.position, inGame.transform).transform;
        hc.armbase = Make.Obj("armBase", inGame.transform.position, inGame.transform).transform;
        hc.armbaseRender = hc.armbase.gameObject.AddComponent<MeshRenderer>();
        hc.scarRender = hc.scarObj.gameObject.AddComponent<MeshRenderer>();
        hc.anyObj = inGame;
        hc.redHealthMat = new Material { mainTexture = Make.Tex("redHealth") };
        hc.yelloHealthMat = new Material { mainTexture = Make.Tex("yellowHealth") };
        return ui;
    }
}

public static partial class Scenes
{
    /// <summary>The siege levels' catapult tutorial: its rects (centres and sizes as screen fractions), art and styles.</summary>
    static GameObject CatapultTutorial()
    {
        GameObject g = Make.Obj("CatapultTutorial", Vector3.zero);
        cataPultTutorialScreen t = g.AddComponent<cataPultTutorialScreen>();
        // The background covers 0.8 of the screen around its centre. The title and its smear share
        // y 0.25, with the smear 0.02 taller; the content sits at 0.5 and the button at 0.78.
        t.BgRect = new Rect(0.5f, 0.5f, 0.8f, 0.8f);
        t.TitleSmearRect = new Rect(0.5f, 0.25f, 0.6f, 0.12f);
        t.TitleRect = new Rect(0.5f, 0.25f, 0.6f, 0.1f);
        t.TextContentRect = new Rect(0.5f, 0.5f, 0.6f, 0.3f);
        t.ButtonRect = new Rect(0.5f, 0.78f, 0.2f, 0.1f);
        t.BgTexture = Make.Tex("tutorialBg");
        t.SmearTexture = Make.Tex("smear");
        t.TitleStyle = new GUIStyle();
        t.ContentStyle = new GUIStyle();
        t.ButtonStyle = new GUIStyle();
        return g;
    }
}
