/*
 * Shows the manager hiring list for one avatar place of the shown district. SetUPManagers first
 * frees that place through DelManager, then lays out every unassigned manager in rows 300 units
 * apart, each with a price or "ACTIVATE" label and its bonus text. ManagerButton buys and assigns
 * the picked manager, saves, unpauses the game and has GameManager rebuild bonuses and avatars.
 * Swipes or Up page the list three rows at a time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ManagerCanvas : MonoBehaviour {
    public GameManager gameManager;


    public RectTransform Holder;
    public GameObject[] managers;
    public RectTransform[] managersRT;
    public Text[] prises;
    public Text[] names;
    public Text[] spec;
    public Image[] avatars;
    public Image[] priseImage;
    public Sprite[] avatarsSprite;

    /// <summary>
    /// Avatar place being filled. It stays -1 until SetUPManagers sets it, and while it is -1,
    /// ManagerButton only buys.
    /// </summary>
    int curretPlace = -1;
    int curretNumbers;
    /// <summary>
    /// Current page, from 0 to maxLixt.
    /// </summary>
    int curretlist = 0;
    /// <summary>
    /// Last page index, the number of listed managers divided by 3; 7 managers give pages 0 to 2.
    /// </summary>
    int maxLixt;
    public GameObject managerCanvasGO;
    public GameObject upButton;
    public GameObject downButton;
    /// <summary>
    /// True while moveHolder runs; it blocks paging and swipes.
    /// </summary>
    bool moveNow = false;
    Vector3 startTouchPosition;

    void Start()
    {
        gameManager = GameManager.instance;
        avatarsSprite = gameManager.managersSprines;
    }

    /// <summary>
    /// Unassigns any manager holding curretPlace in the shown district, then rebuilds GameManager's
    /// percentages and avatars so the freed place shows emtiSprite.
    /// </summary>
    void DelManager()
    {
        for(int x = 0; x < PlayerData.instance.managersData.Length; x++)
        {
            if(PlayerData.instance.managersData[x].curretDistrict == gameManager.curretDistrict)
            {
                if(PlayerData.instance.managersData[x].curretPlace == curretPlace)
                {
                    PlayerData.instance.managersData[x].curretDistrict = -1;
                    PlayerData.instance.managersData[x].curretPlace = -1;
                }
            }
        }
        gameManager.SetManagerBonuses();
        gameManager.SetMangersAvatars();
    }

    /// <summary>
    /// A manager is assigned only if already owned or bought now with enough gold; in either case
    /// the state is saved, the game unpauses and the panel closes. If gold is short, nothing is
    /// bought, but bonuses and avatars are still rebuilt.
    /// </summary>
    public void ManagerButton(int id)
    {
        if (curretPlace == -1)
        {
            if (PlayerData.instance.managersData[id].prise <= PlayerData.instance.gold)
            {
                PlayerData.instance.gold -= PlayerData.instance.managersData[id].prise;
                PlayerData.instance.managersData[id].own = true;
            }
            return;
        }
        if (PlayerData.instance.managersData[id].own)
        {
            PlayerData.instance.managersData[id].curretDistrict = gameManager.curretDistrict;
            PlayerData.instance.managersData[id].curretPlace = curretPlace;
            PlayerData.instance.SaveData();
            gameManager.Pause(false);
            managerCanvasGO.SetActive(false);
        }
        else
        {
            if (PlayerData.instance.managersData[id].prise <= PlayerData.instance.gold)
            {
                PlayerData.instance.gold -= PlayerData.instance.managersData[id].prise;
                PlayerData.instance.managersData[id].own = true;
                PlayerData.instance.managersData[id].curretDistrict = gameManager.curretDistrict;
                PlayerData.instance.managersData[id].curretPlace = curretPlace;
                PlayerData.instance.SaveData();
                gameManager.Pause(false);
                managerCanvasGO.SetActive(false);
            }
        }
        gameManager.SetManagerBonuses();
        gameManager.SetMangersAvatars();
        GMHZ_Show.Instance.ShowNow();
    }

    //----------------------------------------------Base functions
    public void SetUPManagers(int place)
    {
        curretPlace = place;
        DelManager();
        curretlist = 0;
        Holder.localPosition = new Vector3(Holder.localPosition.x, 0, Holder.localPosition.z);
        float y = 300;
        curretNumbers = 0;
        // Saves the freed place before reloading the manager data the list reads.
        PlayerData.instance.SaveData();
        PlayerData.instance.LoadData();
        for (int x = 0; x < PlayerData.instance.managersData.Length; x++)
        {
            if(PlayerData.instance.managersData[x].curretDistrict == -1)
            {
                managers[x].SetActive(true);
                managersRT[x].localPosition = new Vector3(0, y, 0);
                y -= 300;
                curretNumbers++;
                if (!PlayerData.instance.managersData[x].own)
                {
                    if(PlayerData.instance.managersData[x].prise > PlayerData.instance.gold)
                    {
                        priseImage[x].color = new Color(0.5f, 0.5f, 0.5f);
                    }
                    else
                    {
                        priseImage[x].color = new Color(1, 1, 1);
                    }
                    double prise = PlayerData.instance.managersData[x].prise;
                    // Prices of one million or more are divided by 1000 until below a million, so
                    // 2,500,000 shows as "2500 K".
                    if (prise >= 1000000)
                    {
                        double thisprise = prise;
                        int prefixIndex = -1;
                        while (thisprise >= 1000000)
                        {
                            thisprise /= 1000;
                            prefixIndex++;
                        }
                        prises[x].text = ((long)thisprise).ToString() + " " + prefikses[prefixIndex];
                    }
                    else
                    {
                        prises[x].text = prise.ToString();
                    }
                }
                else
                {
                    prises[x].text = "ACTIVATE";
                }
                names[x].text = PlayerData.instance.managersData[x].name;
                avatars[x].sprite = gameManager.managersSprines[PlayerData.instance.managersData[x].portret];
                if (PlayerData.instance.managersData[x].spech == PlayerData.mangersEnum.plusRents)
                {
                    spec[x].text = "+" + (PlayerData.instance.managersData[x].speschPlus % 100).ToString() + "% TO INCOME";
                }
                else
                {
                    spec[x].text = "-" + (PlayerData.instance.managersData[x].speschPlus % 100).ToString() + "% TO MAJOR UPGRADE COST";
                }
            }
            else
            {
                managers[x].SetActive(false);
            }
        }
        maxLixt = curretNumbers / 3;
        ButtonControll();
    }

    /// <summary>
    /// true shows the previous page and false the next one, each kept within 0 to maxLixt.
    /// </summary>
    public void Up(bool up)
    {
        if (!moveNow)
        {
            if (up)
            {
                if(curretlist > 0)
                {
                    curretlist--;
                    moveNow = true;
                    StartCoroutine(moveHolder(-1));
                }
            }
            else
            {
                if( curretlist < maxLixt)
                {
                    curretlist++;
                    moveNow = true;
                    StartCoroutine(moveHolder(1));
                }
            }
        }
    }

    void ButtonControll()
    {
        if (curretlist <= 0)
        {
            upButton.SetActive(false);
        }
        else
        {
            upButton.SetActive(true);
        }

        if (curretlist >= maxLixt)
        {
            downButton.SetActive(false);
        }
        else
        {
            downButton.SetActive(true);
        }
    }

    /// <summary>
    /// 25 steps of 36 units, 0.04 s apart, move the list 900 units, which is exactly three 300-unit
    /// rows.
    /// </summary>
    IEnumerator moveHolder(int up)
    {
        for(int x = 0; x < 25; x++)
        {                
            Holder.localPosition = new Vector3(Holder.localPosition.x, Holder.localPosition.y + (36 * up), Holder.localPosition.z);
            yield return new WaitForSeconds(0.04f);
        }
        moveNow = false;
        ButtonControll();

    }

    char[] prefikses = {'K', 'M', 'B', 'T', 'q', 'Q', 's', 'S', 'O', 'N', 'd', 'U', 'D', };

    void Update()
    {
        if(!moveNow)
        {
            if (Input.touchCount == 1)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    startTouchPosition = Input.mousePosition;
                }
                if (Input.GetMouseButtonUp(0))
                {
                    // A finger moved down more than 150 pixels shows the previous page; one moved
                    // up more than 150 shows the next.
                    if (startTouchPosition.y - Input.mousePosition.y > 150)
                    {
                        Up(true);
                    }
                    if (startTouchPosition.y - Input.mousePosition.y < -150)
                    {
                        Up(false);
                    }
                }
            }
        }
    }
}
