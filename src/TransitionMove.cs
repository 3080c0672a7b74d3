using DG.Tweening;
using UnityEngine;

/// <summary>
/// Slides its transform to target and back, as the settings buttons do.
/// </summary>
public class TransitionMove : MonoBehaviour
{
    public Transform target;
    public float duration = 0.3f;

    Vector3 startPosition;

    void Awake()
    {
        startPosition = transform.position;
    }

    public void playForward()
    {
        transform.DOMove(target.position, duration);
    }

    public void playReverse()
    {
        transform.DOMove(startPosition, duration);
    }
}
