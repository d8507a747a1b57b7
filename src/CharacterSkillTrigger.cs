/*
 * On click, instantiates the prefab Prefabs_Skill/ plus skillName from Resources at its stored
 * transform.
 */
using UnityEngine;

public class CharacterSkillTrigger : MonoBehaviour
{
    /// <summary>
    /// 技能名字
    /// </summary>
    public string skillName;


    void OnClick()
    {
        Instantiate(Resources.Load("Prefabs_Skill/" + skillName));
    }
}
