/*
 * Keeps one persistent copy of the player's gold, time, houses and managers across scenes and
 * saves it to a binary file under the persistent data path. On first Awake it loads: a missing
 * PlayerPrefs marker key means a fresh start with default values, otherwise the file is read back.
 * SaveData writes that marker and the file, and runs again on quit, so LoadDefault's own save
 * makes the next launch take the file path. Reading goes through a binder that accepts only the
 * save types.
 */
using System.IO;
using UnityEngine;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

public class PlayerData : MonoBehaviour
{
    public static PlayerData instance; 
    private string savePath = "/playerDatav0_2.dat";
    
    public string time ;
    public HouseSetings[] houseSet;
    public ManagersData[] managersData;
    public long gold;



    public enum mangersEnum
    {
        plusRents,
        mainys
    }

    private void Awake()
    {
        Initialize();
        // Only the first instance is kept across scene loads and loads data. Any later copy
        // destroys its own GameObject, so the static instance keeps pointing at the object that
        // loaded.
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;            
            LoadData();
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    public void LoadData()
    {

        // The marker key, not the file, decides between defaults and loading. ClearData removes
        // the key, so the next load resets to defaults and overwrites the file.
        if (!PlayerPrefs.HasKey("GoldCurrent"))
        {
            Debug.Log("dsfdsggsfggdfg");
            LoadDefault();
        }
        else
            LoadBinaryFile();
    }

    /// <summary>
    /// Builds a new game: gold 500 (50500 in a debug build), the current local time as text, 27
    /// unowned houses and 20 unowned managers, then saves at once.
    /// </summary>
    void LoadDefault()
    {
        Debug.Log("loadDefault");
        gold = 500;
        time = System.DateTime.UtcNow.ToLocalTime().ToString();

        if (Debug.isDebugBuild)
        {
            gold += 50000;
        }

        // Three districts, 0 to 2, each with houses numbered 1 to 9; every house starts unowned at
        // upgrade level 0.
        houseSet = new HouseSetings[]
        {

            new HouseSetings(false,0,1,10,50,4,0),
            new HouseSetings(false,0,2,150,500,10,0),
            new HouseSetings(false,0,3,1200,3000,35,0),
            new HouseSetings(false,0,4,7500,25000,70,0),
            new HouseSetings(false,0,5,28000,75000,110,0),
            new HouseSetings(false,0,6,64000,160000,200,0),
            new HouseSetings(false,0,7,210000,630000,380,0),
            new HouseSetings(false,0,8,720000,1700000,560,0),
            new HouseSetings(false,0,9,2000000,5000000,840,0),
            new HouseSetings(false,1,1,7500000,22500000,2000,0),
            new HouseSetings(false,1,2,32000000,96000000,11000,0),
            new HouseSetings(false,1,3,146000000,438000000,42000,0),
            new HouseSetings(false,1,4,583000000,1749000000,113000,0),
            new HouseSetings(false,1,5,1400000000,4200000000,236000,0),
            new HouseSetings(false,1,6,5650000000,16950000000,570000,0),
            new HouseSetings(false,1,7,9770000000,29310000000,1400000,0),
            new HouseSetings(false,1,8,15666000000,46998000000,4200000,0),
            new HouseSetings(false,1,9,26888000000,80664000000,11000000,0),
            new HouseSetings(false,2,1,38110000000,114330000000,17800000,0),
            new HouseSetings(false,2,2,49332000000,147996000000,24600000,0),
            new HouseSetings(false,2,3,60554000000,181662000000,31400000,0),
            new HouseSetings(false,2,4,71776000000,215328000000,38200000,0),
            new HouseSetings(false,2,5,82998000000,248994000000,45000000,0),
            new HouseSetings(false,2,6,94220000000,282660000000,51800000,0),
            new HouseSetings(false,2,7,105442000000,316326000000,58600000,0),
            new HouseSetings(false,2,8,116664000000,349992000000,65400000,0),
            new HouseSetings(false,2,9,127886000000,383658000000,72200000,0),



        };
        // Every manager starts unowned, with district and place both -1; the constructor takes
        // these as its second and last arguments.
        managersData = new ManagersData[] {
            new ManagersData(false,-1,5, "Ahn Wee" ,500,      mangersEnum.mainys,110,-1),
            new ManagersData(false,-1,0, "Breton Woods" ,32000,mangersEnum.plusRents,101,-1),
            new ManagersData(false,-1,5, "Betty Didit" ,364500,     mangersEnum.mainys,115,-1),
            new ManagersData(false,-1,3, "Claude Butz" ,2048000,mangersEnum.plusRents,102,-1),
            new ManagersData(false,-1,1, "Eva Brick" ,7812500,    mangersEnum.mainys,120,-1),
            new ManagersData(false,-1,3, "Ed Ward III" ,23328000,mangersEnum.plusRents,103,-1),
            new ManagersData(false,-1,5, "Frieda Gogh" ,58824500,    mangersEnum.mainys,125,-1),
            new ManagersData(false,-1,3, "Gene Poole" ,131072000,mangersEnum.plusRents,104,-1),
            new ManagersData(false,-1,1, "Helen Highwater" ,265720500,   mangersEnum.mainys,130,-1),
            new ManagersData(false,-1,2, "Frank Furter" ,500000000,mangersEnum.plusRents,105,-1),
            new ManagersData(false,-1,1, "Inga Smorgasborg" ,885780500,   mangersEnum.mainys,135,-1),
            new ManagersData(false,-1,2, "Alf Widdersane" ,1492992000,mangersEnum.plusRents,106,-1),
            new ManagersData(false,-1,6, "Lacie Shortz" ,2413404500,   mangersEnum.mainys,140,-1),
            new ManagersData(false,-1,4, "Jack Hammer" ,3764768000,mangersEnum.plusRents,108,-1),
            new ManagersData(false,-1,6, "Lotta Bolloni" ,5695312500,   mangersEnum.mainys,145,-1),
            new ManagersData(false,-1,4, "Les Canoodle" ,8388608000,mangersEnum.plusRents,110,-1),
            new ManagersData(false,-1,6, "May O’Naise" ,12068784500,   mangersEnum.mainys,150,-1),
            new ManagersData(false,-1,4, "Nick Knack" ,17006112000,mangersEnum.plusRents,112,-1),
            new ManagersData(false,-1,5, "Rose Bush" ,23522940500,  mangersEnum.mainys,160,-1),
            new ManagersData(false,-1,4, "Russel Grubb" ,32000000000,mangersEnum.plusRents,115,-1)
        };
        Initialize();
        
        SaveData();
    }

    public void SaveData()
    {
        
        // LoadData checks only that this key exists; the stored value is not read anywhere in this
        // code.
        PlayerPrefs.SetInt("GoldCurrent", 123);
        

        PlayerPrefs.Save();
        SaveToBinaryFile();
    }

    private void OnApplicationQuit()
    {
        // Saving on quit keeps the file current with whatever changed during the session.
        SaveData();
    }
    /// <summary>
    /// ContextMenu adds a Clear entry to the component's inspector menu. It removes every
    /// PlayerPrefs key, not only this class's, and leaves the save file in place.
    /// </summary>
    [ContextMenu("Clear")]
    public void ClearData()
    {
        PlayerPrefs.DeleteAll();
        Initialize();
    }

    void SaveToBinaryFile()
    {
        // File.Create truncates any existing save, so each save fully replaces the last; all four
        // values go into one GameData and are serialized together.
        using (FileStream fs = File.Create(Application.persistentDataPath + savePath))
        {
            BinaryFormatter formatter = new BinaryFormatter();
            GameData data = new GameData();
            data.gold = gold;
            data.time = time;
            data.houseSet = houseSet;
            data.managersData = managersData;
            formatter.Serialize(fs, data);
        }
    }

    void LoadBinaryFile()
    {
        // If the key exists but the file is gone, the current field values are written out as a
        // new save instead of being loaded.
        if (File.Exists(Application.persistentDataPath + savePath))
        {
            using (FileStream fs = File.Open(Application.persistentDataPath + savePath, FileMode.Open))
            {
                BinaryFormatter formatter = new BinaryFormatter();
                // Setting the binder before Deserialize sends every type named in the stream
                // through SaveDataBinder, so a file holding any other type throws instead of
                // loading.
                formatter.Binder = new SaveDataBinder();
                // The cast expects a GameData root, and the loaded arrays replace the current ones
                // outright.
                GameData data = (GameData)formatter.Deserialize(fs);
                gold = data.gold;
                time = data.time;
                houseSet = data.houseSet;
                managersData = data.managersData;

            }
        }
        else
        {
            Initialize();
            SaveToBinaryFile();
        }
    }

    void Initialize()
    {
    }

    /// <summary>
    /// Maps type names in the stream to the six save types by full name and ignores the assembly
    /// name. A nested type such as mangersEnum matches on a full name that includes its outer
    /// class, joined with a plus sign.
    /// </summary>
    sealed class SaveDataBinder : SerializationBinder
    {
        static readonly System.Type[] allowedTypes =
        {
            typeof(GameData), typeof(HouseSetings), typeof(HouseSetings[]),
            typeof(ManagersData), typeof(ManagersData[]), typeof(mangersEnum)
        };

        public override System.Type BindToType(string assemblyName, string typeName)
        {
            foreach (System.Type type in allowedTypes)
            {
                if (type.FullName == typeName)
                {
                    return type;
                }
            }
            // Any unlisted name ends deserialization with this exception. LoadBinaryFile does not
            // catch it, so it propagates out of LoadData.
            throw new SerializationException("Unexpected type in save file: " + typeName);
        }
    }
}
