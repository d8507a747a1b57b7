// The battle HUD's skill buttons: the weapon skill (SetSkill on the player, as its button's inspector binds
// it), Frostbite and Invincible (each with its cooldown fill "Progress", time label "Time" and lock "Suo"),
// and a CharacterSkillTrigger test button. The weapon-change buttons are LevelClickEvent's weapons.
using UnityEngine;

namespace Play
{
    public static class SkillHud
    {
        static GameObject Button(string name, Transform parent, float x)
        {
            GameObject go = new GameObject(name) { layer = Layers.UI };
            go.transform.parent = parent;
            go.transform.localPosition = new Vector3(x, -200f, 0f);
            go.transform.localScale = Vector3.one;
            go.AddComponent<BoxCollider>().size = new Vector3(80f, 80f, 1f);
            return go;
        }

        static T Part<T>(string name, GameObject button) where T : Component
        {
            return Prefabs.Child(button, name, Vector3.zero).AddComponent<T>();
        }

        static void Skill(PlayerSkillManager skill)
        {
            skill.skillObj = skill.gameObject;
            skill.cdProgress = Part<UISprite>("Progress", skill.gameObject);
            skill.showTime = Part<UILabel>("Time", skill.gameObject);
            Prefabs.Child(skill.gameObject, "Suo", Vector3.zero).layer = Layers.UI;
        }

        public static void Build(Transform hud, PlayerAIA playerAiA)
        {
            Button("WeaponSkill", hud, 40f).AddComponent<UIButton>().onClick.Add(new EventDelegate(playerAiA, "SetSkill"));
            Skill(Button("FrostbiteSkill", hud, 130f).AddComponent<FrostbiteSkill>());
            InvincibleSkill invincible = Button("InvincibleSkill", hud, 220f).AddComponent<InvincibleSkill>();
            Skill(invincible);
            invincible.propNumLabel = Part<UILabel>("Num", invincible.gameObject);
            Button("SkillTrigger", hud, 310f).AddComponent<CharacterSkillTrigger>().skillName = "Z1_Frost";
        }
    }
}
