/*
 * Shows and hides a rating window, and opens the store page or a mail draft, through static calls.
 * Each static method goes through the instance stored in Awake, so a manager must have awoken in
 * the scene first.
 */
using UnityEngine;

namespace TalroDor.VSRATE
{
    public class RateUsManager : MonoBehaviour
    {
        public GameObject rateUsWindow;
        public string rateUsURL;
        public string email;
        public string emailSubject;
        private static RateUsManager instance;

        void Awake()
        {
            instance = this;
        }

        public static void ShowRateUsMessage()
        {
            ShowRateUs(true);
        }

        public static void ShowRateUs(bool show)
        {
            instance.rateUsWindow.SetActive(show);
        }

        public static bool RateUsIsVisible()
        {
            return instance.rateUsWindow.activeSelf;
        }

        public static void HideRateUsWindows()
        {
            ShowRateUs(false);
        }

        public static void OpenRateUsURL()
        {
            Application.OpenURL(instance.rateUsURL);
        }

        public static void SendEmail()
        {
            // Only the subject is escaped, so a space in it becomes %20; the address is joined as
            // it is.
            Application.OpenURL("mailto:" + instance.email + "?subject=" + System.Uri.EscapeDataString(instance.emailSubject));
        }
    }
}
