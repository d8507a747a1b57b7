using UnityEngine;

/// <summary>
/// One step of a stage boss's script (XmlData/Enemy/Boss). Life cycle: an event is activated in
/// EventStart; Refresh moves it to LoopRunning; MonsterBoss.EventIsEnd (or ExecutionFunction for
/// EndEventEnd) marks it LoopComplete; the next Refresh deactivates it, stops its endEvent and starts
/// its nextEvent (an event may name itself to loop).
/// </summary>
public class BossEvent
{
    public string eventName;
    public int phase;
    public string[] animName;
    public int UpLimit;
    public int DownLimit;
    public BossLimitType eventType;
    public BossEventCompleteType completeEvent;
    public float endTime;

    public BossEvent[] nextEvent;
    public BossEvent[] endEvent;

    public bool isActive;
    public BossEventState eventState;
    public int currectAnimIndex;
    public float animTime;
    public float currentEventTime;

    public void Refresh()
    {
        switch (eventState)
        {
            case BossEventState.EventStart:
                currectAnimIndex = 0;
                animTime = 0;
                currentEventTime = 0;
                eventState = BossEventState.LoopRunning;
                break;
            case BossEventState.LoopComplete:
                isActive = false;
                if (endEvent != null)
                {
                    for (int i = 0; i < endEvent.Length; i++)
                    {
                        endEvent[i].isActive = false;
                    }
                }
                if (nextEvent != null)
                {
                    for (int i = 0; i < nextEvent.Length; i++)
                    {
                        nextEvent[i].isActive = true;
                        nextEvent[i].eventState = BossEventState.EventStart;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// An EndEventEnd event completes once every event in endEvent has run and stopped.
    /// </summary>
    public void ExecutionFunction()
    {
        if (completeEvent != BossEventCompleteType.EndEventEnd || eventState != BossEventState.LoopRunning || endEvent == null)
        {
            return;
        }
        for (int i = 0; i < endEvent.Length; i++)
        {
            if (endEvent[i].isActive || endEvent[i].eventState == BossEventState.EventStart)
            {
                return;
            }
        }
        eventState = BossEventState.LoopComplete;
    }

    /// <summary>
    /// Moves on to the next clip of animName.
    /// </summary>
    public void SetAnimationState()
    {
        currectAnimIndex++;
        animTime = 0;
    }
}
