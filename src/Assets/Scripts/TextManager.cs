/*
 * Keeps two object pools, floating rent texts and gold icons, each split into a free list and an
 * alive list. Show methods move the last free object to the alive list and start it; when
 * finished, the objects call the Remove methods to move themselves back.
 */
using System.Collections.Generic;
using UnityEngine;

public class TextManager : MonoBehaviour {

    [SerializeField]
    public List<RentText> oFFrentTexts = new List<RentText>();
    public List<RentText> AliverentTexts = new List<RentText>();
    public List<RentGoldSprite> offRentSprite = new List<RentGoldSprite>();
    public List<RentGoldSprite> aliveRentSprite = new List<RentGoldSprite>();
    public Vector3 offset0;
    public Vector3 offset2;
    public Vector3 offset3;
    public Vector3 offset5;
    public Vector3 offset6;
    public Vector3 offset8;


    public void ShowRentText(Vector3 homePoz, string stroka, bool crit)
    {
        if (oFFrentTexts.Count > 0)
        {
            // Taking from the end avoids shifting the list. When the free list is empty, the
            // request is dropped and nothing is shown.
            RentText thisText = oFFrentTexts[oFFrentTexts.Count - 1];
            oFFrentTexts.Remove(thisText);
            AliverentTexts.Add(thisText);
            // Texts live 0.6 to 0.8 seconds, while gold icons below live 1 to 2 seconds.
            thisText.StartText(stroka, homePoz, Random.Range(0.6f, 0.8f), crit);
        }
    }
    public void RemoveFromList(RentText rt)
    {
        AliverentTexts.Remove(rt);
        oFFrentTexts.Add(rt);
    }
    public void ShowRentGoldSprite(Vector3 homePoz, int houseID)
    {
        if (offRentSprite.Count > 0)
        {
            RentGoldSprite thisSprite = offRentSprite[offRentSprite.Count - 1];
            offRentSprite.Remove(thisSprite);
            aliveRentSprite.Add(thisSprite);
            thisSprite.StartSprite(homePoz, Random.Range(1f, 2f), houseID);
        }
    }
    public void RemoveFromListGoldSprite(RentGoldSprite rt)
    {
        aliveRentSprite.Remove(rt);
        offRentSprite.Add(rt);
    }
}
