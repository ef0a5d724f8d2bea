/// <summary>
/// Serializable record for one house: owner flag, district and number, price, upgrade price, rent
/// and upgrade level. Prices are long because the default values exceed int range.
/// </summary>
[System.Serializable]
public class HouseSetings  {

    public bool own;
    public int district;
    public int number;
    public long prise;
    public long priseUp;
    public long rent;
    public int upgradeLVL;

    public HouseSetings(bool own, int district, int number, long prise, long priseUp, long rent, int upgradeLVL)
    {
        this.own = own;
        this.district = district;
        this.number = number;
        this.prise = prise;
        this.priseUp = priseUp;
        this.rent = rent;
        this.upgradeLVL = upgradeLVL;
    }
}
