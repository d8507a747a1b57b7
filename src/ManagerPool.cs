using UnityEngine;

/// <summary>
/// Where spawned monsters go when they are done; calling it again for the same object is harmless.
/// </summary>
public static class ManagerPool
{
    public static void Destroy(GameObject _object)
    {
        if (_object != null)
        {
            Object.Destroy(_object);
        }
    }
}
