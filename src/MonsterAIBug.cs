using UnityEngine;
using System.Collections;

/// <summary>
/// 爆炸脑怪物类.
/// </summary>
public class MonsterAIBug : MonsterAIA
{
    /// <summary>
    /// 是否正在下落.
    /// </summary>
    private bool hitDown = false;

    /// <summary>
    /// The bug animator.
    /// </summary>
    public string e_explore = string.Empty;

    /// <summary>
    /// The hurt audio name.
    /// </summary>
    public string e_hurt = string.Empty;

    /// <summary>
    /// The own player.
    /// </summary>
    [HideInInspector]
    public PlayerAI myPlayer = null;

    /// <summary>
    /// The is animator.
    /// </summary>
    private bool isAni = false;

    /// <summary>
    /// The now position.
    /// </summary>
    private Vector3 nowPos = Vector3.zero;

    /// <summary>
    /// The pre position.
    /// </summary>
    private Vector3 prePos = Vector3.zero;

    /// <summary>
    /// The ray.
    /// </summary>
    private Ray ray;

    /// <summary>
    /// The hits.
    /// </summary>
    private RaycastHit[] hits;

    /// <summary>
    /// The bug down speed.
    /// </summary>
    private float downSpeed = 2f;

    /// <summary>
    /// The hash data.
    /// </summary>
    [HideInInspector]
    public Hashtable hashData = new Hashtable();

    /// <summary>
    /// Init this instance.
    /// </summary>
    public override void Init()
    {
        // Both positions start at the spawn point, so the first falling ray in LateUpdate has no
        // stale origin.
        nowPos = prePos = transform.position;
        base.Init();
    }

    /// <summary>
    /// 行走状态.
    /// </summary>
    public override void WalkPosture()
    {
        if (!isAni)
        {
            // Indexing an Animation with an unknown clip name yields null, so a prefab without
            // "bg" skips the loop and goes straight on.
            if (mAnim["bg"])
            {
                mAnim["bg"].wrapMode = WrapMode.Loop;
                mAnim.Play("bg");
            }

            // The "bg" loop starts once, on the first walk frame; every later walk frame plays
            // "walk".
            isAni = true;
        }
        else
        {
            mAnim.Play("walk");
        }

        base.WalkPosture();
    }

    /// <summary>
    /// 攻击狀態函式 播放动画、传送伤害数据等.
    /// </summary>
    public override void AttackPosture()
    {
        // This bug never runs an attack animation; reaching attack range only flags it to die, and
        // the damage is dealt in DiePosture.
        if (Vector3.Distance(MonsterManager.PlayerPosition, mTran.position) <= attackRange + targetRadius)
        {
            controlPosture.isDie = true;
        }
    }

    /// <summary>
    /// 待机状态 停止动画.
    /// </summary>
    public override void IdlePosture()
    {
        mAnim.Stop();
    }

    /// <summary>
    /// 死亡狀態函式 播放动画、传送伤害数据等.
    /// </summary>
    public override void DiePosture()
    {
        // The explosion effect spawns whether or not the player is in range.
        GameObject obj = Instantiate(
                            Resources.Load("Prefabs_Skill/" + e_explore),
                            mTran.position,
                            Quaternion.identity) as GameObject;
        
        // 攻击命中目标進行處理
        if (Vector3.Distance(MonsterManager.PlayerPosition, mTran.position) <= attackRange + targetRadius)
        {
            // 若进行攻击并进入射线范围里
            // 把伤害传给攻击的目标
            myPlayer.HurtHandle(hashData);
        }
        
        // The object is destroyed outright here, while the other monsters go through ManagerPool.
        Destroy(gameObject);
    }

    /// <summary>
    /// 空中下落.
    /// </summary>
    private void LateUpdate()
    {
        // Once hit, the bug is held idle with movement off and sinks at downSpeed each frame until
        // a ray touches Ground.
        if (hitDown)
        {
            controlPosture.isIdle = true;
            ownMove = false;

            prePos = nowPos;
            nowPos = transform.position;

            // The ray runs from last frame's position along the motion since then. On the first
            // falling frame both points can match, giving a zero direction.
            ray.origin = prePos;
            ray.direction = (nowPos - prePos).normalized;

            Vector3 angles = transform.localEulerAngles;
            // Setting the Z euler angle to 180 flips the model upside down while it falls.
            transform.localEulerAngles = new Vector3(angles.x, angles.y, 180);
            
            transform.position -= downSpeed * Time.deltaTime * Vector3.up;
            // With a 0.4 ray length and a fall of 2 units per second, ground is seen within about
            // 0.2 s of travel above it.
            hits = Physics.RaycastAll(ray, 0.4f);
            
            if (hits.Length > 0)
            {
                for (int i = hits.Length - 1; i >= 0; i--)
                {
                    if (hits[i].collider.CompareTag("Ground"))
                    {
                        hitDown = false;
                        // hitDown is cleared so the fall stops, and the object is removed after
                        // one second.
                        Destroy(gameObject, 1);
                    }
                }
            }
        }
    }

    public override int HurtHandle(Hashtable param)
    {
        // Any hit starts the fall; this override never reduces health and always returns 0.
        hitDown = true;

        if (character.e_CommonDeath != string.Empty)
        {
            Instantiate(
                Resources.Load("Prefabs_Effect/Effect_Bullet/" + character.e_CommonDeath),
                mTran.position,
                Quaternion.identity);
        }

        return 0;
    }

}
