// The special zombies' prefabs (Prefabs_Monster/Z1_zombie_{kind}: each kind's AI with the child objects,
// clips and values it reads), the survivor, the neutral rats and ravens, and what the battle scenes hold
// for them: a second monster path from the left (path 1), the neutral creatures' spawner and, in the
// scenes Scene_00B_3, a cancer that keeps path 1 closed until it is destroyed. Clip lengths in seconds;
// unnamed effects load as blank placeholders.
using UnityEngine;

namespace Play
{
    /// <summary>
    /// Builds the special zombies, the survivor and the neutral rats and ravens as prefab
    /// templates, and then hooks the battle-scene extras into Scenes.
    /// </summary>
    public static class SpecialPrefabs
    {
        /// <summary>
        /// The prefab builders come first and Scenes.AddSpecialObjects comes last, because it wraps
        /// only the scene builders already in the builders table when it runs.
        /// </summary>
        public static void Register()
        {
            Zombies();
            Split();
            Survivor();
            Neutral("Z1_Rat", NeutralMonster.rat, "walk", 1.5f);
            Neutral("Z1_Raven", NeutralMonster.raven, "flyup", 0.8f, "flydown", 0.8f);
            // A second Register in the same process does nothing here, because AddSpecialObjects
            // is guarded by its static flag.
            Scenes.AddSpecialObjects();
        }

        /// <summary>
        /// Takes name and length pairs. An odd count throws IndexOutOfRangeException, and a length
        /// written as an int (1 instead of 1f) throws InvalidCastException on the unboxing cast.
        /// </summary>
        static Animation Clips(GameObject go, params object[] clips)
        {
            // Reuses an Animation that is already on the object, so repeated calls (as in Neutral)
            // add clips to one component.
            Animation anim = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
            for (int i = 0; i < clips.Length; i += 2) anim.AddClip((string)clips[i], (float)clips[i + 1]);
            return anim;
        }

        /// <summary>A special zombie: a common one's body and values with its own AI and id.</summary>
        static T SpecialZombie<T>(string kind, string id, float health = 100f, float moveSpeed = 7f) where T : MonsterAI
        {
            // Damage 10, gold 15 and energy 5 are fixed for every special zombie; health and speed
            // default to 100 and 7.
            T ai = Prefabs.Zombie<T>("Z1_zombie_" + kind, id, health, 10f, moveSpeed, 15, 5);
            // This is a default that callers may overwrite: ByHits sets Hurt, and Brain sets None.
            ai.activeMethod = ActiveMethod.BeginFire;
            return ai;
        }

        /// <summary>Woken by hits of any weapon or prop (a frost or bomb prop at once).</summary>
        static void ByHits(MonsterAI ai)
        {
            ai.activeMethod = ActiveMethod.Hurt;
            // The five attack kinds are OR-ed into one bit mask and stored as an int.
            ai.activeType = (int)(AttackType.BURN | AttackType.CRIT | AttackType.SHAKE | AttackType.FROST | AttackType.BOMB);
        }

        static void Zombies()
        {
            // Brain overrides the BeginFire default with None.
            SpecialZombie<MonsterAIBrain>("Brain", "3000002", 300f).activeMethod = ActiveMethod.None;
            Clips(SpecialZombie<MonsterClean>("Clean", "3000003").gameObject, "skill", 1.5f);
            Clips(SpecialZombie<MonsterCure>("Cure", "3000004").gameObject, "skill", 1.5f);

            MonsterAIDisintegrate dis = SpecialZombie<MonsterAIDisintegrate>("Disintegrate", "3000005", 150f);
            Clips(dis.gameObject, "attack02", 1.2f, "attack03", 1.2f);
            // The arm and body children are created before any component is added, so the AI only
            // gets references to them.
            dis.rightArm = Prefabs.Child(dis.gameObject, "ArmR", new Vector3(0.4f, 1.4f, 0f));
            dis.leftArm = Prefabs.Child(dis.gameObject, "ArmL", new Vector3(-0.4f, 1.4f, 0f));
            dis.body = Prefabs.Child(dis.gameObject, "Body", new Vector3(0f, 1f, 0f));

            MonsterAIDog dog = SpecialZombie<MonsterAIDog>("Dog", "3000006", 80f, 9f);
            ByHits(dog);
            dog.GetComponent<Monster>().intensifyBloodPercent = 1.5f;
            MonsterAIDuChong duChong = SpecialZombie<MonsterAIDuChong>("DuChong", "3000008", 60f, 5f);
            // A warnRange of 0 replaces the 3 that Prefabs.Zombie sets.
            duChong.warnRange = 0f;
            duChong.attackRange = 3.5f;

            MonsterAIFat fat = SpecialZombie<MonsterAIFat>("Fat", "3000009", 200f, 4f);
            ByHits(fat);
            fat.GetComponent<Monster>().attributes.damage = 40f;
            fat.GetComponent<Monster>().e_CorpseBoom = "Z1_Fat_Boom";

            MonsterFission fission = SpecialZombie<MonsterFission>("Teleport", "3000010");
            // The single body part is wrapped in a one-element array.
            fission.bodyPart = new[] { Prefabs.Child(fission.gameObject, "Body", new Vector3(0f, 1f, 0f)) };
            fission.GetComponent<Monster>().a_teleport = "Z1_teleport";

            MonsterAIHiding hiding = SpecialZombie<MonsterAIHiding>("Hiding", "3000011");
            // Each renderer goes on its own child, so one can be hidden without the other.
            hiding.zombieMesh1 = Prefabs.Child(hiding.gameObject, "Body", new Vector3(0f, 1f, 0f)).AddComponent<SkinnedMeshRenderer>();
            hiding.zombieMesh2 = Prefabs.Child(hiding.gameObject, "Club", new Vector3(0.4f, 1f, 0.3f)).AddComponent<MeshRenderer>();

            SpecialZombie<MonsterAIIntensift>("Intensift", "3000012").GetComponent<Monster>().critPro = 0.2f;
            SpecialZombie<MonsterRebound>("Rebound", "3000013").GetComponent<Monster>().reBoundRate = 1f;
            Clips(SpecialZombie<MonsterSelfExcitation>("SelfExcitation", "3000014").gameObject, "skill", 1.167f);

            MonsterAITransport transport = SpecialZombie<MonsterAITransport>("Transport", "3000015", 120f, 5f);
            transport.warnRange = 0f;
            // Clips returns the Cart child's own Animation, separate from the root's, and that is
            // what mAnim2 drives.
            transport.mAnim2 = Clips(Prefabs.Child(transport.gameObject, "Cart", new Vector3(0f, 0.5f, 0.8f)), "walk", 1f, "walkTranslate", 0.8f, "hurt", 0.4f, "die", 1.5f);

            SpecialZombie<MonsterBloodReturn>("BloodReturn", "3000016").GetComponent<Monster>().bloodAddValue = 5f;
        }

        /// <summary>
        /// Z1_zombie_Fission (MonsterAITeleport): enraged it plays "fenlie" on both halves of its body and
        /// splits into two of itself, each showing one half, that charge the player and burst.
        /// </summary>
        static void Split()
        {
            // Health 160, speed 5, and woken by hits through ByHits.
            MonsterAITeleport split = SpecialZombie<MonsterAITeleport>("Fission", "3000017", 160f, 5f);
            ByHits(split);
            // The root plays "fenlie" at 1 s, while the lower skin below has its own "fenlie" at
            // 1.2 s.
            Clips(split.gameObject, "fenlie", 1f);
            split.leftTran = Prefabs.Child(split.gameObject, "Left", new Vector3(-0.6f, 0f, 0f)).transform;
            split.rightTran = Prefabs.Child(split.gameObject, "Right", new Vector3(0.6f, 0f, 0f)).transform;
            split.upSkin = Prefabs.Child(split.gameObject, "Up", new Vector3(0f, 1.5f, 0f));
            split.downSkin = Prefabs.Child(split.gameObject, "Down", new Vector3(0f, 0.5f, 0f));
            // downSkin gets a separate Animation with the full clip set, since Clips adds one to
            // the child.
            split.mAnim2 = Clips(split.downSkin, "idle", 1f, "walk", 1f, "walkTranslate", 0.8f, "attack", 1.2f, "hurt", 0.4f, "fenlie", 1.2f);
            Monster monster = split.GetComponent<Monster>();
            monster.intensifyBloodPercent = 0.5f;
            monster.a_fission = "Z1_fission";
            monster.e_CorpseBoom = "Z1_Fission_Boom";
        }

        /// <summary>Z1_Survivors: walks the path to the player unless a monster holds it (it cowers, "fear").</summary>
        static void Survivor()
        {
            // Damage 0 and no gold or energy drops. The tag and layer set by Zombie are then
            // overwritten below.
            MonsterSurvivors survivor = Prefabs.Zombie<MonsterSurvivors>("Z1_Survivors", "3000029", 60f, 0f, 4f, 0, 0);
            survivor.gameObject.tag = "Survivors";
            // Layer 13 is not in the bullets' detecLayer mask (Zombie, Ground, GroundLife, Dun),
            // so weapon bullets pass through the survivor.
            survivor.gameObject.layer = Layers.Survivors;
            survivor.activeMethod = ActiveMethod.None;
            survivor.attackRange = 0.5f;
            Clips(survivor.gameObject, "fear", 1f);
            // Put in the player's camp, unlike every other Monster built here.
            survivor.GetComponent<Monster>().attributes.camp = Camp.PlayerCamp;
            survivor.gameObject.AddComponent<ObjectProperties>().radius = 0.5f;
        }

        static void Neutral(string name, NeutralMonster kind, params object[] moves)
        {
            GameObject go = Prefabs.Make("Prefabs_Monster/" + name);
            // idle and eat are added first; the kind's own moves go onto the same Animation on the
            // next line.
            Clips(go, "idle", 1.2f, "eat", 2f);
            Clips(go, moves);
            MonsterAINeutral ai = go.AddComponent<MonsterAINeutral>();
            ai.currentMonster = kind;
            ai.radius = 2f;
            ai.moveSpeed = 1f;
        }
    }

    public static partial class Scenes
    {
        /// <summary>
        /// Static, so it stays true across later Boot calls in the same process.
        /// </summary>
        static bool specialObjects;

        /// <summary>Adds the special objects to every battle scene (once, after the battle builders are in).</summary>
        internal static void AddSpecialObjects()
        {
            if (specialObjects) return;
            specialObjects = true;
            // Iterates over a snapshot of the keys so that entries can be reassigned inside the
            // loop.
            foreach (string name in new System.Collections.Generic.List<string>(builders.Keys))
            {
                // Only scenes whose names start with "Scene_00" get the specials.
                if (!name.StartsWith("Scene_00")) continue;
                // The old builder is held in a local. If the lambda looked up builders[name] when
                // run, it would find itself and recurse.
                System.Action build = builders[name];
                string scene = name;
                // The original build runs first, so the scene's MonsterManager exists before
                // BattleSpecials looks for it.
                builders[name] = () => { build(); BattleSpecials(scene); };
            }
        }

        static void BattleSpecials(string scene)
        {
            MonsterManager manager = Object.FindObjectOfType<MonsterManager>();
            PathNode left = new PathNode();
            // Three nodes from the far left at (-9, 15) to near the player at (-1, 2).
            foreach (Vector3 at in new[] { new Vector3(-9f, 0f, 15f), new Vector3(-5f, 0f, 8f), new Vector3(-1f, 0f, 2f) })
                left.path.path.Add(new SinglePathNode(at, 0f));
            // Leaves exactly two paths: the scene's first path stays at index 0 and the left one
            // becomes index 1. Any other paths are dropped, and an empty array throws.
            manager.paths = new[] { manager.paths[0], left };

            // Each build makes a new spawner: 3 rats heading for (6, 10) and 2 ravens for (-6, 6).
            CreateNeutralMonster neutral = new GameObject("NeutralMonsters").AddComponent<CreateNeutralMonster>();
            neutral.neutralMonster = new[]
            {
                new CreateNeutralInfo { neutralMonster = NeutralMonster.rat, createNum = 3, target = new Vector3(6f, 0f, 10f) },
                new CreateNeutralInfo { neutralMonster = NeutralMonster.raven, createNum = 2, target = new Vector3(-6f, 0f, 6f) }
            };

            // Only scenes ending in "_3", such as Scene_00B_3, get a cancer. It sits at (-7, 12),
            // between the left path's first two nodes.
            if (scene.EndsWith("_3")) Cancer(new Vector3(-7f, 0f, 12f));
        }

        /// <summary>The cancer: a growth that keeps path 1 closed; its bar shows after a hit, and it bursts when destroyed.</summary>
        static void Cancer(Vector3 at)
        {
            // Tag and layer GroundLife (11), which is in the bullets' hit mask.
            GameObject go = new GameObject("Cancer") { tag = "GroundLife", layer = Layers.GroundLife };
            go.transform.position = at;
            BoxCollider box = go.AddComponent<BoxCollider>();
            box.center = new Vector3(0f, 1f, 0f);
            box.size = new Vector3(2f, 2f, 2f);
            GameObject idle = Prefabs.Child(go, "Idle", Vector3.zero);
            // The idle clip loops, while boom keeps the default wrap mode.
            idle.AddComponent<Animation>().AddClip("idle", 2f).wrapMode = WrapMode.Loop;
            GameObject boom = Prefabs.Child(go, "Boom", Vector3.zero);
            boom.AddComponent<Animation>().AddClip("boom", 1.5f);
            GameObject[] bars = { Prefabs.Child(go, "BloodValue", new Vector3(0f, 2.5f, 0f)), Prefabs.Child(go, "BloodBack", new Vector3(0f, 2.5f, 0f)) };
            // Both bar parts start hidden.
            foreach (GameObject bar in bars) bar.SetActive(false);
            MonsterCancer cancer = go.AddComponent<MonsterCancer>();
            cancer.health = 300f;
            cancer.radius = 1f;
            // Index 1 is the left path that BattleSpecials added.
            cancer.pathIndex = new[] { 1 };
            cancer.idleObject = idle;
            cancer.boomObject = boom;
            cancer.cancerBlood = bars;
            cancer.top = Prefabs.Child(go, "Top", new Vector3(0f, 2.5f, 1f)).transform;
            cancer.e_die = "e_die";
            cancer.e_CSM = "e_CSM";
        }
    }
}
