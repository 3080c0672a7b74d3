using UnityEngine;

/// <summary>
/// The path is a few parts laid one after another along z in front of the player. While the game
/// runs, the parts move toward the player, and a part that falls behind goes to the front again
/// with every item that a pickup switched off active again.
/// </summary>
public class PathManager : MonoBehaviour
{
    public static PathManager get;

    public Transform[] parts;
    public Transform player;
    public float partLength = 50f;
    public float normalSpeed = 20f;
    public float boosterSpeed = 40f;

    float speed;
    bool isRunning;
    Vector3[] startPositions;

    void Awake()
    {
        get = this;
        speed = normalSpeed;
        startPositions = new Vector3[parts.Length];
        for (int i = 0; i < parts.Length; i++)
        {
            startPositions[i] = parts[i].position;
        }
    }

    void Update()
    {
        if (!isRunning)
            return;
        for (int i = 0; i < parts.Length; i++)
        {
            parts[i].position = parts[i].position - new Vector3(0, 0, speed * Time.deltaTime);
            if (parts[i].position.z + partLength < player.position.z)
            {
                parts[i].position = parts[i].position + new Vector3(0, 0, partLength * parts.Length);
                ItemsBack(parts[i]);
            }
        }
    }

    void ItemsBack(Transform part)
    {
        for (int i = 0; i < part.childCount; i++)
        {
            part.GetChild(i).gameObject.SetActive(true);
        }
    }

    public void StartGame()
    {
        isRunning = true;
    }

    public void StopGame()
    {
        isRunning = false;
    }

    /// <summary>
    /// Stops the path and ends the booster speed.
    /// </summary>
    public void GameOver()
    {
        isRunning = false;
        speed = normalSpeed;
    }

    public void Booster()
    {
        speed = boosterSpeed;
    }

    public void BoosterReset()
    {
        speed = normalSpeed;
    }

    /// <summary>
    /// Puts the parts back at their start places at normal speed. Picked-up items stay off.
    /// </summary>
    public void Reset()
    {
        speed = normalSpeed;
        for (int i = 0; i < parts.Length; i++)
        {
            parts[i].position = startPositions[i];
        }
    }

    /// <summary>
    /// Lays the path anew as Reset does, with every picked-up item back.
    /// </summary>
    public void ReGeneratePath()
    {
        Reset();
        for (int i = 0; i < parts.Length; i++)
        {
            ItemsBack(parts[i]);
        }
    }
}
