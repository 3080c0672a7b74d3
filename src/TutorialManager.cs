using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the tutorial panel with a hint until the player has finished it once.
/// </summary>
public class TutorialManager : MonoBehaviour
{
    public static TutorialManager Instance;

    public GameObject tutorialPanel;
    public Text hintText;
    public string slideHint = "Press Slide to slide under";
    public string jumpHint = "Press Jump to jump over";
    public string tiltHint = "Tilt your phone to move left and right";

    void Awake()
    {
        Instance = this;
    }

    public void StartTutorail()
    {
        if (PlayerPrefs.GetInt(_GameManager.Tutorial_key_Prefs, 0) == 0)
        {
            tutorialPanel.SetActive(true);
        }
    }

    public void SlideText()
    {
        ShowHint(slideHint);
    }

    public void JumpText()
    {
        ShowHint(jumpHint);
    }

    public void TiltLeftRight()
    {
        ShowHint(tiltHint);
    }

    void ShowHint(string hint)
    {
        if (tutorialPanel.activeSelf)
        {
            hintText.text = hint;
        }
    }

    /// <summary>
    /// Hides the panel and saves the tutorial as seen.
    /// </summary>
    public void TutorailOff()
    {
        tutorialPanel.SetActive(false);
        PlayerPrefs.SetInt(_GameManager.Tutorial_key_Prefs, 1);
    }

    /// <summary>
    /// Hides the panel without saving it as seen.
    /// </summary>
    public void GameOver()
    {
        tutorialPanel.SetActive(false);
    }
}
