/*
 * When the player enters this trigger, shows a tutorial prompt through TutorialManager, chosen by
 * this object's own tag.
 */
using UnityEngine;
using UnityEngine.UI;

public class _Utility : MonoBehaviour {

    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            if(this.gameObject.tag == "Slide")
            {
                TutorialManager.Instance.SlideText();
            }

            else if (this.gameObject.tag == "Jump") 
            {
                TutorialManager.Instance.JumpText();
            }

            else if (this.gameObject.tag == "5") 
            {
                // Tag "5" shows the slide prompt and then ends the tutorial.
                TutorialManager.Instance.SlideText();
                TutorialManager.Instance.TutorailOff();
            }

            else
            {
                // Any tag not matched above, the default one included, gets the tilt prompt.
                TutorialManager.Instance.TiltLeftRight();
            }
        }   
    }

    private void OnTriggerExit(Collider other)
    {
    }
}
