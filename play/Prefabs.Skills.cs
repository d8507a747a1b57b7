// The skills' prefabs (Prefabs_Skill/...): the HUD's Z1_Frost and Z1_UnMatch, and one weapon skill kind per
// weapon kind, with what each weapon reads for its skill (sName, sName2, sPos, skill: the skill prefab's own
// component, whose values SkillOption copies). Skill areas open along the firing line of a turret facing +z:
// machine gun LV1-5 whiteTiger (z 6..16), railgun Rosefinch (z 7.1..15.1), shotgun Shot (a 60 degree cone,
// 10 m), cannon baron (six strikes on cells x, z 0..3 over 3 s), machine gun LV6-7 Tortoise (a 5 s shell).
using UnityEngine;

namespace Play
{
    public static class SkillPrefabs
    {
        public static void Register()
        {
            FrostSkill frost = Prefabs.Make("Prefabs_Skill/Z1_Frost").AddComponent<FrostSkill>();
            frost.transform.position = new Vector3(0f, 0f, 8f);
            frost.range = 8f;
            frost.frozenPro = 1f;
            frost.frozenTime = 3f;
            Prefabs.Make("Prefabs_Skill/Z1_UnMatch").AddComponent<UnMatchSkill>();

            whiteTigerSkill tiger = Skill<whiteTigerSkill>("Z1_JQ_Skill", AttackType.CRIT);
            tiger.width1 = 1.5f;
            tiger.width2 = 2.5f;
            tiger.tall = 10f;
            for (int n = 1; n <= 5; n++) Arm("Z1_JQ_LV" + n, tiger, 180f);

            RosefinchSkill rosefinch = Skill<RosefinchSkill>("Z1_DCP_Skill", AttackType.SHAKE);
            rosefinch.width1 = 1.5f;
            rosefinch.width2 = 3f;
            rosefinch.tall = 8f;
            for (int n = 1; n <= 5; n++) Arm("Z1_DCP_LV" + n, rosefinch, 90f);

            ShotSkill shot = Skill<ShotSkill>("Z1_SD_Skill", AttackType.CRIT);
            shot.angle = 30f;
            shot.range = 10f;
            shot.delayTime = 0.1f;
            shot.gameObject.AddComponent<DestroyLater>().delayTime = 1f;
            for (int n = 1; n <= 5; n++) Arm("Z1_SD_LV" + n, shot, 0f);

            baronSkill baron = Skill<baronSkill>("Z1_HP_Skill", AttackType.BURN);
            baron.range = 2f;
            baron.survivalTime = 3f;
            baron.effect = new baronSkillItem[6];
            for (int i = 0; i < baron.effect.Length; i++)
            {
                GameObject item = Prefabs.Child(baron.gameObject, "Strike" + (i + 1), Vector3.zero);
                Prefabs.Child(item, "Warning", Vector3.zero).SetActive(false);
                baron.effect[i] = item.AddComponent<baronSkillItem>();
            }
            for (int n = 1; n <= 6; n++) Arm("Z1_HP_LV" + n, baron, 0f);

            Prefabs.Make("Prefabs_Skill/Z1_JQ_Skill_Shell").AddComponent<DestroyLater>().delayTime = 5f;
            TortoiseSkill tortoise = Skill<TortoiseSkill>("Z1_JQ_Skill_Tortoise", AttackType.CRIT);
            tortoise.shieldTime = 5f;
            tortoise.shieldRebound = 50f;
            for (int n = 6; n <= 7; n++)
            {
                Weapon weapon = Arm("Z1_JQ_LV" + n, tortoise, 0f);
                weapon.sName = "Z1_JQ_Skill_Shell";
                weapon.sName2 = "Z1_JQ_Skill_Tortoise";
            }
        }

        /// <summary>A weapon skill: 100 damage plus twice the weapon's.</summary>
        static T Skill<T>(string name, AttackType type) where T : WeaponSkill
        {
            T skill = Prefabs.Make("Prefabs_Skill/" + name).AddComponent<T>();
            skill.ID = name;
            skill.mName = name;
            skill.activeType = type;
            skill.damage = 100f;
            skill.damageFactor = 2f;
            return skill;
        }

        /// <summary>The weapon's skill settings; the skill comes from a point on the turret turned by yaw.</summary>
        static Weapon Arm(string weaponName, WeaponSkill skill, float yaw)
        {
            GameObject template = Resources.Load("Prefabs_Weapons/" + weaponName) as GameObject;
            Weapon weapon = template.GetComponent<Weapon>();
            GameObject point = Prefabs.Child(template, "SkillPoint", new Vector3(0f, 1f, 0.8f));
            point.transform.localRotation = Quaternion.Euler(0f, yaw, 0f);
            weapon.sPos = point.transform;
            weapon.sName = skill.name;
            weapon.sEffectName = "Z1_Skill_Start";
            weapon.skill = skill;
            return weapon;
        }
    }
}
