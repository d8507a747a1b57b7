using UnityEngine;

/// <summary>
/// Destroys its object once delayTime has run out; SetDelayTime starts the count again.
/// </summary>
public class DestroyLater : MonoBehaviour
{
    public float delayTime = 1f;

    void Update()
    {
        delayTime -= Time.deltaTime;
        if (delayTime <= 0)
        {
            Destroy(gameObject);
        }
    }

    public void SetDelayTime(float _time)
    {
        delayTime = _time;
    }
}
