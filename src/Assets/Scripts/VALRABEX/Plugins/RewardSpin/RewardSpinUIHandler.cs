/*
 * Drives the reward wheel's UI. Init shows the money total, wires the open and spin buttons, and
 * subscribes to GMHZ_Show's completed and incomplete events. Pressing spin disables the button and
 * calls GMHZ_Show.Instance.ShowIncentivized; on the completed event the wheel spins, and on the
 * incomplete event the panel is reopened and checks restart. When SpinWheel finishes, it calls
 * SpinCompleted and AddMoney, which show a win or lose popup and the new total. Shared values such
 * as money, itemNumber and rewardCount live on RewardSpinScript.instance.
 */
using UnityEngine;
using UnityEngine.UI;
using FyberPlugin;

namespace VALRABEX.Plugins.RewardSpin
{
    public class RewardSpinUIHandler : MonoBehaviour
    {

        [Header("Кнопка колеса фортуны")]
        public Button spinWheelBtn;
        [Header("Деньги")]
        public Text moneyText;
        [Header("Кнопка вращения")]
        public Button spinBtn;
        [Header("Главная панель")]
        public GameObject panel;
        [Header("Окно выйгрыша")]
        public GameObject popupWin;
        public Text textTitle;
        public Text textCount;
        public string[] formatTitle;
        [Header("Окно проигрыша")]
        public GameObject popupLose;
        [Header("Звук монет")]
        public AudioSource soundCoins;
        private static RewardSpinUIHandler _instance;
        /// <summary>
        /// Found lazily with FindObjectOfType on first use and cached; the setter lets other code
        /// replace it.
        /// </summary>
        public static RewardSpinUIHandler instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<RewardSpinUIHandler>();
                }
                return _instance;
            }
            set
            {
                _instance = value;
            }
        }

        /// <summary>
        /// Must run before the buttons work. Both buttons stay disabled unless
        /// RewardSpinScript.instance.AdsAvailable is true, and either one may be left unassigned.
        /// </summary>
        public void Init()
        {           
            moneyText.text = RewardSpinScript.instance.money.ToString();
            if (spinWheelBtn)
            {
                spinWheelBtn.onClick.AddListener(InitSpin);
                spinWheelBtn.interactable = RewardSpinScript.instance.AdsAvailable;
            }

            if (spinBtn)
            {
                spinBtn.onClick.AddListener(OnClickSpin);
                spinBtn.interactable = RewardSpinScript.instance.AdsAvailable;
            }

            GMHZ_Show.IncentivizedComplited += ActivateSpin;
            GMHZ_Show.IncentivizedIncomplited += InitSpin;
        }
        /// <summary>
        /// Static events would keep calling a destroyed handler, so both subscriptions are removed
        /// here.
        /// </summary>
        private void OnDestroy()
        {
            GMHZ_Show.IncentivizedComplited -= ActivateSpin;
            GMHZ_Show.IncentivizedIncomplited -= InitSpin;
        }
        /// <summary>
        /// Opens the panel, calls StartCheckAds and resets the chosen item to 0 before any spin.
        /// </summary>
        private void InitSpin()
        {
            SetActive(true);
            RewardSpinScript.instance.StartCheckAds();
            RewardSpinScript.instance.itemNumber = 0;
        }
        public void OnClickSpin()
        {
            // Disabled first, so repeated taps cannot request more than one show while the result
            // is pending.
            spinBtn.interactable = false;
            GMHZ_Show.Instance.ShowIncentivized();            

        }

        public void OnCloseClick()
        {
            SetActive(false);
        }

        public void ActivateSpin()
        {
            SpinWheel.instance.StartSpin();
        }

        /// <summary>
        /// Relies on SpinWheel having stored itemNumber first; rewardCount is read from
        /// RewardSpinScript as it stands.
        /// </summary>
        public void SpinCompleted()
        {
            RewardSpinScript.instance.StartCheckAds();
            SetReward(RewardSpinScript.instance.itemNumber, RewardSpinScript.instance.rewardCount);
        }

        public void AddMoney(int count)
        {
            RewardSpinScript.instance.AddMoney(count);
            moneyText.text = RewardSpinScript.instance.money.ToString();
        }

        public void SetReward(int idItem, int count)
        {
            // A zero count shows the lose popup; any other count fills the win popup and plays the
            // coin sound.
            if (count == 0)
            {
                popupWin.SetActive(false);
                popupLose.SetActive(true);
            }
            else
            {
                int idFormatTitle = 0;
                // Item 0, or an id outside the list, uses formatTitle[0]; ids 1 to Length-1 use
                // formatTitle[1]. With 8 rewards, item 0 gives index 0 and item 5 gives index 1,
                // and {0} in the chosen format receives the count.
                if (idItem > 0 && idItem < RewardSpinScript.instance.spinWheelSetup.rewardsList.Length)
                {
                    idFormatTitle = 1;
                }
                textTitle.text = string.Format(formatTitle[idFormatTitle], count);
                textCount.text = count.ToString();
                popupWin.SetActive(true);
                popupLose.SetActive(false);
                soundCoins.Play();
            }
        }

        public void SetActive(bool active)
        {
            if (active)
            {
                panel.SetActive(true);
            }
            else
            {
                // Closing takes two steps: with a popup open, the first close hides only the
                // popups and the panel stays up; the next close hides the panel.
                if (popupWin.activeSelf || popupLose.activeSelf)
                {
                    popupWin.SetActive(false);
                    popupLose.SetActive(false);
                }
                else
                {
                    panel.SetActive(false);
                }
            }
        }

    }
}
