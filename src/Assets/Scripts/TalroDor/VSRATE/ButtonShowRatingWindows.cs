/*
 * Toggles the rating windows through RateUsManager. Every frame it relabels its button to Show or
 * Hide to match whether they are visible.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TalroDor.VSRATE
{
    public class ButtonShowRatingWindows : MonoBehaviour
    {
        public Text text;

        void Update()
        {
            SetText();

        }

        public void OnClicked()
        {
            // Passes the opposite of the current visibility, so each click flips it.
            RateUsManager.ShowRateUs(!RateUsManager.RateUsIsVisible());
        }

        void SetText()
        {
            if (RateUsManager.RateUsIsVisible())
            {
                text.text = "Hide Rating Windows";
            }
            else
            {
                text.text = "Show Rating Windows";
            }
        }
    }
}
