/*
 * Serializable record for one manager: ownership, assigned district and place, portrait index,
 * name, price, a PlayerData.mangersEnum kind and an integer amount. The using static lets the
 * nested enum be written without its outer class.
 */
using static PlayerData;

[System.Serializable]

public class ManagersData {
    public bool own;
    public int curretDistrict;
    public int curretPlace;
    public int portret;
    public string name;
    public long prise;
    public mangersEnum spech;
    public int speschPlus;

    

    public ManagersData( bool own,  int curretDistrict,  int portret,  string name,  long prise, mangersEnum spech,  int speschPlus, int curretPlace)
    {
        this.own = own;
        this.curretDistrict = curretDistrict;
        this.portret = portret;
        this.name = name;
        this.prise = prise;
        this.spech = spech;
        this.speschPlus = speschPlus;
        this.curretPlace = curretPlace;
    }
    
}
