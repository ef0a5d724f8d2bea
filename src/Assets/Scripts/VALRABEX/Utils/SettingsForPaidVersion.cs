/*
 * Switches between two groups of scene objects, one for the free version and one for the paid
 * version.
 */
using UnityEngine;

namespace VALRABEX.Utils
{
    public class SettingsForPaidVersion : MonoBehaviour
    {
        [SerializeField]
        GameObject[] FreeVersion;
        [SerializeField]
        GameObject[] PaidVersion;

        
        /// <summary>
        /// Passing true hides every FreeVersion object and shows every PaidVersion object, and
        /// false does the reverse. The second loop runs last, so an object listed in both groups
        /// ends in that loop's state.
        /// </summary>
        public void TornOnOnjects(bool paidVersion)
        {
            if (paidVersion)
            {
                for (int i = 0; i < FreeVersion.Length; i++)
                {
                    FreeVersion[i].SetActive(false);
                }
                for (int i = 0; i < PaidVersion.Length; i++)
                {
                    PaidVersion[i].SetActive(true);
                }
            }
            else
            {
                for (int i = 0; i < FreeVersion.Length; i++)
                {
                    FreeVersion[i].SetActive(true);
                }
                for (int i = 0; i < PaidVersion.Length; i++)
                {
                    PaidVersion[i].SetActive(false);
                }
            }
        }

        
    }
}
