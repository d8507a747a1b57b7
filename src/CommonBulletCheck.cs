/*
 * Hit detection for a Bullet on the same object. On every second frame it casts a ray from the
 * last sampled position along the bullet's moveDir, as long as the distance moved, and collects
 * every detecLayer collider in between. Each hit is handled by tag. Monsters take the bullet's hit
 * table and answer with bit flags that choose effects, an area follow-up, a blast passed to the
 * shooter, or piercing. Ground, barriers and shields stop the bullet with sounds and effects
 * unless a piercing rule lets it go on. Destroy plus break ends processing once the bullet is used
 * up.
 */
using UnityEngine;
using System.Collections;

public class CommonBulletCheck : MonoBehaviour {
    public LayerMask detecLayer;//射线碰撞的图层

    private Ray ray; //射线的实体
    private RaycastHit hit;//射线的碰撞
    private RaycastHit[] hits;//记录碰撞的转载的多组数据
    private int hurtBackValue; //返回值
    private Vector3 prePos;//前一帧的位置
    private Vector3 nowPos;//当前帧的位置
    private Bullet bulletData;

    // Use this for initialization
    void Start () {
        // Starting both samples at the spawn point makes the first check cover everything moved
        // since spawning.
        nowPos = prePos = transform.position;
        // A Bullet component must sit on the same object; its moveDir, names and table drive every
        // branch below.
        bulletData = GetComponent<Bullet>();
    }
	
	// Update is called once per frame
	void Update () {
        //使用射线检测法
        if(Time.frameCount % 2 == 0)//减少射线对象 同时对象移速小于1维护碰撞检测的可靠性
        {
            
            // Sampling every other frame means each ray spans two frames of movement, so no gap is
            // left between checks.
            prePos = nowPos;//更新位置
            nowPos = transform.position;
            //初始化射线的对象
            ray.origin = prePos;
            ray.direction = bulletData.moveDir;

            // With no movement since the last sample, e.g. a zero moveSpeed, no ray is cast.
            float distance = (nowPos - prePos).magnitude;//计算两端之间的距离
            if (distance > 0.0f)
            {
                // RaycastAll returns hits in no set order; the loop below walks them from the end.
                hits = Physics.RaycastAll(ray, distance, detecLayer.value);
                if (hits.Length > 0)
                {
                    // Hits are handled one at a time until one destroys the bullet; a hit that
                    // neither destroys it nor matches a handled tag falls through to the next.
                    for (int i = hits.Length - 1; i >= 0; i--)//更具实际情况需要做这个循环
                    {
                        if (hits[i].collider.CompareTag("Zombie"))
                        {//碰撞到丧尸
                            // The result is a set of HurtType flags; zero means none, and then the
                            // bullet is not destroyed and the loop moves to the next hit.
                            hurtBackValue = hits[i].collider.GetComponent<MonsterAI>().HurtHandle(bulletData.GetData());
                            //子母弹击中音频
                            if (bulletData.a_HitZombie != string.Empty)
                            {
                                AudioManager.PlaySoundName(bulletData.a_HitZombie);
                            }
                            if (hurtBackValue != 0)
                            {
                                #region 击中效果处理
                                // A CRIT flag plays the splash effect turned toward the player. It
                                // also calls MonsterManager.MonsterAOETrigger around the bullet
                                // with arguments 360 and 5 and the same hit table.
                                if ((hurtBackValue & (int)HurtType.CRIT) != 0)//击中时有特效
                                {//击中后的特效
                                    if (bulletData.e_SplashEffectName != string.Empty
                                    && bulletData.e_SplashEffectName != string.Empty)
                                    {
                                        GameObject critSplash = Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/" + bulletData.e_SplashEffectName),
                                                                hits[i].point, Quaternion.identity) as GameObject;
                                        critSplash.transform.LookAt(MonsterManager.PlayerPosition);
                                    }
                                    MonsterManager.MonsterAOETrigger(transform.rotation, transform.position,
                                                                                 360, 5, bulletData.GetData());
                                }
                                else if (bulletData.e_BloodName != string.Empty)
                                {
                                    // Without a CRIT flag, the blood effect gets a random yaw
                                    // between 0 and 360 degrees.
                                    Vector3 rotaionEuler = new Vector3(0.0f, Random.Range(0.0f, 360.0f), 0.0f);
                                    // A boss shooter in its skill-one state shows the ground
                                    // effect instead of blood, and shows nothing if no ground
                                    // effect is named.
                                    if (hits[i].collider.GetComponent<MonsterAI>() is MonsterAIBossShooter)
                                    {
                                        if (hits[i].collider.GetComponent<MonsterAIBossShooter>().isSkillOne)
                                        {
                                            if (bulletData.e_GroundName != string.Empty)
                                            {
                                                Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/" + bulletData.e_GroundName),
                                                                                         hits[i].point, Quaternion.Euler(rotaionEuler));
                                            }
                                        } 
                                        else
                                        {
                                           
                                            Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/" + bulletData.e_BloodName),
                                                                                     hits[i].point, Quaternion.Euler(rotaionEuler));
                                        }
                                    }
                                    else
                                    {
                                        Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/" + bulletData.e_BloodName),
                                                                                    hits[i].point, Quaternion.Euler(rotaionEuler));
                                    }
                                }
                                #endregion
                                if ((hurtBackValue & (int)HurtType.BOMB) != 0)
                                {//丧尸死亡时产生爆炸效果
                                    // The BOMB flag takes the monster's own data, sets its
                                    // EffectMask to the player camp and hands it to the shooter's
                                    // HurtHandle.
                                    Hashtable bombData = hits[i].collider.GetComponent<MonsterAI>().GetData();
                                    bombData["EffectMask"] = (int)Camp.PlayerCamp;
                                    bulletData.playerAiA.HurtHandle(bombData);
                                }
                                //如下表示贯通丧尸直接飞行 可以穿透
                                if ((hurtBackValue & (int)HurtType.RETURN) != 0)
                                {
                                    // RETURN lets the bullet pass through this monster and go on
                                    // to the next hit on the same ray.
                                    continue;
                                }
                                // Any other nonzero result ends the bullet; break stops further
                                // hits this frame because Destroy only takes effect at frame end.
                                Destroy(gameObject);
                                break;
                            }
                        }
                        else
                        {
                            // Ground ends the bullet after its sound and a randomly rotated ground
                            // effect.
                            if (hits[i].collider.CompareTag("Ground"))
                            { //击中地面
                                //子母弹击中音频
                                if (bulletData.a_HitGround != string.Empty)
                                {
                                    AudioManager.PlaySoundName(bulletData.a_HitGround);
                                }
                                //子弹的效果
                                if (bulletData.e_GroundName != string.Empty)
                                {
                                    Vector3 rotaionEuler = new Vector3(0.0f, Random.Range(0.0f, 360.0f), 0.0f);
                                    Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/" + bulletData.e_GroundName), 
                                                                                 hits[i].point, Quaternion.Euler(rotaionEuler));
                                }
                                Destroy(gameObject);
                                break;
                            }
                            else if (hits[i].collider.CompareTag("GroundLife")) 
                            {//击中屏障
                                
                                // Barriers are damaged with the same table before the bullet is
                                // removed; the hit sound reuses the ground sound name.
                                GroundLife groundLife = hits[i].collider.GetComponent<GroundLife>();
                                groundLife.HurtHandle(bulletData.GetData());
                                //子母弹击中音频
                                if (bulletData.a_HitGround != string.Empty)
                                {
                                    AudioManager.PlaySoundName(bulletData.a_HitGround);
                                }
                                if (bulletData.e_GroundName != string.Empty)
                                {
                                    Vector3 rotaionEuler = new Vector3(0.0f, Random.Range(0.0f, 360.0f), 0.0f);
                                    Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/" + bulletData.e_GroundName),
                                                                                     hits[i].point, Quaternion.Euler(rotaionEuler));
                                }
                                Destroy(gameObject);
                                break;
                            }
                            else if (hits[i].collider.CompareTag("Dun"))
                            {//击中防护墙
                             //子母弹击中音频
                                if (bulletData.a_HitGround != string.Empty)
                                {
                                    AudioManager.PlaySoundName(bulletData.a_HitGround);
                                }
                                // Shields stop the bullet unless the table's AttackType is
                                // DepthPenetrating, and the sound plays either way. The cast needs
                                // the table to hold an AttackType entry.
                                if ((int)bulletData.GetData()["AttackType"] == (int)ActiveType.DepthPenetrating)
                                {//子弹类型：能贯穿
                                    continue;
                                }
                                if (bulletData.e_GroundName != string.Empty)
                                {
                                    Vector3 rotaionEuler = new Vector3(0.0f, Random.Range(0.0f, 360.0f), 0.0f);
                                    Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/" + bulletData.e_GroundName),
                                                                                     hits[i].point, Quaternion.Euler(rotaionEuler));
                                }
                                Destroy(gameObject);
                                break;
                            }

                        }
                    }
                }
            }

        }
	}
}
