using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One objective: a type as the callers report it ("Coins", "Distance", "Points", "Magnets",
/// "RedDiamonds") and the target reported with it.
/// </summary>
[System.Serializable]
public class Objective
{
    public string type;
    public int target;
}

/// <summary>
/// Works through an ordered list of objectives, one at a time. The current one's index is kept in
/// PlayerPrefs and shown in objectiveText.
/// </summary>
public class ObjectiveManager : MonoBehaviour
{
    public static ObjectiveManager Instance;

    public Objective[] objectives =
    {
        new Objective { type = "Coins", target = 100 },
        new Objective { type = "Distance", target = 500 },
        new Objective { type = "Magnets", target = 2 },
        new Objective { type = "RedDiamonds", target = 2 },
        new Objective { type = "Points", target = 25000 },
    };
    public Text objectiveText;

    /// <summary>
    /// Stays true from the clearing report until Reset, so WaitGameOver can still read it one
    /// second after GameOver.
    /// </summary>
    [HideInInspector] public bool isObjectiveClear;

    private const string OBJECTIVE_INDEX_PREFS = "ObjectiveIndex";
    int current;

    void Awake()
    {
        Instance = this;
        current = PlayerPrefs.GetInt(OBJECTIVE_INDEX_PREFS, 0);
    }

    public void Reset()
    {
        isObjectiveClear = false;
        ShowObjective();
    }

    /// <summary>
    /// Clears the current objective when both its target and its type match.
    /// </summary>
    public void UpdateObjective(int target, string type)
    {
        if (objectives[current].target == target && objectives[current].type == type)
        {
            isObjectiveClear = true;
        }
    }

    /// <summary>
    /// After a cleared run the next objective becomes current; after the last one the list starts
    /// again.
    /// </summary>
    public void GameOver()
    {
        if (isObjectiveClear)
        {
            current = (current + 1) % objectives.Length;
            PlayerPrefs.SetInt(OBJECTIVE_INDEX_PREFS, current);
            ShowObjective();
        }
    }

    void ShowObjective()
    {
        objectiveText.text = objectives[current].type + " " + objectives[current].target;
    }
}
