using UnityEngine;

/// <summary>
/// Remembers where the path turn stood at Awake and puts it back there after each death.
/// </summary>
public class PathTurn : MonoBehaviour
{
    Vector3 startPosition;
    Quaternion startRotation;

    void Awake()
    {
        startPosition = transform.position;
        startRotation = transform.rotation;
    }

    public void PathTurnReset()
    {
        transform.position = startPosition;
        transform.rotation = startRotation;
    }
}
