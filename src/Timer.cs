using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The countdown before a round: 3, 2, 1 one second apart in scaled time, each with a tick, then
/// the path starts.
/// </summary>
public class Timer : MonoBehaviour
{
    public static Timer time;

    public Text countDownText;

    IEnumerator countDown;

    void Awake()
    {
        time = this;
    }

    public void StartTimer()
    {
        countDown = CountDown();
        StartCoroutine(countDown);
    }

    /// <summary>
    /// Stops a countdown already running and starts it again.
    /// </summary>
    public void RestartWait()
    {
        if (countDown != null)
            StopCoroutine(countDown);
        StartTimer();
    }

    IEnumerator CountDown()
    {
        countDownText.gameObject.SetActive(true);
        for (int i = 3; i > 0; i--)
        {
            countDownText.text = i.ToString();
            _SoundManager.Instance.TickSound();
            yield return new WaitForSeconds(1f);
        }
        countDownText.gameObject.SetActive(false);
        PathManager.get.StartGame();
    }
}
