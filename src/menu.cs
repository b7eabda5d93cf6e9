/*
 * Handles the menu's sound toggle and startup settings. The static volume survives scene loads, so
 * Start picks the matching icon, and setSound switches volume between 1 and 0 and applies it to
 * AudioListener.volume.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;


public class menu : MonoBehaviour
{
    public GameObject icon;
    public Sprite soundE;
    public Sprite soundD;



    public static float volume = 1;
    void Start()
    {
        if(volume == 0)
        {
            icon.GetComponent<Image>().sprite = soundD;
        }
        else if(volume == 1)
        {
            icon.GetComponent<Image>().sprite = soundE;
        }
        // Marks blade 0 as owned and recomputes level from xp with the same xp / 1000 rule
        // gameManager uses.
        PlayerPrefs.SetInt("isbuy0", 1);
        PlayerPrefs.SetInt("level", PlayerPrefs.GetInt("xp")/1000);
    }
    public void OpenMusic()
    {
        // Opens a fixed web address outside the game.
        Application.OpenURL("https://www.youtube.com/watch?v=9JanEh39rj0");
    }

    public void setSound()
    {
        if (volume == 1)
        {
            volume = 0;
            icon.GetComponent<Image>().sprite = soundD;
            AudioListener.volume = volume;
        }
        else if (volume == 0)
        {
            volume = 1;
            icon.GetComponent<Image>().sprite = soundE;
            AudioListener.volume = volume;
        }
    }
}
