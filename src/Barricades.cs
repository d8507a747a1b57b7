using UnityEngine;

public enum BarState
{
    Normal,
    Repair,
    Complete
}

/// <summary>
/// A group of barricade pieces. Complete once every piece has fallen (monsters then pass it by). A
/// tap starts a repair that heals every piece by repairSpeed a second until all are whole; the
/// player's next shot breaks it off (BarricadesManager.ResetBars).
/// </summary>
public class Barricades : MonoBehaviour
{
    public BarState barState = BarState.Normal;
    public float repairSpeed = 50f;

    private BarricadesSingle[] bars;

    void Awake()
    {
        bars = GetComponentsInChildren<BarricadesSingle>();
    }

    void Update()
    {
        if (barState == BarState.Repair)
        {
            bool isWhole = true;
            for (int i = 0; i < bars.Length; i++)
            {
                isWhole &= bars[i].Repair(repairSpeed * Time.deltaTime);
            }
            if (isWhole)
            {
                barState = BarState.Normal;
                taskInterface.RepaireBarricadesTask();
            }
        }
    }

    public void StartRepair()
    {
        for (int i = 0; i < bars.Length; i++)
        {
            if (bars[i].health < bars[i].maxHealth)
            {
                barState = BarState.Repair;
                return;
            }
        }
    }

    public void StopRepair()
    {
        if (barState == BarState.Repair)
        {
            barState = BarState.Normal;
            RefreshState();
        }
    }

    public void RefreshState()
    {
        if (barState == BarState.Repair)
        {
            return;
        }
        barState = BarState.Complete;
        for (int i = 0; i < bars.Length; i++)
        {
            if (!bars[i].isDie)
            {
                barState = BarState.Normal;
            }
        }
    }
}
