/*
 * Plays a short bounce on the object it sits on. ScaleForm starts a coroutine that grows the scale
 * over three timed steps and shrinks it by the same amount over three more, while scaleNow keeps a
 * second bounce from overlapping.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HouseSceneHolder : MonoBehaviour {
    public GameObject houseGO;
    public bool scaleNow;
    private void Awake()
    {
        houseGO = gameObject;
    }

    public void ScaleForm(bool crit)
    {
        StartCoroutine(ScaleHome(crit));
    }

    IEnumerator ScaleHome(bool crit)
    {
        // Each step adds 0.04 to 0.07 per axis, or exactly 0.07 for crit; three steps up and three
        // down of the same size leave the original scale.
        float scaleFactor = 0.04f+ Random.Range(0,0.03f);
        float speed = 0.01f + Random.Range(0f, 0.02f);
        if (crit)
        {
            scaleFactor = 0.07f;
        }
        // While a bounce is running, a new request waits one frame and ends, so two bounces never
        // stack their scale changes.
        if (scaleNow)
        {
            yield return null;
        }
        else
        {
            scaleNow = true;
            int i = 0;
            while (i < 6)
            {
                scaleNow = true;
                i++;
                yield return new WaitForSeconds(speed);
                if (i <= 3)
                {
                    houseGO.transform.localScale += new Vector3(scaleFactor, scaleFactor, scaleFactor);
                }
                else
                {
                    houseGO.transform.localScale -= new Vector3(scaleFactor, scaleFactor, scaleFactor);

                }
            }
            scaleNow = false;
        }
    }
}
