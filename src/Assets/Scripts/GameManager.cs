/*
 * Runs an idle city-rent game. Houses live in PlayerData.houseSet as three districts of nine,
 * indexed district*9 + slot. About once a second Update credits the rent of every owned house
 * through Rent, and taps on the main house call Rent for the shown district with a chance of
 * double income. UpgradeButton buys or upgrades a house, then SetPrises, SetRents and SetLock
 * redraw that district's buttons; swipes or moveDistrict slide the camera, and SetUPDistrict
 * redraws for the new district. Manager bonuses are per-district percentages rebuilt from
 * PlayerData.managersData, and offline rewards come from a saved local time string.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using TalroDor.VSRATE;
using System;

/// <summary>
/// Script for management other scripts;
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; ManagerCanvas reads it in Start to reach this object.
    /// </summary>
    public static GameManager instance;
    public GameObject CameraGO;
    public TextManager textManager;
    public CarManager carManager;
    public MusicManager musicManager;

    /// <summary>
    /// Indexed by the global house index (district*9 + slot), unlike the per-slot UI arrays below,
    /// which use indexes 0 to 8 for the shown district.
    /// </summary>
    public HouseSceneHolder[] homesGO;
    /// <summary>
    /// One main house per district, indexed by curretDistrict and scaled on each tap.
    /// </summary>
    public HouseSceneHolder[] ownHouse;

    public GameObject cameraHolder;
    /// <summary>
    /// Shown district, kept between 0 and maxDistrict by moveDistrict; every per-district offset is
    /// curretDistrict * 9.
    /// </summary>
    public int curretDistrict = 0;

    public GameObject[] homesButton;
    public Text[] homesButtonPriseText;
    public Text[] homesButtonRentText;
    public Button[] upgradesButton;
    public Scrollbar[] homesScrolbars;

    public Text PlayerGoldText;
    public GameObject HomesButtonsCanvas;
    public GameObject BonusButton;
    public GameObject BonusCanvas;
    public Text bonusCanvasText;
    public Sprite[] managersSprines;

    private Bonus bonus;
    public Button earnButton;
    public GameObject earnOfftext;
    /// <summary>
    /// True while the Move coroutine slides the camera; it blocks further district changes.
    /// </summary>
    bool moveNow;
    public GameObject lockImage;
    public GameObject ArowsGO;
    public Image[] managersAvatars;
    public Sprite emtiSprite;

    /// <summary>
    /// Multiplied by 25 for each of the ten camera steps in Move.
    /// </summary>
    private float camSpeed = 1;
    /// <summary>
    /// Seconds since the last rent tick; it also fills the house progress bars.
    /// </summary>
    private float secTimer;

    private float bonusTimer;
    Vector3 startTouchPosition;
    /// <summary>
    /// When true, Update ignores swipes; ManagerCanvas clears it through Pause.
    /// </summary>
    public bool pause;
    /// <summary>
    /// True while a bonus offer is pending, which stops Update from making another.
    /// </summary>
    public bool bonusGive = false;
    public int maxDistrict = 2;
    /// <summary>
    /// Number of Rent calls each main-house tap makes: 1 normally, 2 during a tap bonus.
    /// </summary>
    public int tapBonus = 1;
    /// <summary>
    /// Multiplier applied after the manager percentage in every rent formula: 1 normally, 2 during
    /// a rent bonus.
    /// </summary>
    public long rentBonus = 1;
    /// <summary>
    /// Percentages per district, where 100 means no change; Awake replaces these initializers with
    /// 100s and SetManagerBonuses rebuilds them.
    /// </summary>
    public long[] managerRentBonyses = { 10, 10, 10};
    public long[] managerSaleBonyses = { 10, 10, 10};
    /// <summary>
    /// Gold credited since the last rent tick, from both ticks and taps; it is shown as the
    /// per-second rate and then reset.
    /// </summary>
    private long secAgoGold = 0;
    public Text PlayerPerSecGoldText;
    
    public GameObject ToHomeTapArow;
    private float tapTimer = 0;
    private float showADTimer = 0;
    public Text reverdText;
    public GameObject revardCanvas;
    /// <summary>
    /// Offline reward computed by GiveRevard and credited only when the reward canvas is closed.
    /// </summary>
    private long revardOut;
    /// <summary>
    /// Set when the reward canvas closes; while it is true, losing focus skips the reload and
    /// reward in OnApplicationFocus, and Update clears it after about 5 seconds.
    /// </summary>
    private bool showAD;

    public void RateUs()
    {
        RateUsManager.ShowRateUsMessage();
    }
    void OnEnable()
    {
        // Removing the listeners first keeps a single listener if the component is disabled and
        // enabled again.
        earnButton.onClick.RemoveAllListeners();
        earnButton.onClick.AddListener(EarnButton);
        // Unsubscribed again in OnDisable.
        GMHZ_Show.IncentivizedComplited += ActiveBonus;
    }

    void OnDisable()
    {
        GMHZ_Show.IncentivizedComplited -= ActiveBonus;
    }

    public void EarnButton()
    {
        GMHZ_Show.Instance.ShowIncentivized();
    }

    /// <summary>
    /// Applies the offered bonus when the incentivized event fires. A rent bonus sets rentBonus to
    /// 2 for 5 seconds; otherwise each tap calls Rent twice for 10 seconds. Bonus music plays in
    /// the meantime.
    /// </summary>
    public void ActiveBonus()
    {
        bonusGive = false;
        musicManager.SetUpMusic(true);
        if (bonus == Bonus.rent_x2)
        {
            rentBonus = 2;
            StartCoroutine(BonusCarutine(5));
        }
        else
        {
            tapBonus = 2;
            StartCoroutine(BonusCarutine(10));
        }
    }

    /// <summary>
    /// Resets both multipliers and the music when it ends, whichever bonus started it.
    /// </summary>
    IEnumerator BonusCarutine(float time)
    {
        yield return new WaitForSeconds(time);
        rentBonus = 1;
        tapBonus = 1;
        musicManager.SetUpMusic(false);
    }

    /// <summary>
    /// A float drawn from [0, 10) that is above 5 picks the rent bonus, otherwise the tap bonus.
    /// The canvas text matches the choice, and the button stays shown until clicked.
    /// </summary>
    void GiveBonus()
    {
        if(UnityEngine.Random.Range(0f, 10f) > 5f)
        {
            bonus = Bonus.rent_x2;
            bonusCanvasText.text = "Double the income for 5 seconds";
        }
        else
        {
            bonus = Bonus.tap_x2;
            bonusCanvasText.text = "Each tap brings 2 times more income for 10 seconds";
        }
        BonusButton.SetActive(true);
    }

    /// <summary>
    /// Clearing bonusGive lets Update make the next offer. bonusTimer has kept running since the
    /// last offer, so if it already passed 10, the next offer appears on the next frame.
    /// </summary>
    public void ClikBonusButton()
    {
        BonusCanvas.SetActive(true);
        BonusButton.SetActive(false);
        bonusGive = false;
    }

    /// <summary>
    /// Toggles the panel of one house slot of the shown district.
    /// </summary>
    public void HomeButton(int homeID)
    {
        if (homesButton[homeID].activeInHierarchy)
        {
            homesButton[homeID].SetActive(false);
        }
        else
        {            
            homesButton[homeID].SetActive(true);            
        }
    }

    /// <summary>
    /// Buys the house in slot id of the shown district when it is not owned, otherwise upgrades it.
    /// Each branch spends gold only if enough is held, then saves and redraws gold, prices and
    /// rents.
    /// </summary>
    public void UpgradeButton(int id)
    {
        int districtOffset = curretDistrict * 9;
        //-----------------------------------------All city load. if update count of have build home - change 9 to you home count
        //-----------------------------------------+ all homes array must be have same size.
        int houseId = id + districtOffset;
        if (PlayerData.instance.houseSet[houseId].own)
        {
            if (PlayerData.instance.gold >= PlayerData.instance.houseSet[houseId].priseUp)
            {
                PlayerData.instance.gold -= PlayerData.instance.houseSet[houseId].priseUp;
                // Upgrade cost cycle, traced from a cost of 100 at level 8. The normal step
                // doubles it to 200 (level 9). At level 9 the next-is-tenth branch gives
                // 200*10/100*100 = 2000 with no sale manager. At level 10 the cost drops to 2000/5
                // = 400, and doubling resumes. A sale bonus of 125 makes that major step
                // 200*10/125*100 = 1600.
                if (PlayerData.instance.houseSet[houseId].upgradeLVL % 10 == 0 && PlayerData.instance.houseSet[houseId].upgradeLVL != 0)
                {
                    PlayerData.instance.houseSet[houseId].priseUp = PlayerData.instance.houseSet[houseId].priseUp / 5;
                }
                else if ((PlayerData.instance.houseSet[houseId].upgradeLVL + 1) % 10 == 0)
                {
                    // Integer division happens before the *100, so any remainder below 100 is
                    // dropped.
                    PlayerData.instance.houseSet[houseId].priseUp = ((PlayerData.instance.houseSet[houseId].priseUp * 10) / managerSaleBonyses[curretDistrict]) * 100;

                }
                else
                {
                    PlayerData.instance.houseSet[houseId].priseUp = PlayerData.instance.houseSet[houseId].priseUp * 2;
                }
                // Rent grows 30% per upgrade in integer math: 10 becomes 13, but 3 stays 3.
                PlayerData.instance.houseSet[houseId].rent = (PlayerData.instance.houseSet[houseId].rent * 13) / 10;
                PlayerData.instance.houseSet[houseId].upgradeLVL++;
                PlayerData.instance.SaveData();
                UpdatePlayerGoldText();
                SetPrises();
                SetRents();
                musicManager.PlayBuyMusic();
            }
        }
        else
        {
            if (PlayerData.instance.gold >= PlayerData.instance.houseSet[houseId].prise)
            {
                PlayerData.instance.gold -= PlayerData.instance.houseSet[houseId].prise;
                PlayerData.instance.houseSet[houseId].own = true;
                PlayerData.instance.SaveData();
                UpdatePlayerGoldText();
                SetPrises();
                SetRents();
                musicManager.PlayBuyMusic();
            }
        }
        // The hint arrows stay visible until the first or second house of district 0 is owned.
        if(PlayerData.instance.houseSet[0].own == false && PlayerData.instance.houseSet[1].own == false)
        {
            ArowsGO.SetActive(true);
        }
        else
        {
            ArowsGO.SetActive(false);
        }
    }

    /// <summary>
    /// Also refreshes prices, since whether a button is enabled depends on the current gold.
    /// </summary>
    void UpdatePlayerGoldText()
    {
        PlayerGoldText.text = AbbreviationGold(PlayerData.instance.gold, 4);
        SetPrises();
    }

    /// <summary>
    /// For each of the nine slots, shows the upgrade cost of an owned house or the purchase cost
    /// otherwise. The button is enabled only when that cost is strictly below the gold held, so an
    /// exact match leaves it disabled.
    /// </summary>
    void SetPrises()
    {
        int districtOffset = curretDistrict * 9;
        for (int x = 0; x < 9; x++)
        {
            if (PlayerData.instance.houseSet[x + districtOffset].own)
            {
                if (PlayerData.instance.houseSet[x + districtOffset].priseUp < PlayerData.instance.gold)
                {
                    upgradesButton[x].interactable = true;
                }
                else
                {
                    upgradesButton[x].interactable = false;
                }
                homesButtonPriseText[x].text = AbbreviationGold(PlayerData.instance.houseSet[x + districtOffset].priseUp, 4);
            }
            else
            {
                if (PlayerData.instance.houseSet[x + districtOffset].prise < PlayerData.instance.gold)
                {
                    upgradesButton[x].interactable = true;
                }
                else
                {
                    upgradesButton[x].interactable = false;
                }
                homesButtonPriseText[x].text = AbbreviationGold(PlayerData.instance.houseSet[x + districtOffset].prise, 4);
            }
        }
        SetLock();
    }

    /// <summary>
    /// Shows each owned slot's income per tick with the manager percentage and rentBonus applied.
    /// Values of 1000 or more are divided by 1000 until below it, so 25,300 shows as "25 K/SEC".
    /// </summary>
    void SetRents()
    {
        int districtOffset = curretDistrict * 9;
        for (int x = 0; x < 9; x++)
        {
            if (PlayerData.instance.houseSet[x + districtOffset].own)
            {
                if ((PlayerData.instance.houseSet[x + districtOffset].rent * managerRentBonyses[curretDistrict]/100) * rentBonus >= 1000)
                {
                    double rent = PlayerData.instance.houseSet[x + districtOffset].rent * managerRentBonyses[curretDistrict]/100 * rentBonus;
                    int prefixIndex = -1;
                    while (rent >= 1000)
                    {
                        rent /= 1000;
                        prefixIndex++;
                    }

                    homesButtonRentText[x].text = ((long)rent).ToString() + " " + prefikses[prefixIndex] + "/SEC";
                }
                else
                {
                    homesButtonRentText[x].text = (PlayerData.instance.houseSet[x + districtOffset].rent * managerRentBonyses[curretDistrict]/100 * rentBonus).ToString() + "/SEC";
                }
            }
            else
            {
                homesButtonRentText[x].text = "0/SEC";
            }
        }
    }

    void RefrechButtons()
    {
        if (moveNow)
        {
            return;
        }
    }

    /// <summary>
    /// Credits one tick of rent for a district. It sums the rent of the district's owned houses,
    /// then applies the manager percentage and rentBonus once to the total; only the shown district
    /// gets floating texts. Example: rents 50 and 30 with a 120 bonus and rentBonus 2 give
    /// 80*120/100*2 = 192.
    /// </summary>
    void Rent(int district, bool tap)
    {
        int districtOffset = district * 9;
        long gold = 0;
        for (int x = districtOffset; x < (districtOffset + 9); x++)//build counts
        {
            if (PlayerData.instance.houseSet[x].own)
            {
                gold += PlayerData.instance.houseSet[x].rent;

                if (district == curretDistrict)
                {
                    if (tap)
                    {
                        // Integer draw from 0 to 99; values 91 to 99 (9 in 100) add the house's
                        // rent a second time.
                        if (UnityEngine.Random.Range(0, 100) > 90)
                        {
                            gold += PlayerData.instance.houseSet[x].rent;
                            textManager.ShowRentText(homesGO[x].gameObject.transform.position, 
                                AbbreviationGold(PlayerData.instance.houseSet[x].rent * 2 * managerRentBonyses[district] / 100 * rentBonus, 4), true);
                            textManager.ShowRentGoldSprite(homesGO[x].gameObject.transform.position, x - districtOffset);
                            homesGO[x].ScaleForm(true);
                        }
                        else
                        {
                            homesGO[x].ScaleForm(false);
                            textManager.ShowRentText(homesGO[x].gameObject.transform.position, AbbreviationGold(PlayerData.instance.houseSet[x].rent * managerRentBonyses[district] / 100 * rentBonus, 4), false);
                            textManager.ShowRentGoldSprite(homesGO[x].gameObject.transform.position, x - districtOffset);
                        }
                    }
                    else
                    {
                        textManager.ShowRentText(homesGO[x].gameObject.transform.position, AbbreviationGold(PlayerData.instance.houseSet[x].rent * managerRentBonyses[district] / 100 * rentBonus, 4), false);
                    }
                }
            }
        }
        // Multiplying before dividing by 100 keeps the percentage from truncating to 0 or 1.
        PlayerData.instance.gold += gold * managerRentBonyses[district] / 100 * rentBonus;
        secAgoGold += gold * managerRentBonyses[district] / 100 * rentBonus;
        UpdatePlayerGoldText();
    }

    /// <summary>
    /// Moves one district up, to at most maxDistrict, or back, to at least 0, unless a move is
    /// running. The index changes right after the animation starts, and SetUPDistrict redraws once
    /// the animation ends.
    /// </summary>
    public void moveDistrict(bool up)
    {
        if (!moveNow)
        {
            if (up)
            {
                if (curretDistrict < maxDistrict)//bilds count
                {
                    moveNow = true;
                    StartCoroutine(Move(up));
                    curretDistrict++;
                }
            }
            else
            {
                if (curretDistrict > 0)//bilds count
                {
                    moveNow = true;
                    StartCoroutine(Move(up));
                    curretDistrict--;
                }
            }
        }
    }

    //-------------------------------------Move home and updates different parts
    IEnumerator Move(bool up)
    {
        moveNow = true;
        HomesButtonsCanvas.SetActive(false);
        int chet = 0;
        while (chet < 10)
        {
            yield return new WaitForSeconds(0.05f);
            chet++;
            if (up)
            {
                cameraHolder.transform.position = new Vector3(cameraHolder.transform.position.x, cameraHolder.transform.position.y, cameraHolder.transform.position.z + camSpeed * 25);
            }
            else
            {
                cameraHolder.transform.position = new Vector3(cameraHolder.transform.position.x, cameraHolder.transform.position.y, cameraHolder.transform.position.z - camSpeed * 25);
            }
        }
        HomesButtonsCanvas.SetActive(true);
        moveNow = false;
        SetUPDistrict();
    }

    /// <summary>
    /// Redraws everything that depends on curretDistrict.
    /// </summary>
    void SetUPDistrict()
    {
        SetPrises();
        SetRents();
        SetManagerBonuses();
        SetMangersAvatars();
        SetLock();
    }

    /// <summary>
    /// Sets the static instance that other scripts read in Start, and resets the manager
    /// percentages to 100.
    /// </summary>
    void Awake()
    {
        instance = this;
        managerRentBonyses = new long[3] { 100, 100, 100 };
        managerSaleBonyses = new long[3] { 100, 100, 100 };
        SetManagerBonuses();
        SetMangersAvatars();
    }

    /// <summary>
    /// Shows the lock image only when no house of the shown district is owned.
    /// </summary>
    void SetLock()
    {
        bool buyed = false;
        int districtOffset = 9 * curretDistrict;//--------------Count off builds
        for (int x = 0; x < 9; x++)
        {
            if (PlayerData.instance.houseSet[x + districtOffset].own)
            {
                buyed = true;
            }
        }
        if (buyed)
        {
            lockImage.SetActive(false);
        }
        else
        {
            lockImage.SetActive(true);
        }
    }

    /// <summary>
    /// Loads the saved data before any UI reads it, then grants the offline reward for the whole
    /// seconds between the saved local time string and now.
    /// </summary>
    void Start()
    {
        PlayerData.instance.LoadData();
        musicManager.SetUpMusic(false);
        UpdatePlayerGoldText();
        SetPrises();
        SetRents();
        SetManagerBonuses();
        SetMangersAvatars();
        if(PlayerData.instance.houseSet[0].own == false && PlayerData.instance.houseSet[1].own == false)
        {
            ArowsGO.SetActive(true);
        }
        else
        {
            ArowsGO.SetActive(false);
        }

        GiveRevard((int)(DateTime.UtcNow.ToLocalTime() - DateTime.Parse(PlayerData.instance.time)).TotalSeconds);
    }
    
    /// <summary>
    /// Rebuilds the per-district percentages from scratch. Each manager assigned to a district
    /// (curretDistrict &gt;= 0) adds speschPlus % 100 to that district's rent or sale entry; for
    /// example, speschPlus 125 adds 25, making 125. A manager with district -1 adds nothing.
    /// </summary>
    public void SetManagerBonuses()
    {
        managerRentBonyses = new long[3] { 100, 100, 100 };
        managerSaleBonyses = new long[3] { 100, 100, 100 };
        for (int x = 0; x < PlayerData.instance.managersData.Length; x++)
        {
            if (PlayerData.instance.managersData[x].curretDistrict >= 0)
            {
                if(PlayerData.instance.managersData[x].spech == PlayerData.mangersEnum.plusRents)
                {
                    managerRentBonyses[PlayerData.instance.managersData[x].curretDistrict] += PlayerData.instance.managersData[x].speschPlus % 100;
                }
                else
                {
                    managerSaleBonyses[PlayerData.instance.managersData[x].curretDistrict] += PlayerData.instance.managersData[x].speschPlus % 100;
                }
            }
        }
    }

    /// <summary>
    /// Fills the three avatar places of the shown district with the portraits of assigned managers,
    /// and puts emtiSprite in each place nobody holds.
    /// </summary>
    public void SetMangersAvatars()
    {
        bool[] emtiPlace = new bool[3] { true, true, true };
        for(int x = 0; x < PlayerData.instance.managersData.Length; x++)
        {
            if (PlayerData.instance.managersData[x].curretDistrict == curretDistrict)
            {
                if (PlayerData.instance.managersData[x].curretPlace >= 0)
                {
                    managersAvatars[PlayerData.instance.managersData[x].curretPlace].sprite = managersSprines[PlayerData.instance.managersData[x].portret];
                    emtiPlace[PlayerData.instance.managersData[x].curretPlace] = false;
                }
            }
        }
        for (int x = 0; x < 3; x++)
        {
            if (emtiPlace[x])
            {
                managersAvatars[x].sprite = emtiSprite;
            }
        }
    }

    public void Pause(bool pau)
    {
        pause = pau;
    }

    private void SetPerSecGold()
    {
        PlayerPerSecGoldText.text = AbbreviationGold(secAgoGold, 4) + "/SEC";
    }

    /// <summary>
    /// Owned slots show secTimer (0 to about 1) as progress toward the next rent tick; unowned
    /// slots stay empty.
    /// </summary>
    private void SetScrolbars(float timer)
    {
        int districtOffset = curretDistrict * 9;
        for (int x = 0; x < 9; x++)
        {
            if (PlayerData.instance.houseSet[x + districtOffset].own)
            {
                homesScrolbars[x].size = secTimer;
            }
            else
            {
                homesScrolbars[x].size = 0;
            }
        }
    }

    void Update()
    {
        if (showAD)
        {
            showADTimer += Time.deltaTime;
            if (showADTimer > 5)
            {
                showADTimer = 0;
                showAD = false;
            }
        }

        secTimer += Time.deltaTime;
        SetScrolbars(secTimer);
        bonusTimer += Time.deltaTime;
        tapTimer += Time.deltaTime;
        // After 3 seconds without a tap, the hint arrow toward the main house appears.
        if(tapTimer > 3)
        {
            ToHomeTapArow.SetActive(true);
        }
        // The tick runs Rent for all three districts, whichever one is shown; the per-second text
        // then shows what was earned, and the counter resets.
        if (secTimer > 1)
        {
            secTimer = 0;
            Rent(0, false);
            Rent(1, false);
            Rent(2, false);
            SetPerSecGold();
            secAgoGold = 0;
        }

        // An offer is made at most every 10 seconds and only while none is pending.
        if (bonusTimer > 10 && bonusGive == false)
        {
            bonusTimer = 0;
            GiveBonus();
            bonusGive = true;
        }

        if (GMHZ_Show.IncentivizedAvailable)
        {
            earnButton.interactable = GMHZ_Show.IncentivizedAvailable;
            earnOfftext.SetActive(false);
        }
        else
        {
            earnButton.interactable = GMHZ_Show.IncentivizedAvailable;
            earnOfftext.SetActive(true);
        }
        if(pause == false)
        {
            // A single touch is read through the mouse-button events Unity emulates from touches.
            // A finger moved down more than 150 pixels goes to the next district, and one moved up
            // more than 150 goes to the previous one.
            if (Input.touchCount == 1)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    startTouchPosition = Input.mousePosition;
                }
                if (Input.GetMouseButtonUp(0))
                {
                    if (startTouchPosition.y - Input.mousePosition.y > 150)
                    {
                        moveDistrict(true);
                    }
                    if (startTouchPosition.y - Input.mousePosition.y < -150)
                    {
                        moveDistrict(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each tap calls Rent tapBonus times for the shown district (twice during a tap bonus) and
    /// resets the idle timer for the hint arrow.
    /// </summary>
    public void MainHomeButton()
    {
        tapTimer = 0;
        ToHomeTapArow.SetActive(false);
        Rent(curretDistrict, true);
        musicManager.PlayTapMusic();
        for (int x = 1; x < tapBonus; x++)
        {
            Rent(curretDistrict, true);
        }
        ownHouse[curretDistrict].ScaleForm(false);
    }
    
    /// <summary>
    /// Unity passes true when the application gains focus, and that branch stores the local time as
    /// a string and saves it. On focus loss, unless showAD is set, the data is reloaded and the
    /// reward for the seconds since the stored time is computed.
    /// </summary>
    void OnApplicationFocus(bool pause)
    {
        Debug.Log("Focus"+pause);
        if (!pause)
        {
            if (!showAD)
            {
                PlayerData.instance.LoadData();
                GiveRevard((int)(DateTime.UtcNow.ToLocalTime() - DateTime.Parse(PlayerData.instance.time)).TotalSeconds);
            }
        }
        else
        {
            Debug.Log(DateTime.UtcNow.ToLocalTime());
            PlayerData.instance.time = DateTime.UtcNow.ToLocalTime().ToString();
            PlayerData.instance.SaveData();
        }        
    }

    /// <summary>
    /// The canvas opens before the timeout check, so with zero or negative seconds the text and
    /// revardOut keep their previous values. Example: district rents of 100, 0 and 0 per tick over
    /// 3600 seconds give 360000, shown as "360K".
    /// </summary>
    void GiveRevard(int timeout)
    {
        revardCanvas.SetActive(true);
        long revardGold;
        if (timeout > 0)
        {
            revardGold = (RentInt(0) * timeout) + (RentInt(1) * timeout) + (RentInt(2) * timeout);
        }
        else
        {
            return;
        }
        reverdText.text = AbbreviationGold(revardGold, 4);
        revardOut = revardGold;
    }

    /// <summary>
    /// Returns one tick of a district's income, applying the percentage and rentBonus per house. An
    /// active rent bonus therefore doubles the offline reward too, and per-house truncation can
    /// differ slightly from Rent, which applies them to the sum.
    /// </summary>
    long RentInt(int district)
    {
        int districtOffset = district * 9;
        long gold = 0;
        for (int x = districtOffset; x < (districtOffset + 9); x++)//build counts
        {
            if (PlayerData.instance.houseSet[x].own)
            {
                gold += (PlayerData.instance.houseSet[x].rent * managerRentBonyses[district]/100 * rentBonus);                
            }
        }
        return gold;
    }

    /// <summary>
    /// Credits and saves the pending reward, then sets showAD so that focus changes in the next few
    /// seconds skip the reward.
    /// </summary>
    public void CloseRevardCanvas()
    {
        PlayerData.instance.gold += revardOut;
        PlayerData.instance.SaveData();
        UpdatePlayerGoldText();
        revardCanvas.SetActive(false);
        showAD = true;
        GMHZ_Show.Instance.ShowNow();
    }

    /// <summary>
    /// Saves the same kind of local time string that OnApplicationFocus stores, which Start later
    /// parses for the offline reward.
    /// </summary>
    void OnApplicationQuit()
    {
        Debug.Log(DateTime.UtcNow.ToLocalTime());
        PlayerData.instance.time = DateTime.UtcNow.ToLocalTime().ToString();
        PlayerData.instance.SaveData();
        Debug.Log("application out");
    }


    /// <summary>
    /// Suffixes by power of 1000: index 0 is thousands, and each next suffix is 1000 times larger.
    /// </summary>
    char[] prefikses = { 'K', 'M', 'B', 'T', 'q', 'Q', 's', 'S', 'O', 'N', 'd', 'U', 'D', };

    /// <summary>
    /// Numbers below 10^charactersInNumber are printed in full; larger ones are divided by 1000
    /// until below that limit and get the matching suffix. With 4, 9999 stays "9999", while
    /// 12,345,678 becomes 12345.678 and then 12.345, shown as "12M".
    /// </summary>
    public string AbbreviationGold(long number, int charactersInNumber)//Whats means 4: if symbols count more then 4 - replace 
    //-----------------------------------------------------with prefix
    {
        string text = "";
        long maxsum = 1;
        for (int x = 0; x < charactersInNumber; x++)
        {
            maxsum *= 10;
        }

        if (number >= maxsum)
        {
            double thisgold = number;
            int prefixIndex = -1;
            while (thisgold >= maxsum)
            {
                thisgold /= 1000;
                prefixIndex++;
            }
            text = ((long)thisgold).ToString() + prefikses[prefixIndex];
        }
        else
        {
            text = number.ToString();
        }

        return text;
    }


    enum Bonus { tap_x2, rent_x2};
}
