using UnityEngine;
using System.Collections;

/// <summary>
/// Base of everything that fights (PlayerAI, MonsterAI). Each frame the subclass's Update calls FightStep:
/// while alive the bonuses tick, GetTarget, Control (the AI or the input) sets posture flags, LimitManager
/// turns the flags into controlState, and ExecutionInstruction plays that posture.
/// </summary>
public abstract class ControlManager : MonoBehaviour
{
    [HideInInspector]
    public Transform mTran;
    [HideInInspector]
    public CharacterPosture controlState;
    [HideInInspector]
    public CharacterPosture currectPosture;
    public HavePosture controlPosture = new HavePosture();

    void Awake()
    {
        // Runs at Instantiate, so a monster is ready before its spawner reads it.
        Init();
    }

    void Start()
    {
        // A subclass with its own Awake (MonsterBoss) is initialised here instead.
        if (mTran == null)
        {
            Init();
        }
        Init_Start();
    }

    public virtual void Init()
    {
        mTran = transform;
    }

    public virtual void Init_Start()
    {
    }

    public virtual void FightStep()
    {
        if (HealthCheck())
        {
            GetTarget();
            Control();
            LimitManager();
        }
        ExecutionInstruction();
    }

    public virtual void Control()
    {
        AIAchieve();
    }

    public virtual void LimitManager()
    {
        StateLimit();
        PostureLimit();
    }

    public virtual void GetTarget()
    {
    }

    public abstract bool HealthCheck();

    public abstract void StateLimit();

    public abstract void PostureLimit();

    public abstract void ExecutionInstruction();

    public abstract void AIAchieve();

    public abstract void DieOnceOption();

    public abstract int HurtHandle(Hashtable param);

    public abstract Hashtable GetData();

    public abstract Hashtable GetDataSkill();

    /// <summary>
    /// Damage over time, run by InvokeRepeating("ContinueHurt").
    /// </summary>
    public virtual void ContinueHurt()
    {
    }

    public virtual void IdlePosture()
    {
    }

    public virtual void WalkPosture()
    {
    }

    public virtual void AttackPosture()
    {
    }

    public virtual void SkillPosture()
    {
    }

    public virtual void HurtPosture()
    {
    }

    public virtual void IntensiftPosture()
    {
    }

    public virtual void DiePosture()
    {
    }

    /// <summary>
    /// A rebirth spent at zero health: back at full health, alive.
    /// </summary>
    public virtual void RebirthPosture()
    {
        Character character = GetComponent<Character>();
        character.attributes.currectHelth = character.attributesImplementor.Health;
        controlPosture.isRebirth = false;
        controlPosture.isDie = false;
        controlState = CharacterPosture.Idle;
    }

    public virtual void DizzyPosture()
    {
    }

    public virtual void FrozenPosture()
    {
    }

    public virtual void ColdPosture()
    {
    }

    public virtual void BurnPosture()
    {
    }

    public virtual void LightningPosture()
    {
    }

    public virtual void ParalysisPosture()
    {
    }

    public virtual void Poisioningposture()
    {
    }

    public virtual void Drunkposture()
    {
    }
}
