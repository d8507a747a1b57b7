/*
 * Drives a wandering ambient creature with a timed state machine. Update dispatches on the current
 * posture; each posture counts postureTime down and falls back to None. ResetPosture then draws a
 * new random posture for the creature type: rats idle, eat or walk, and ravens idle, eat or fly.
 * After a flight ends, ResetPosition sends the creature back toward target when it is farther away
 * than radius.
 */
using UnityEngine;
using System;

/// <summary>
/// Pairs the active posture with the seconds left in it; the posture methods decrement postureTime
/// and switch to None when it runs out.
/// </summary>
[System.Serializable]
public class ControlPosture
{
    /// <summary>
    /// The currect status.
    /// </summary>
    public NeutralMonsterPosture neutralMonsterType;

    /// <summary>
    /// 判断状态的时间.
    /// </summary>
    public float postureTime;
}

/// <summary>
/// 中立生物类.
/// </summary>
public class MonsterAINeutral : MonoBehaviour
{
    /// <summary>
    /// The m anim.
    /// </summary>
    private Animation mAnim;

    /// <summary>
    /// The target.
    /// </summary>
    public Vector3 target;

    /// <summary>
    /// The radius.
    /// </summary>
    public float radius;

    /// <summary>
    /// The current monster.
    /// </summary>
    public NeutralMonster currentMonster;

    /// <summary>
    /// The m tran.
    /// </summary>
    private Transform mTran;

    /// <summary>
    /// The size of the floor.
    /// </summary>
    public float size = .2f;

    /// <summary>
    /// The move speed.
    /// </summary>
    public float moveSpeed;

    /// <summary>
    /// Move Direction.
    /// </summary>
    protected Vector3 moveDir;

    /// <summary>
    /// 飞行时间.
    /// </summary>
    private float currentFlyTime;

    /// <summary>
    /// The current posture.
    /// </summary>
    protected ControlPosture currentPosture = new ControlPosture();

    /// <summary>
    /// 游戏进入.
    /// </summary>
    private void Awake()
    {
        // Init runs in Awake so mTran, mAnim and the first posture are set before the first
        // Update.
        Init();
    }

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        switch (currentPosture.neutralMonsterType)
        {
            case NeutralMonsterPosture.idle:
                IdlePosture();
                break;

            case NeutralMonsterPosture.eat:
                EatPosture();
                break;

            case NeutralMonsterPosture.walk:
                WalkPosture();
                break;

            case NeutralMonsterPosture.fly:
                FlyPosture();
                break;

            case NeutralMonsterPosture.None:
                // None triggers a fresh random choice. WalkPosture also calls ResetPosture itself,
                // while idle and eat reach this case one frame after they set None.
                ResetPosture();
                break;
        }
    }

    /// <summary>
    /// Init this instance.
    /// </summary>
    public virtual void Init()
    {
        mTran = transform;

        if (mAnim == null)
        {
            // The Animation on this GameObject is used first; otherwise the first Animation found
            // on it or its children.
            if (animation != null)
            {
                mAnim = animation;
            }
            else
            {
                mAnim = GetComponentInChildren<Animation>();
            }
        }

        ResetPosture();
    }

    /// <summary>
    /// Idles the posture.
    /// </summary>
    public virtual void IdlePosture()
    {
        if (currentPosture.postureTime > 0)
        {
            currentPosture.postureTime -= Time.deltaTime;
        }
        else
        {
            currentPosture.neutralMonsterType = NeutralMonsterPosture.None;
        }

        mAnim.Play("idle");
    }

    /// <summary>
    /// Walks the posture.
    /// </summary>
    public virtual void WalkPosture()
    {
        if (currentPosture.postureTime > 0)
        {
            currentPosture.postureTime -= Time.deltaTime;
            // For random walks moveDir is not normalised, so the real speed is moveSpeed times its
            // length, between 0 and about 1.41x on a diagonal.
            mTran.position += moveDir * moveSpeed * Time.deltaTime;
        }
        else
        {
            currentPosture.neutralMonsterType = NeutralMonsterPosture.None;
            // Walking picks its next posture in the same frame instead of waiting for Update's
            // None case.
            ResetPosture();
        }

        mAnim.Play("walk");
    }

    /// <summary>
    /// Eats the posture.
    /// </summary>
    public virtual void EatPosture()
    {
        if (currentPosture.postureTime > 0)
        {
            currentPosture.postureTime -= Time.deltaTime;
        }
        else
        {
            currentPosture.neutralMonsterType = NeutralMonsterPosture.None;
        }

        mAnim.Play("eat");
    }

    /// <summary>
    /// Flys the posture.
    /// </summary>
    public virtual void FlyPosture()
    {
        // currentFlyTime counts from the start of the flight: flyup plays for the first flyup
        // duration and flydown for the rest.
        currentFlyTime += Time.deltaTime;

        if (currentPosture.postureTime > 0)
        {
            currentPosture.postureTime -= Time.deltaTime;

            if (currentFlyTime < mAnim["flyup"].length / mAnim["flyup"].speed)
            {
                mAnim.Play("flyup");
            }
            else
            {
                mAnim.Play("flydown");
            }

            mTran.position += moveDir * moveSpeed * Time.deltaTime;
        }
        else
        {
            // When the flight ends, ResetPosition may start a walk or flight back toward target.
            // If the creature is already within radius, the posture stays None and Update draws a
            // random one next frame.
            currentPosture.postureTime = 0;
            currentPosture.neutralMonsterType = NeutralMonsterPosture.None;
            ResetPosition();
        }
    }

    /// <summary>
    /// 重置状态.
    /// </summary>
    public virtual void ResetPosture()
    {
        switch (currentMonster)
        {
            case NeutralMonster.rat:
                if (currentPosture.neutralMonsterType == NeutralMonsterPosture.None)
                {
                    // Random.Range with int arguments excludes the upper bound, so choice is 1–3 and
                    // the empty branch is never taken.
                    int choice = UnityEngine.Random.Range(1, 4);
                    if (choice == 1)
                    {
                        // 发呆.
                        currentPosture.neutralMonsterType = NeutralMonsterPosture.idle;
                        // The posture lasts one playback of its clip (length / speed): an idle
                        // clip of 3 s at speed 1.5 lasts 2 s.
                        currentPosture.postureTime = mAnim["idle"].length / mAnim["idle"].speed;
                    }
                    else if (choice == 2)
                    {
                        // 吃东西.
                        currentPosture.neutralMonsterType = NeutralMonsterPosture.eat;
                        currentPosture.postureTime = mAnim["eat"].length / mAnim["eat"].speed;
                    }
                    else if (choice == 3)
                    {
                        // 走路.
                        currentPosture.neutralMonsterType = NeutralMonsterPosture.walk;
                        currentPosture.postureTime = mAnim["walk"].length / mAnim["walk"].speed;

                        // The random direction has x and z components in [-1, 1] and no y, so the
                        // rat stays on its plane and turns to face it.
                        moveDir = new Vector3(UnityEngine.Random.Range(-1f, 1f), 0f, UnityEngine.Random.Range(-1f, 1f));
                        mTran.LookAt(mTran.position + moveDir);
                    }
                    else
                    {
                        // 什么事情都不做.
                        currentPosture.neutralMonsterType = NeutralMonsterPosture.None;
                    }
                }

                break;

            case NeutralMonster.raven:
                if (currentPosture.neutralMonsterType == NeutralMonsterPosture.None)
                {
                    int choice = UnityEngine.Random.Range(1, 4);
                    if (choice == 1)
                    {
                        // 发呆.
                        currentPosture.neutralMonsterType = NeutralMonsterPosture.idle;
                        currentPosture.postureTime = mAnim["idle"].length / mAnim["idle"].speed;
                    }
                    else if (choice == 2)
                    {
                        // 吃东西.
                        currentPosture.neutralMonsterType = NeutralMonsterPosture.eat;
                        currentPosture.postureTime = mAnim["eat"].length / mAnim["eat"].speed;
                    }
                    else if (choice == 3)
                    {
                        currentPosture.neutralMonsterType = NeutralMonsterPosture.fly;
                        // A flight lasts the flyup duration plus the flydown duration, so each
                        // clip plays once: 1 s up and 1.5 s down gives 2.5 s.
                        currentPosture.postureTime = mAnim["flyup"].length / mAnim["flyup"].speed + mAnim["flydown"].length / mAnim["flydown"].speed;
                        currentFlyTime = 0;

                        moveDir = new Vector3(UnityEngine.Random.Range(-1f, 1f), 0f, UnityEngine.Random.Range(-1f, 1f));
                        Vector3 forward = mTran.position + moveDir;
                    }
                    else
                    {
                        // 什么事情都不做.
                        currentPosture.neutralMonsterType = NeutralMonsterPosture.None;
                    }
                }

                break;
        }
    }

    /// <summary>
    /// 判断怪物位置状态切换.
    /// </summary>
    public virtual void ResetPosition()
    {
        // Only a creature farther than radius from target is pointed back toward it. moveDir is
        // normalised here, so it moves at exactly moveSpeed; otherwise the posture left by the
        // caller stands.
        if (Vector3.Distance(mTran.position, target) > radius)
        {
            switch (currentMonster)
            {
                case NeutralMonster.rat:
                    moveDir = (target - mTran.position).normalized;
                    currentPosture.neutralMonsterType = NeutralMonsterPosture.walk;
                    currentPosture.postureTime = mAnim["walk"].length / mAnim["walk"].speed;
                    break;

                case NeutralMonster.raven:
                    moveDir = (target - mTran.position).normalized;
                    currentFlyTime = 0;
                    currentPosture.neutralMonsterType = NeutralMonsterPosture.fly;
                    currentPosture.postureTime =
                        mAnim["flyup"].length / mAnim["flyup"].speed + mAnim["flydown"].length / mAnim["flydown"].speed;
                    break;
            }
        }
    }
}
