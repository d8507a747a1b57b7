using UnityEngine;

/// <summary>
/// 寻常僵尸
/// </summary>
public class MonsterAIHiding : MonsterAIA
{
    /// <summary>
    /// The skill cd.
    /// </summary>
    private float skillCDTime = 0f;

    /// <summary>
    /// The skill cd time.
    /// </summary>
    private const float _skillCDTime = 0f;

    /// <summary>
    /// The crouch time.
    /// </summary>
    private const float _crouchTime = 0.4f;

    /// <summary>
    /// The zombie mesh1.
    /// </summary>
    public SkinnedMeshRenderer zombieMesh1;

    /// <summary>
    /// The zombie mesh2.
    /// </summary>
    public MeshRenderer zombieMesh2;

    /// <summary>
    /// 是否蹲下.
    /// </summary>
    private bool isCrouching = false;

    /// <summary>
    /// 是否隐藏.
    /// </summary>
    private bool isHiding = false;

    /// <summary>
    /// The crouch time.
    /// </summary>
    private float crouchTime = _crouchTime;

    /// <summary>
    /// Init this instance.
    /// </summary>
    public override void Init()
    {
        // 设置血条消失时间为1S.
        GetComponent<MonsterBlood>().showTime = 1f;

        // Base Init runs first, so the flags set after it are not overwritten by the base
        // defaults.
        base.Init();
        ownAttack = true;
        ownSkill = true;
    }

    /// <summary>
    /// 帧刷新函数 .
    /// </summary>
    private void LateUpdate()
    {
        // With a cooldown of 0, the crouch starts again as soon as the previous one ends.
        skillCDTime -= Time.deltaTime;
        if (skillCDTime <= 0f && !isCrouching && !isHiding)
        {
            isCrouching = true;
            controlPosture.isSkill = true;
        }

        // The crouch lasts 0.4 s; when it runs out the meshes hide and skill use is turned off for
        // good.
        if (isCrouching && crouchTime >= 0f)
        {
            crouchTime -= Time.deltaTime;
        }
        else if (!isHiding && crouchTime <= 0f)
        {
            isHiding = true;

            zombieMesh1.enabled = false;
            zombieMesh2.enabled = false;

            controlPosture.isSkill = false;
            ownSkill = false;
        }

        // If something else clears isSkill during the crouch, the crouch is cancelled and its
        // timers reset.
        if (isCrouching && !controlPosture.isSkill)
        {
            skillCDTime = _skillCDTime;
            crouchTime = _crouchTime;
            isCrouching = false;
        }

        if (movePath.path[movePath.cPath].isEnd)
        {
        }
    }

    /// <summary>
    /// 攻击状态.
    /// </summary>
    public override void AttackPosture()
    {
        // The monster becomes visible again when it attacks; nothing in this class hides it again.
        zombieMesh1.enabled = true;
        zombieMesh2.enabled = true;
        base.AttackPosture();
    }
}
