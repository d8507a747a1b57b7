using UnityEngine;

/// <summary>
/// Firing breaks off every barricade repair in progress.
/// </summary>
public class BarricadesManager : MonoBehaviour
{
    public static void ResetBars()
    {
        foreach (Barricades barricades in FindObjectsOfType<Barricades>())
        {
            barricades.StopRepair();
        }
    }
}
