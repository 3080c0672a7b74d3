/*
 * Runs the bonus panel: an entry is enabled by its index, and clicking it adds that bonus's coin
 * reward to the saved coin total, disables the entry and, if set, turns on a coin particle effect.
 */
using UnityEngine;

public class BonusPanel_ViewPresenter : MonoBehaviour
{
    public BonusButton[] _bonusButtonList;
    public GameObject _coinShowerParticles;
    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < _bonusButtonList.Length; i++)
        {
            // The array position becomes the id used to look up the reward, so the buttons must be
            // ordered the same way as the bonus list.
            _bonusButtonList[i]._bonusId = i;
        }

    }

    public void Activate_Bonus_Button(int buttonId)
    {

        Debug.Log("Activate Bonus called");
        if (_bonusButtonList[buttonId] != null)
        {
            _bonusButtonList[buttonId]._bonusButton.interactable = true;
            _bonusButtonList[buttonId]._bonusText.text = "Click to avail Bonus";
        }

    }

    public void Avail_Bonus(BonusButton _bonusButton)
    {
        Debug.Log("Avail Bonus called");
        _DataManager.Instance.Coins += DailyBonusManager.Instance._dailyBonuses[_bonusButton._bonusId]._coinsReward;
        _bonusButton._bonusButton.interactable = false;
        if (_coinShowerParticles)
        {
            _coinShowerParticles.SetActive(true);
        }
    }

    public void Close_Bonus_Panel()
    {
        gameObject.SetActive(false);
    }

}
