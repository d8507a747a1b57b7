/*
 * Base projectile that moves along a normalized moveDir at moveSpeed until survivalTime runs out,
 * then destroys itself. It does no hit detection of its own. Collision code such as
 * CommonBulletCheck reads its effect and sound names and its shooter, and calls GetData for the
 * hit table.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 武器子弹的父类
/// </summary>
public class Bullet : MonoBehaviour
{
    public Vector3 targetPos;  //目标位置
    public Vector3 moveDir;  //移动方向
    public float moveSpeed;  //移动速度
    public float survivalTime;  //生存时间
    protected Transform mTran;   //子弹对象
    [HideInInspector]
    public PlayerAIA playerAiA; //角色对象
    public TargetType targetType;  //目标类型
    public MonsterAI survirous; //丧尸对象
    public GroundLife barricades; // 屏障对象

    //特效名称里的数据
    [HideInInspector]
    public string e_BloodName = string.Empty;
    [HideInInspector]
    public string e_GroundName = string.Empty;
    [HideInInspector]
    public string e_SplashEffectName = string.Empty;

    //音效名称里的数据
    [HideInInspector]
    public string a_HitZombie = string.Empty; //子弹击中丧尸音频名称
    [HideInInspector]
    public string a_HitGround = string.Empty; //子弹击中地面音频名称
    public string destroyEffectName = string.Empty; //子弹销毁的时候特效
    public string c_AnimName = string.Empty; //子弹攻击的时候产生效果
    public Hashtable addEffect = new Hashtable();//子弹攻击之后增加的效果

    // 实例化
    private void Start()
    {
        mTran = transform;
        // Normalizing makes moveSpeed a speed in units per second whatever length moveDir was
        // given.
        moveDir.Normalize();
    }

    void Update()
    {
        if (survivalTime > 0.0f)
        {
            survivalTime -= Time.deltaTime;
            mTran.position += moveDir * moveSpeed * Time.deltaTime;
        }
        else
        {
            // A bullet that hits nothing still disappears here when its lifetime ends.
            Destroy(gameObject);
        }
    }

    #region 子弹击中丧尸之后增加的效果
    public Hashtable GetData()
    {

        // The same table object is handed out each time, so changes made by a receiver persist for
        // later hits of this bullet.
        return addEffect;
    }
    #endregion
    

    /// <summary>
    /// 子弹射击的对象类型
    /// </summary>
    public enum TargetType 
    { 
     PLAYER,
     BARRICADES,
     SURVIROUS
    }
}
