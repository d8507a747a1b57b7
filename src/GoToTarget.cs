using UnityEngine;

/// <summary>
/// Flies its object from where it starts to target in moveTime seconds, and destroys it on arrival
/// (desImmed) or after survivalTime.
/// </summary>
public class GoToTarget : MonoBehaviour
{
    public Vector3 target;
    public float moveTime;
    public float survivalTime;
    public bool desImmed = true;

    private Vector3 startPos;
    private float currentTime;

    void Start()
    {
        startPos = transform.position;
    }

    void Update()
    {
        currentTime += Time.deltaTime;
        transform.position = Vector3.Lerp(startPos, target, moveTime > 0 ? currentTime / moveTime : 1f);
        if ((desImmed && currentTime >= moveTime) || currentTime >= survivalTime)
        {
            Destroy(gameObject);
        }
    }
}
