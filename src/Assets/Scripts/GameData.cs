/// <summary>
/// Serializable save-file snapshot that PlayerData copies its gold, time, houses and managers into
/// and out of.
/// </summary>
[System.Serializable]
public class GameData
{
    public long gold;
    public string time ;
    public HouseSetings[] houseSet;
    public ManagersData[] managersData;
}
