/*
 * Caches a bonus entry's Button and its first child's Text in Awake, so the panel can toggle and
 * relabel the entry by its index.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusButton : MonoBehaviour
{
   [HideInInspector] public int _bonusId;

   [HideInInspector] public Button _bonusButton;
   [HideInInspector] public Text _bonusText;

    void Awake()
    {
        _bonusButton = GetComponent<Button>();
        _bonusText = transform.GetChild(0).GetComponent<Text>();
    }
	// Use this for initialization
	void Start ()
    {

	
	}
	
}
