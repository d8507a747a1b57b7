// The host's part of the prefabs: those the code instantiates and then reads a component from, built in
// code and registered under their Resources path (every other prefab path loads as a blank placeholder).
// One method per kind; Register() makes them all for a fresh world.
using UnityEngine;

namespace Play
{
    /// <summary>The layers the battle's raycasts test.</summary>
    public static class Layers
    {
        public const int UI = 5, Zombie = 8, Ground = 9, Barriacades = 10, GroundLife = 11, Dun = 12, Survivors = 13;

        public static int Mask(params int[] layers)
        {
            int mask = 0;
            foreach (int l in layers) mask |= 1 << l;
            return mask;
        }
    }

    public static class Prefabs
    {
        public static void Register()
        {
            Sources();
            Bullets();
            Weapons();
            States();
            Zombies();
            BossPrefabs.Register();
            SpecialPrefabs.Register();
            SkillPrefabs.Register();
            Effects.Register();
        }

        /// <summary>An empty template registered under the path (named after its last part).</summary>
        public static GameObject Make(string path)
        {
            GameObject go = Engine.MakePrefab(path.Substring(path.LastIndexOf('/') + 1));
            Engine.RegisterPrefab(path, go);
            return go;
        }

        /// <summary>A child placed before any component is added (so nothing wakes on a template).</summary>
        public static GameObject Child(GameObject parent, string name, Vector3 localPosition)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent.transform;
            go.transform.localPosition = localPosition;
            return go;
        }

        static void Sources()
        {
            Make("Prefabs_Sources/Select");
        }

        /// <summary>The weapons' bullets: they fly for survivalTime and hit what CommonBulletCheck's layers hold.</summary>
        static void Bullets()
        {
            foreach (string kind in new[] { "JQ", "SD", "DCP", "HP" })
            {
                GameObject go = Make("Prefabs_Bullet/Z1_" + kind + "_Bullet");
                go.AddComponent<Bullet>().survivalTime = 1f;
                go.AddComponent<CommonBulletCheck>().detecLayer = Layers.Mask(Layers.Zombie, Layers.Ground, Layers.GroundLife, Layers.Dun);
            }
        }

        /// <summary>
        /// Prefabs_Weapons/Z1_{kind}_LV{n} for every row of weaponData (its data row sets damage, rate and cost):
        /// the machine gun fires from one point, the shotgun from three at once, the railgun from two in turn,
        /// the cannon from two in turn with a delay each. Fire points aim back along the turret (bullets fly
        /// along -forward), tipped 3 degrees down so a miss lands about 19 m out.
        /// </summary>
        static void Weapons()
        {
            Weapon(ShootType.Single, AttackType.CRIT, 7, "JQ", 0f);
            Weapon(ShootType.Total_Only, AttackType.CRIT, 5, "SD", -0.15f, 0f, 0.15f);
            Weapon(ShootType.Single_Turn, AttackType.SHAKE, 5, "DCP", -0.2f, 0.2f);
            Weapon(ShootType.Total_Turn_Count, AttackType.BURN, 6, "HP", -0.25f, 0.25f);
        }

        static void Weapon(ShootType shootType, AttackType attackType, int levels, string kind, params float[] points)
        {
            for (int n = 1; n <= levels; n++)
            {
                GameObject go = Make("Prefabs_Weapons/Z1_" + kind + "_LV" + n);
                Animation anim = go.AddComponent<Animation>();
                anim.AddClip("attack", 0.2f);
                anim.AddClip("skill", 1f);
                Weapon weapon = go.AddComponent<Weapon>();
                weapon.shootType = shootType;
                weapon.attackType = attackType;
                weapon.damageMultiple = 1.5f;
                weapon.moveSpeed = 30f;
                weapon.e_BulletName = "Z1_" + kind + "_Bullet";
                weapon.e_BulletBloodName = "Z1_Blood";
                weapon.e_BulletGroundName = "Z1_Dirt";
                weapon.e_BulletSplashName = "Z1_Splash";
                weapon.bPosArray = new Transform[points.Length];
                weapon.totalTurnTime = new float[points.Length];
                for (int i = 0; i < points.Length; i++)
                {
                    GameObject point = Child(go, "FirePoint" + (i + 1), new Vector3(points[i], 1f, 0.8f));
                    point.transform.localRotation = Quaternion.Euler(-3f, 180f, 0f);
                    weapon.bPosArray[i] = point.transform;
                    weapon.totalTurnTime[i] = 0.15f;
                }
                weapon.sPos = weapon.bPosArray[0];
                go.AddComponent<AnimationSpeedControl>();
            }
        }

        /// <summary>The state effects a hit puts on a character (Character.e_State_*): they follow it for the state's time.</summary>
        static void States()
        {
            foreach (string name in new[] { "e_State_Dizzy", "e_State_Cold", "e_State_Slow", "e_State_Burn", "e_State_Lightning", "e_State_Paralysis" })
            {
                GameObject go = Make("Prefabs_Skill/" + name);
                go.AddComponent<EffectFollow>();
                go.AddComponent<ParticleFitch>();
                go.AddComponent<ParticleSetTime>();
            }
        }

        /// <summary>
        /// A zombie of the given AI: tagged and layered for the bullets and the taps, with its values, a blood
        /// bar and the clips the AI plays (lengths in seconds).
        /// </summary>
        public static T Zombie<T>(string name, string id, float health, float damage, float moveSpeed, int dropGold, int dropEnergy) where T : MonsterAI
        {
            GameObject go = Make("Prefabs_Monster/" + name);
            go.tag = "Zombie";
            go.layer = Layers.Zombie;
            BoxCollider box = go.AddComponent<BoxCollider>();
            box.center = new Vector3(0f, 1f, 0f);
            box.size = new Vector3(0.8f, 2f, 0.8f);
            Animation anim = go.AddComponent<Animation>();
            anim.AddClip("idle", 1f).wrapMode = WrapMode.Loop;
            anim.AddClip("walk", 1f).wrapMode = WrapMode.Loop;
            anim.AddClip("attack", 1.2f);
            anim.AddClip("hurt", 0.4f);
            anim.AddClip("crazy", 2f);
            foreach (string die in new[] { "die", "die01", "die02", "die03" }) anim.AddClip(die, 1.5f);

            Monster monster = go.AddComponent<Monster>();
            monster.attributes.ID = id;
            monster.attributes.health = health;
            monster.attributes.damage = damage;
            monster.attributes.moveSpeed = moveSpeed;
            monster.attributes.radius = 0.4f;
            monster.dropGold = dropGold;
            monster.dropEnergy = dropEnergy;
            monster.TranslateSpeedFactor = 1.5f;

            MonsterBlood monsterBlood = go.AddComponent<MonsterBlood>();
            monsterBlood.bloodObj = Child(go, "Blood", new Vector3(0f, 2.3f, 0f));
            monsterBlood.bloodValue = Child(monsterBlood.bloodObj, "Value", Vector3.zero).AddComponent<UISprite>();

            T ai = go.AddComponent<T>();
            ai.warnRange = 3f;
            ai.attackRange = 1f;
            return ai;
        }

        static void Zombies()
        {
            Zombie<MonsterAIA>("Z1_zombie_Common", "3000001", 100f, 10f, 7f, 10, 5).activeMethod = ActiveMethod.BeginFire;
        }
    }
}
