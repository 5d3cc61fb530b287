// The enemies of a level: the spawner with each level's waves, the four unit prefabs with their rigs, hit zones,
// clips and weapons, the traversal points they take cover at, and the distance markers that bound each type.
using System;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>Each level's waves, one wave a ';', its units by AITypes name.</summary>
    static readonly System.Collections.Generic.Dictionary<string, string> LevelWaves = new System.Collections.Generic.Dictionary<string, string>
    {
        { "Tutorial_Level", "AIT_Archer;AIT_Archer,AIT_Axemen" },
        { "CourtRoom_Lvl01", "AIT_Archer,AIT_Archer;AIT_Axemen,AIT_Archer" },
        { "CourtRoom_Lvl02", "AIT_Archer,AIT_Spearmen;AIT_Axemen,AIT_Bombers" },
        { "CourtRoom_Lvl03", "AIT_Spearmen,AIT_Archer;AIT_Bombers,AIT_ArcherArmored" },
        { "CourtRoom_Lvl04", "AIT_AxemenArmored,AIT_Archer;AIT_Spearmen,AIT_Bombers" },
        { "CourtRoom_Lvl05", "AIT_ArcherArmored,AIT_SpearmenArmored;AIT_BombersArmored,AIT_Axemen" },
        { "PalaceGrounds_Lvl01", "AIT_Archer,AIT_Bombers;AIT_SpearmenArmored,AIT_Axemen" },
        { "PalaceGrounds_Lvl02", "AIT_ArcherArmored,AIT_Axemen;AIT_Bombers,AIT_Spearmen,AIT_Archer" },
        { "PalaceGrounds_Lvl03", "AIT_AxemenArmored,AIT_BombersArmored;AIT_ArcherArmored,AIT_SpearmenArmored" },
        { "PalaceGrounds_Lvl04", "AIT_Archer,AIT_Spearmen;AIT_Axemen,AIT_Bombers" },
        { "PalaceGrounds_Lvl05", "AIT_Archer,AIT_Axemen;AIT_Spearmen,AIT_BombersArmored" },
    };

    /// <summary>
    /// Builds every enemy-side object a level needs, in order: the four distance markers, the
    /// twenty traversal points, the two spawn points and finally the spawner, whose waves come from
    /// LevelWaves. The spawner is returned so Level can hang the siege catapults on it. A level
    /// name missing from LevelWaves throws KeyNotFoundException at the wave lookup, after the
    /// markers and points have already been made.
    /// </summary>
    static AISpawnSystem Enemies(string level)
    {
        // Where each type may take cover: a z band (start is the far end), as AITraversal reads it.
        Distance("ArcherDistance", 26f, 16f);
        // The bands overlap: archers keep farthest (26 to 16), axemen closest (16 to 8), and
        // bombers and spearmen share the middle band of 22 to 12.
        Distance("AxemenDistance", 16f, 8f);
        Distance("BomberDistance", 22f, 12f);
        Distance("SpearmenDistance", 22f, 12f);
        // Four rows of five points each, with x running -12, -6, 0, 6, 12; the steps are whole
        // numbers, so x reaches 0f exactly and the equality tests below hold. Every point carries
        // the archer tag, whichever band it falls in: the row at z 24 lies only inside the archer
        // band, and the row at z 10 only inside the axemen band.
        foreach (float z in new[] { 10f, 14f, 18f, 24f })
            for (float x = -12f; x <= 12f; x += 6f)
            {
                // Only the z 10 row is shifted: 10 % 20 is 10, while 14, 18 and 24 give 14, 18 and
                // 4. So that row sits at x -9, -3, 3, 9, 15, and its full-body point ends up at x
                // 3.
                GameObject p = Make.Obj("TraversePoint", new Vector3(x + (z % 20f == 10f ? 3f : 0f), 0, z));
                p.tag = "ArcherTraversePoint";
                TraversalTrigger t = p.AddComponent<TraversalTrigger>();
                // Both tests use the unshifted loop x, so on every row the middle point is
                // full-body, the left two are left-only and the right two are right-only.
                t.m_IsFullbody = x == 0f;
                t.m_TraversalPointType = x < 0 ? TraversalPointType.TPT_LeftOnly : x > 0 ? TraversalPointType.TPT_RightOnly : TraversalPointType.TPT_None;
            }
        // Every wave gets this same array, so each unit spawns at one of two points 8 either side
        // of centre at z 45, beyond all the cover bands.
        Transform[] spawns = { Make.Obj("SpawnPoint_L", new Vector3(-8f, 0, 45f)).transform, Make.Obj("SpawnPoint_R", new Vector3(8f, 0, 45f)).transform };

        GameObject g = Make.Obj("AISpawnSystem", Vector3.zero);
        AISpawnSystem spawner = g.AddComponent<AISpawnSystem>();
        spawner.m_SpawnDelayForEachAI = 1f;
        // One prefab per unit builder. No armoured prefab is built; each unit script instead gets
        // both a cloth and an armour material from Arms.
        spawner.m_AIPrefabs = new[] { Engine.Prefab(ArcherUnit), Engine.Prefab(AxemenUnit), Engine.Prefab(BomberUnit), Engine.Prefab(SpearmenUnit) };
        // Each ';'-separated part becomes one wave, and each ','-separated name one unit. For
        // CourtRoom_Lvl01 this gives Wave 1, after 4 s, with two archers, then Wave 2, after 2 s,
        // with an axeman and an archer. Enum.Parse is case-sensitive and throws ArgumentException
        // on a name that is not an AITypes member, so each entry must match the enum exactly, with
        // no spaces after the commas.
        spawner.m_AIWaves = LevelWaves[level].Split(';').Select((w, i) => new Waves
        {
            m_WaveName = "Wave " + (i + 1),
            m_WaveSpawnDelay = i == 0 ? 4f : 2f,
            m_NumberOfAI = w.Split(',').Select(u => new AIUnitProperties { m_AIName = u, m_AIType = (AITypes)Enum.Parse(typeof(AITypes), u) }).ToArray(),
            m_SpawnPoint = spawns,
        }).ToArray();
        return spawner;
    }

    /// <summary>
    /// Makes one marker, named and tagged alike, whose start lies at the far z and its end at the
    /// near z on the centre line. The tag must already exist in the project's tag list, since Unity
    /// throws when an undefined tag is assigned.
    /// </summary>
    static void Distance(string tag, float far, float near)
    {
        GameObject d = Make.Obj(tag, Vector3.zero);
        d.tag = tag;
        DistanceTool t = d.AddComponent<DistanceTool>();
        t.startPoint = new Vector3(0, 0, far);
        t.endPoint = new Vector3(0, 0, near);
    }

    /// <summary>What every unit has: the AIUnit tag, navigation, traversal, health bar, clips, its mesh, the humanoid rig
    /// with its hand node, a helmet, and the head and body hit zones with their collider scripts.</summary>
    static GameObject Unit(string name, string mesh, string handNode, Type head, Type body, AnimationClip[] clips)
    {
        // Builds the shared body in a fixed order: tag and components, clips, mesh, skeleton, hit
        // zones, then helmet. The unit is made at the origin, so the offsets below are also its
        // heights in the world.
        GameObject u = Make.Obj(name, Vector3.zero);
        u.tag = "AIUnit";
        u.AddComponent<NavMeshAgent>();
        u.AddComponent<AITraversal>();
        u.AddComponent<AIHealth>();
        AIHealthBar bar = u.AddComponent<AIHealthBar>();
        bar.m_HealthFrame = Make.Tex("healthFrame");
        bar.m_HealthFill = Make.Tex("healthFill");
        Clips(u, clips);
        Make.Obj(mesh, Vector3.zero, u.transform).AddComponent<SkinnedMeshRenderer>();
        // Nested calls run innermost first, so Root is made under the unit, then Chr_Root_J,
        // Spine_01_J, Spine_02_J and Spine_03_J, each under the one before. The expression yields
        // Spine_03_J, the parent of the neck, the clavicles and the arms.
        Transform spine = Make.Obj("Spine_03_J", new Vector3(0, 1.4f, 0), Make.Obj("Spine_02_J", new Vector3(0, 1.2f, 0), Make.Obj("Spine_01_J", new Vector3(0, 1f, 0),
            Make.Obj("Chr_Root_J", new Vector3(0, 1f, 0), Make.Obj("Root", new Vector3(0, 0.9f, 0), u.transform).transform).transform).transform).transform).transform;
        Make.Obj("Neck_J", new Vector3(0, 1.6f, 0), spine);
        Make.Obj("L_Shoulder_J", new Vector3(-0.3f, 1.45f, 0), Make.Obj("L_Clavicle_J", new Vector3(-0.15f, 1.45f, 0), spine).transform);
        // The right arm chain runs clavicle, shoulder, elbow, wrist, middle finger; hand is the
        // last of these, at (0.45, 1.2, 0.1).
        Transform hand = Make.Obj("R_Middle_01_J", new Vector3(0.45f, 1.2f, 0.1f), Make.Obj("R_Wrist_J", new Vector3(0.45f, 1.2f, 0.1f),
            Make.Obj("R_Elbow_J", new Vector3(0.4f, 1.3f, 0), Make.Obj("R_Shoulder_J", new Vector3(0.3f, 1.45f, 0),
            Make.Obj("R_Clavicle_J", new Vector3(0.15f, 1.45f, 0), spine).transform).transform).transform).transform).transform;
        // Only the bomber (BombNode) and the spearman (SpearNode) pass a node name. The archer and
        // the axeman pass null and put their weapon nodes on thumb control groups of their rigs
        // instead.
        if (handNode != null) Make.Obj(handNode, hand.position, hand);

        // The head capsule, centred at 1.7 and 0.4 tall, spans 1.5 to 1.9. The body capsule below,
        // centred at 0.85 and 1.3 tall, spans 0.2 to 1.5, so the two zones meet at 1.5 without
        // overlapping.
        GameObject headZone = Make.Obj("AI_HeadCollider", new Vector3(0, 1.7f, 0), u.transform);
        CapsuleCollider headCapsule = headZone.AddComponent<CapsuleCollider>();
        headCapsule.isTrigger = true; headCapsule.radius = 0.2f; headCapsule.height = 0.4f;
        GameObject bodyZone = Make.Obj("AI_BodyCollider", new Vector3(0, 0.85f, 0), u.transform);
        CapsuleCollider bodyCapsule = bodyZone.AddComponent<CapsuleCollider>();
        bodyCapsule.isTrigger = true; bodyCapsule.radius = 0.35f; bodyCapsule.height = 1.3f;
        // One blood prefab is made per call and shared by this unit's head and body scripts.
        GameObject blood = Engine.Prefab(() => { GameObject b = Make.Obj("BloodSplatter", Vector3.zero); b.AddComponent<ParticleEmitter>(); b.AddComponent<PFX_Script>(); return b; });
        // A null body type leaves the body zone with its capsule but no script; every caller here
        // passes both types.
        Component h = headZone.AddComponent(head), bd = body == null ? null : bodyZone.AddComponent(body);
        // The Where drops that null entry, so the loop below never reflects on a missing script.
        foreach (Component c in new[] { h, bd }.Where(c => c != null))
        {
            // The head and body script types differ per unit, so their fields are set by name.
            // Type.GetField finds only public fields; if a script lacks m_BloodSplatter or
            // m_OtherCollider, GetField returns null and SetValue throws NullReferenceException.
            // The head script is pointed at the body capsule, and the body script at the head
            // capsule.
            c.GetType().GetField("m_BloodSplatter").SetValue(c, blood.GetComponent<ParticleEmitter>());
            c.GetType().GetField("m_OtherCollider").SetValue(c, c == h ? bodyCapsule : headCapsule);
        }

        // The helmet sits at 1.95 under its own socket, just above the head zone's top at 1.9.
        GameObject helmet = Make.Obj("Helmet", new Vector3(0, 1.95f, 0), Make.Obj("HelmetSocket", new Vector3(0, 1.95f, 0), u.transform).transform);
        helmet.AddComponent<Rigidbody>();
        SphereCollider hs = helmet.AddComponent<SphereCollider>();
        hs.isTrigger = true; hs.radius = 0.15f;
        helmet.AddComponent<Helmets>();
        return u;
    }

    /// <summary>
    /// ClampForever keeps a clip on its last frame once it ends, so the cover, hit, shoot and death
    /// clips stay posed instead of snapping back; Loop repeats the idle and run clips.
    /// </summary>
    const WrapMode Hold = WrapMode.ClampForever, Loop = WrapMode.Loop;

    /// <summary>
    /// Each call builds a new clip, so every unit gets its own copy: 2 s long, firing KillUnit with
    /// 0 at 1.5 s, half a second before the end.
    /// </summary>
    static AnimationClip Death() { return Clip("AR_Death", 2f, Hold, 1.5f, "KillUnit", 0); }

    /// <summary>
    /// The four unit scripts are separate types with the same field names, so Arms fills them by
    /// reflection; a missing or misnamed field makes GetField return null and SetValue throw. The
    /// weapon goes into m_ArrowObject for every unit, whether it is an arrow, axe, bomb or spear.
    /// Each call makes fresh materials and textures.
    /// </summary>
    static void Arms(MonoBehaviour unit, GameObject weapon)
    {
        Type t = unit.GetType();
        t.GetField("m_Attributes").SetValue(unit, new AIAttributes());
        t.GetField("m_ArrowObject").SetValue(unit, weapon);
        t.GetField("m_NonArmoredMaterial").SetValue(unit, new Material { name = "cloth" });
        t.GetField("m_ArmoredMaterial").SetValue(unit, new Material { name = "armour" });
        t.GetField("m_HealthBarFrame").SetValue(unit, Make.Tex("healthFrame"));
        t.GetField("m_HealthBarFill").SetValue(unit, Make.Tex("healthFill"));
    }

    /// <summary>A thrown or shot weapon: a trigger box with a kinematic rigidbody.</summary>
    static GameObject Weapon(string name)
    {
        // The box is longest along z, 0.8 against 0.2; ArrowPrefab later narrows it to 0.05.
        GameObject w = Make.Obj(name, Vector3.zero);
        BoxCollider b = w.AddComponent<BoxCollider>();
        b.isTrigger = true;
        b.size = new Vector3(0.2f, 0.2f, 0.8f);
        // A kinematic body is not moved by gravity or collisions, but it still lets the trigger
        // report contacts while script moves it.
        w.AddComponent<Rigidbody>().isKinematic = true;
        return w;
    }

    /// <summary>A unit's rig with its control groups. The hand nodes' poses in the scripts are written in centimetres,
    /// so the rig gets a scale of 0.01 once its hands are placed.</summary>
    static Transform Controls(GameObject unit, string rig)
    {
        // Builds the chain rig, Main_Ctrl, Transform, Cntrls_Grp under the unit and returns
        // Cntrls_Grp. Three parents up from the returned transform is therefore the rig object
        // that Centimetres scales.
        return Make.Obj("Cntrls_Grp", Vector3.zero, Make.Obj("Transform", Vector3.zero, Make.Obj("Main_Ctrl", Vector3.zero, Make.Obj(rig, Vector3.zero, unit.transform).transform).transform).transform).transform;
    }

    /// <summary>
    /// Records the hands' world positions, shrinks the rig, then puts the hands back. Each hand
    /// keeps its place in the world while its local position grows a hundredfold: with the chain at
    /// the origin, a thumb at world x 0.45 ends with a local x of 45. Children of a hand, such as
    /// the axe nodes, move with it.
    /// </summary>
    static void Centimetres(Transform controls, params Transform[] hands)
    {
        Vector3[] at = hands.Select(h => h.position).ToArray();
        // The scale is assigned, not multiplied, so a second call leaves the rig at 0.01.
        controls.parent.parent.parent.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        // The positions were read before the scale changed; reading them afterwards would give the
        // shrunken ones and pin the hands a hundred times closer to the rig's origin.
        for (int i = 0; i < hands.Length; i++) hands[i].position = at[i];
    }

    static GameObject ArcherUnit()
    {
        // In the archer's clips, full cover runs BeginPosReduction at 0.1 s, EndPosReduction at
        // 0.4 s and DisableFirstCover at 0.9 s. Only the right get-out clip has EnableFirstCover,
        // at 0.5 s; the left one only begins and ends the position increase. The shoot clip fires
        // at 0.5 s and spawns the next arrow at 0.8 s of its 1 s.
        GameObject u = Unit("Archer", "Archer", null, typeof(ArcherHeadCollider), typeof(ArcherBodyCollider), new[]
        {
            Clip("AR_Idle", 1f, Loop), Clip("AR_Run", 0.8f, Loop), Clip("AR_Crouch", 1f, Hold),
            Clip("Archer_Full_Cover", 1f, Hold, 0.1f, "BeginPosReduction", 0, 0.4f, "EndPosReduction", 0, 0.9f, "DisableFirstCover", 0),
            Clip("Archer_L_Cover", 1f, Hold), Clip("Archer_R_Cover", 1f, Hold),
            Clip("AR_GetUp", 0.6f, Hold), Clip("Archer_L_Get_Out", 0.6f, Hold, 0.1f, "BeginPosIncrease", 0, 0.4f, "EndPosIncrease", 0),
            Clip("Archer_R_Get_Out", 0.6f, Hold, 0.1f, "BeginPosIncrease", 0, 0.4f, "EndPosIncrease", 0, 0.5f, "EnableFirstCover", 0),
            Clip("AR_Shoot", 1f, Hold, 0.5f, "Shoot", 0, 0.8f, "SpawnWeapon", 0), Clip("AR_GetHit", 0.5f, Hold), Death()
        });
        // The thumb group sits 0.1 above the right hand joint and 0.1 further forward.
        Transform thumb = Make.Obj("R_Thumb_01_Ctrl_Grp", new Vector3(0.45f, 1.3f, 0.2f), Controls(u, "AI_Archer_Rig")).transform;
        Centimetres(thumb.parent, thumb);
        // Made after Centimetres, so the node is placed at the thumb's restored world position
        // rather than being carried by the rescale.
        Make.Obj("ArrowNode", thumb.position, thumb);
        Archer a = u.AddComponent<Archer>();
        // The arrow carries both HL_Arrow and AIArrow on the shared weapon box.
        GameObject arrow = Engine.Prefab(() => { GameObject w = Weapon("AIArrow"); w.AddComponent<HL_Arrow>(); w.AddComponent<AIArrow>(); return w; });
        Arms(a, arrow);
        return u;
    }

    static GameObject AxemenUnit()
    {
        // In the 1.2 s throw both axes are shot first, the left at 0.3 s and the right at 0.6 s,
        // and respawned in the same order at 0.9 s and 1.0 s. Unlike the other three units, the
        // axeman has no crouch or get-up clips.
        GameObject u = Unit("Axemen", "AxeMan", null, typeof(AxemanHeadCollider), typeof(AxemanBodyCollider), new[]
        {
            Clip("AX_Idle", 1f, Loop), Clip("AX_Run", 0.8f, Loop), Clip("AX_RunGetHit", 0.5f, Hold), Clip("AX_GetHit", 0.5f, Hold),
            Clip("AX_Throw", 1.2f, Hold, 0.3f, "ShootL", 0, 0.6f, "ShootR", 0, 0.9f, "SpawnWeaponL", 0, 1f, "SpawnWeaponR", 0), Death()
        });
        Transform grp = Controls(u, "AI_AxeMan_Rig");
        // Each axe node is made at the same point as its thumb group, so it starts with no offset
        // from it.
        Make.Obj("AxeL_Node", new Vector3(-0.45f, 1.3f, 0.2f), Make.Obj("L_Thumb_01_Ctrl_Grp", new Vector3(-0.45f, 1.3f, 0.2f), grp).transform);
        Make.Obj("AxeR_Node", new Vector3(0.45f, 1.3f, 0.2f), Make.Obj("R_Thumb_01_Ctrl_Grp", new Vector3(0.45f, 1.3f, 0.2f), grp).transform);
        // Transform.Find with a plain name searches only direct children, which these two groups
        // are.
        Centimetres(grp, grp.Find("L_Thumb_01_Ctrl_Grp"), grp.Find("R_Thumb_01_Ctrl_Grp"));
        Axemen a = u.AddComponent<Axemen>();
        // The axe takes HL_Arrow with m_Speed 20 and, alone among the weapons, gets its own
        // Animation with a looping 0.5 s Axe_Rotate clip.
        GameObject axe = Engine.Prefab(() => { GameObject w = Weapon("Axe"); w.AddComponent<HL_Arrow>().m_Speed = 20f; Clips(w, Clip("Axe_Rotate", 0.5f, Loop)); return w; });
        Arms(a, axe);
        return u;
    }

    static GameObject BomberUnit()
    {
        // The bomber reuses the axeman's mesh name and hangs BombNode on the right hand.
        GameObject u = Unit("Bomber", "AxeMan", "BombNode", typeof(BomberHeadCollider), typeof(BomberBodyCollider), new[]
        {
            Clip("BM_Idle", 1f, Loop), Clip("BM_Crouch", 1f, Hold), Clip("BM_GetUp", 0.6f, Hold), Clip("BM_GetHit", 0.5f, Hold),
            Clip("BM_Run", 0.8f, Loop), Clip("BM_Throw", 1f, Hold, 0.5f, "Shoot", 0, 0.8f, "SpawnWeapon", 0), Death()
        });
        Bomber b = u.AddComponent<Bomber>();
        // BombBlast is called twice, once for the projectile here and once for the unit below;
        // each call goes through Engine.Prefab.
        GameObject bomb = Engine.Prefab(() => { GameObject w = Weapon("Bomb"); w.AddComponent<HL_Projectile>(); w.AddComponent<LL_Projectile>().m_BombParticle = BombBlast(); return w; });
        Arms(b, bomb);
        b.m_BombExplosion = BombBlast();
        return u;
    }

    static ParticleSystem BombBlast()
    {
        // The effect object carries a ParticleSystem and BombBlastPFX; only the ParticleSystem is
        // handed back, since that is the field type both callers fill.
        return Engine.Prefab(() => { GameObject e = Make.Obj("BombBlast", Vector3.zero); e.AddComponent<ParticleSystem>(); e.AddComponent<BombBlastPFX>(); return e; }).GetComponent<ParticleSystem>();
    }

    static GameObject SpearmenUnit()
    {
        // Same mesh as the axeman, with SpearNode on the right hand and the same clip timings as
        // the bomber, its attack clip being SP_Shoot.
        GameObject u = Unit("Spearmen", "AxeMan", "SpearNode", typeof(SpearmanHeadCollider), typeof(SpearmanBodyCollider), new[]
        {
            Clip("SP_Idle", 1f, Loop), Clip("SP_Crouch", 1f, Hold), Clip("SP_GetUp", 0.6f, Hold), Clip("SP_GetHit", 0.5f, Hold),
            Clip("SP_Run", 0.8f, Loop), Clip("SP_Shoot", 1f, Hold, 0.5f, "Shoot", 0, 0.8f, "SpawnWeapon", 0), Death()
        });
        Spearmen s = u.AddComponent<Spearmen>();
        // Unlike the bomb, the spear's LL_Projectile gets no m_BombParticle.
        GameObject spear = Engine.Prefab(() => { GameObject w = Weapon("Spear"); w.AddComponent<HL_Projectile>(); w.AddComponent<LL_Projectile>(); return w; });
        Arms(s, spear);
        return u;
    }
}
