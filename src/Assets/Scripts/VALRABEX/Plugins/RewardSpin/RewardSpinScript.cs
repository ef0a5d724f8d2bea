/*
 * Connects a reward wheel's UI to ad availability and coin storage. Awake registers and
 * initializes the UI handler, and Start polls every delayCheck seconds until an incentivized ad is
 * available, then enables both spin buttons. AddMoney credits coins both to a stored "money" value
 * and to PlayerData gold.
 */
using UnityEngine;
using System.Collections;

namespace VALRABEX.Plugins.RewardSpin
{
    public class RewardSpinScript : MonoBehaviour
    {
        [Header("Контроллер интерфейса")]
        public RewardSpinUIHandler rewardSpinUIHandler;
        [Header("Настройки колеса")]
        public SpinWheelSetup spinWheelSetup;
        internal int itemNumber;
        private static RewardSpinScript _instance;
        [Header("Реклама")]
        public float delayCheck = 1f;

        public bool AdsAvailable
        {
            get
            {
                return GMHZ_Show.IncentivizedAvailable;
            }
        }

        /// <summary>
        /// Stored under the "money" key and read as 0 when absent.
        /// </summary>
        public int money
        {
            get
            {
                return VALRABEX.Utils.PlayerPrefsEx.GetInt("money", 0);
            }
            set
            {
                VALRABEX.Utils.PlayerPrefsEx.SetInt("money", value);
            }
        }

        /// <summary>
        /// Delegates to spinWheelSetup for the item chosen by itemNumber.
        /// </summary>
        internal int rewardCount
        {
            get
            {
                return spinWheelSetup.GetReward(itemNumber);
            }
        }

        /// <summary>
        /// Found in the scene on first access and cached after that.
        /// </summary>
        public static RewardSpinScript instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<RewardSpinScript>();
                }
                return _instance;
            }
        }

        void Awake()
        {
            if (rewardSpinUIHandler != null)
            {
                RewardSpinUIHandler.instance = rewardSpinUIHandler;
            }
            rewardSpinUIHandler.Init();
        }

        void Start()
        {
            StartCheckAds();
        }

        public void StartCheckAds()
        {
            StartCoroutine(CheckAds());
        }

        /// <summary>
        /// Checks once every delayCheck seconds. The loop ends as soon as ads become available, so
        /// this coroutine never disables the buttons again; StartCheckAds can run the check anew.
        /// </summary>
        IEnumerator CheckAds()
        {
            WaitForSeconds wfs = new WaitForSeconds(delayCheck);
            bool _available = false;
            while (!_available)
            {
                _available = AdsAvailable;
                yield return wfs;
            }
            if (rewardSpinUIHandler != null)
            {
                rewardSpinUIHandler.spinWheelBtn.interactable = _available;
                rewardSpinUIHandler.spinBtn.interactable = _available;
            }
            else
            {
                Debug.LogError("Не указан контроллер интерфейсом для колеса фортуны!");
            }
            yield return 0;
        }

        public void ApplyReward()
        {
        }

        /// <summary>
        /// Adds the same count both to the stored counter and to the game's gold.
        /// </summary>
        public void AddMoney(int count)
        {
            money += count;
            PlayerData.instance.gold += count;
            Debug.Log("Добавлено " + count + " монет");
        }
    }
}
