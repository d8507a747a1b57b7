// The bosses' prefabs: the stage bosses Prefabs_Monster/Z1_Boss00{B} (their events from XmlData/Enemy/Boss,
// a health bar over them), the mid-bosses Z1_MidBoss01..07 (Head, Morris, Fat, plain, Worm, Shooter,
// Buggers), the soldier and the bomb zombies it turns into, and what they spawn and read back: the
// summoned bugs, the shooter's bullet, the worm's beam, the soldier's bullet and bombs, and the bomb
// BossBomb (no script spawns it). Clip lengths in seconds; unnamed effects load as blank placeholders.
using UnityEngine;

namespace Play
{
    public static class BossPrefabs
    {
        public static void Register()
        {
            for (int b = 1; b <= 6; b++) StageBoss(b);
            MidBosses();
            Soldiers();
            Spawned();
        }

        static Animation Clips(GameObject go, params object[] clips)
        {
            Animation anim = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
            for (int i = 0; i < clips.Length; i += 2) anim.AddClip((string)clips[i], (float)clips[i + 1]);
            return anim;
        }

        /// <summary>
        /// The stage boss: it stands where its path starts, runs its events and can only be brought down to
        /// the lowest DownLimit of its running events (limitType BloodLimit). The bar over it is a BossBlood.
        /// </summary>
        static void StageBoss(int b)
        {
            GameObject go = Prefabs.Make("Prefabs_Monster/Z1_Boss00" + b);
            go.tag = "Zombie";
            go.layer = Layers.Zombie;
            GameObject shadow = Prefabs.Child(go, "Shadow", Vector3.zero);
            GameObject bar = Prefabs.Child(go, "BossBlood", new Vector3(0f, 4f, 0f));
            Prefabs.Child(bar, "progressMark", Vector3.zero);
            BoxCollider box = go.AddComponent<BoxCollider>();
            box.center = new Vector3(0f, 1.5f, 0f);
            box.size = new Vector3(2f, 3f, 2f);
            Animation anim = Clips(go, "idle", 1.5f, "walk", 1.2f, "skill01", 2f, "skill02", 2.5f, "crazy", 2f, "die", 3f);

            Monster monster = go.AddComponent<Monster>();
            monster.attributes.ID = "300100" + b;
            monster.attributes.health = 1500f * b;
            monster.attributes.damage = 20f * b;
            monster.attributes.skillDamage = 40f * b;
            monster.attributes.radius = 1f;
            monster.attributes.size = 2f;

            MonsterBoss boss = go.AddComponent<MonsterBoss>();
            boss.limitType = BossBloodType.BloodLimit;
            boss.shadow = shadow;
            boss.mAnim = anim;

            BossBlood blood = bar.AddComponent<BossBlood>();
            blood.bossBlood = bar.AddComponent<UIProgressBar>();
            blood.boss = monster;
        }

        /// <summary>A mid-boss: a zombie of its kind with the skill clips it plays, casting every 6 s.</summary>
        static T MidBoss<T>(string name, string id, float health) where T : MonsterMidBoss
        {
            T ai = Prefabs.Zombie<T>(name, id, health, 20f, 20f, 200, 30);
            BoxCollider box = ai.GetComponent<BoxCollider>();
            box.center = new Vector3(0f, 1.25f, 0f);
            box.size = new Vector3(1.5f, 2.5f, 1.5f);
            Clips(ai.gameObject, "skill", 1f, "skill01", 2f, "skill02", 2f, "skill01_01", 1f, "skill01_02", 1f, "skill01_03", 0.8f);
            Monster monster = ai.GetComponent<Monster>();
            monster.z_skill_cd = 6f;
            monster.attributes.size = 1.5f;
            ai.attackRange = 1.5f;
            return ai;
        }

        static void MidBosses()
        {
            MonsterAIBossHead head = MidBoss<MonsterAIBossHead>("Z1_MidBoss01", "3000201", 800f);
            head.mouseTransform = Prefabs.Child(head.gameObject, "Mouth", new Vector3(0f, 2f, 0.8f)).transform;
            head.bodyTranform = head.transform;
            head.e_skill_bug = "Z1_MidBoss01_bug";
            head.e_skill_xuli = "Z1_Boss003_skill02_Xuli";
            Monster headMonster = head.GetComponent<Monster>();
            headMonster.burnTime = 3f;
            headMonster.burnValue = 5f;

            MidBoss<MonsterAIBossMorris>("Z1_MidBoss02", "3000202", 800f).skillImmuneName = "Z1_MidBoss02_Immune";

            MonsterAIBossFat fat = MidBoss<MonsterAIBossFat>("Z1_MidBoss03", "3000203", 1200f);
            fat.skillFollowTran = Prefabs.Child(fat.gameObject, "SkillFollow", new Vector3(0f, 1f, 0.8f)).transform;
            fat.e_SkillStart = "Z1_MidBoss03_skill_start";
            fat.e_Skilling = "Z1_MidBoss03_skilling";
            fat.e_SkillEnd = "Z1_MidBoss03_skill_end";
            fat.skillStartTime = 0.5f;
            fat.skillingTime = 2f;
            fat.skillEndTime = 5.5f;
            fat.GetComponent<Monster>().z_skill_cd = 3f;

            MidBoss<MonsterMidBoss>("Z1_MidBoss04", "3000204", 600f);

            MonsterAIBossWorm worm = MidBoss<MonsterAIBossWorm>("Z1_MidBoss05", "3000205", 800f);
            worm.eyeTran = Prefabs.Child(worm.gameObject, "Eye", new Vector3(0f, 2.5f, 0.5f)).transform;

            MonsterAIBossShooter shooter = MidBoss<MonsterAIBossShooter>("Z1_MidBoss06", "3000206", 800f);
            shooter.gun = Prefabs.Child(shooter.gameObject, "Gun", new Vector3(0.4f, 1.2f, 0.8f)).transform;

            MonsterAIBossBuggers buggers = MidBoss<MonsterAIBossBuggers>("Z1_MidBoss07", "3000207", 800f);
            buggers.mouseTransform = Prefabs.Child(buggers.gameObject, "Mouth", new Vector3(0f, 2f, 0.8f)).transform;
            buggers.GetComponent<Monster>().frozenTime = 2f;
        }

        /// <summary>
        /// The soldier shoots from its hand; hits of the turret's kinds wake it, and at the end of its rage it
        /// turns into a bomb zombie (fire after an N-bomb hit, ice otherwise) that throws from walkRange.
        /// </summary>
        static void Soldiers()
        {
            MonsterSoldier soldier = Soldier("Z1_zombie_Soldier", "3000301", MonsterSoldier.zombieType.SoldierZombie);
            soldier.activeMethod = ActiveMethod.Hurt;
            soldier.activeType = (int)(AttackType.BURN | AttackType.CRIT | AttackType.SHAKE | AttackType.FROST | AttackType.BOMB);
            soldier.attackRange = 5f;
            Soldier("Z1_zombie_FireBomb", "3000302", MonsterSoldier.zombieType.FireBombZombie).GetComponent<Monster>().burnRate = 1f;
            Soldier("Z1_zombie_IceBomb", "3000303", MonsterSoldier.zombieType.IceBombZombie).GetComponent<Monster>().frozenRate = 1f;
        }

        static MonsterSoldier Soldier(string name, string id, MonsterSoldier.zombieType type)
        {
            MonsterSoldier ai = Prefabs.Zombie<MonsterSoldier>(name, id, 300f, 10f, 7f, 30, 10);
            ai.type = type;
            ai.walkRange = 6f;
            ai.handPos = Prefabs.Child(ai.gameObject, "Hand", new Vector3(0.3f, 1.3f, 0.5f));
            Clips(ai.gameObject, "skill", 1f);
            Monster monster = ai.GetComponent<Monster>();
            monster.shootTime = 2f;
            monster.skillValue = 30f;
            monster.frozenTime = 2f;
            monster.burnTime = 3f;
            monster.burnValue = 5f;
            monster.intensifyBloodPercent = 1.5f;
            return ai;
        }

        static void Spawned()
        {
            Bug("Z1_MidBoss01_bug");
            Bug("Z1_MidBoss007_bug");

            BossBullet bullet = Prefabs.Make("Prefabs_Skill/Z1_MidBoss06_bullet").AddComponent<BossBullet>();
            bullet.survivalTime = 2f;
            bullet.moveSpeed = 20f;

            GameObject beam = Prefabs.Make("Prefabs_Skill/Z1_MidBoss05_skill02_b");
            beam.AddComponent<ParticleSystemRenderer>();
            Prefabs.Child(beam, "Core", Vector3.zero).AddComponent<ParticleSystemRenderer>();

            EnemyBullet("BulletSolider", 20f, 1f);
            EnemyBullet("BulletFireBomb", 6f, 2f);
            EnemyBullet("BulletIceBomb", 6f, 2f);

            GameObject bomb = Prefabs.Make("Prefabs_Skill/BossBomb");
            bomb.transform.position = new Vector3(0f, 0.45f, 0f);
            SphereCollider trigger = bomb.AddComponent<SphereCollider>();
            trigger.isTrigger = true;
            trigger.radius = 1f;
            bomb.AddComponent<BossBomb>();
        }

        /// <summary>A bug a boss spits at the player: it flies there and bursts within attackRange; a hit drops it.</summary>
        static void Bug(string name)
        {
            GameObject go = Prefabs.Make("Prefabs_Skill/" + name);
            go.tag = "Zombie";
            go.layer = Layers.Zombie;
            go.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
            Clips(go, "bg", 0.5f, "walk", 0.5f);
            Monster monster = go.AddComponent<Monster>();
            monster.attributes.moveSpeed = 30f;
            monster.attributes.radius = 0.25f;
            MonsterAIBug bug = go.AddComponent<MonsterAIBug>();
            bug.e_explore = "Z1_bug_explore";
            bug.attackRange = 4f;
        }

        static void EnemyBullet(string name, float moveSpeed, float survivalTime)
        {
            Bullet bullet = Prefabs.Make("Prefabs_Bullet/" + name).AddComponent<Bullet>();
            bullet.moveSpeed = moveSpeed;
            bullet.survivalTime = survivalTime;
        }
    }
}
