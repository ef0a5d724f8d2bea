/*
 * Plays tap and purchase sounds on demand, and SetUpMusic switches between bonus and default
 * background music so that only one of the two plays.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    public AudioSource tapSource;
    public AudioSource bonusMusic;
    public AudioSource defaultMusic;
    public AudioSource buy;
    



    public void PlayTapMusic()
    {
        tapSource.Play();
    }

    public void PlayBuyMusic()
    {
        buy.Play();
    }

    public void SetUpMusic(bool bonus)
    {
        if (bonus)
        {
            bonusMusic.Play();
            defaultMusic.Stop();
        }
        else
        {
            bonusMusic.Stop();
            defaultMusic.Play();
        }
    }
	
	void Start ()
    {
	}
	
	
	void Update ()
    {
	
	}
}
