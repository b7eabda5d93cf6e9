/*
 * Runs one round of play and its end screen, keeping the score, lives and power-up count in static
 * fields that other scripts such as missile read and write. Update counts whole seconds and, in
 * Arcade mode, counts down from entireTime. A round ends through the LoseGame coroutine, which
 * resets the shared state, saves the best score and opens menuPanel with the round's stats.
 * nextPage then switches the panel to a reward page, and Update adds the earned XP to PlayerPrefs
 * a little at a time. Restart and BackToMenu clear the counters, and menuPanel's children are
 * addressed by index, so their order in the hierarchy must match these calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Advertisements;
public class gameManager : MonoBehaviour
{
    public Image[] bottles;
    public TextMeshProUGUI counter;
    public TextMeshProUGUI record;

    
    /// <summary>
    /// Static so spawned objects can check it. It stays true from LoseGame until Restart or
    /// BackToMenu, and while it is set Update stops the clock.
    /// </summary>
    public static bool isLose;

    public static int cuttedVodkas;
    /// <summary>
    /// TakePoint maps this onto the three bottle images, and LoseGame sets it back to 3.
    /// </summary>
    public static int lives = 3;
    /// <summary>
    /// Scales the points passed to CutVodka. LoseGame resets it to 1.
    /// </summary>
    public static int multiplier = 1;

    /// <summary>
    /// missile sets this to 1 when a rocket is cut in Classic mode, which makes Update start
    /// LoseGame. LoseGame sets it back to 0.
    /// </summary>
    public int status;
    public static bool isPU;
    public static bool isDefense;
    public PostProcessingProfile profile;
    /// <summary>
    /// Edited locally and then assigned back to profile.vignette.settings, as Awake and LoseGame
    /// do.
    /// </summary>
    VignetteModel.Settings sets;

    public GameObject menuPanel;
    public GameObject timeCounter;


    /// <summary>
    /// Whole seconds elapsed in the round. It feeds the countdown, the Classic time line and the
    /// reward formulas in nextPage.
    /// </summary>
    private  int gameTime;
    /// <summary>
    /// Collects frame time until one second has passed.
    /// </summary>
    private float timer;



    public static int powerUpsColected;
    /// <summary>
    /// Round length in seconds for Arcade mode. Awake, Restart and BackToMenu set it from fullTime.
    /// </summary>
    public static int entireTime;
    public static int cuttedRockets;


    public GameObject[] vodkaBar;

    public enum Gametype
    {
        Classic,
        Arcade
    }

    TextMeshProUGUI Tcounter;
    int actualMoney;
    int actualXp;

    /// <summary>
    /// collectedXp is the XP that Update has not yet added. collectedMoney is added once in
    /// nextPage and once more in ResultCallback.
    /// </summary>
    int collectedMoney;
    int collectedXp;
    /// <summary>
    /// Set by nextPage and cleared by Update when collectedXp has been used up.
    /// </summary>
    bool isIncreasing;
    public GameObject popUp;

    barrelShooter bs;

    int fullTime = 90;
    /// <summary>
    /// Set during the four seconds between an Arcade time-up and LoseGame's resets. missile.Update
    /// explodes rockets while it is set.
    /// </summary>
    public static bool isEndState;
    public Sprite[] puIcons;
    public GameObject puIcon;

    /// <summary>
    /// Static so it survives scene loads. modeArcade sets it to Arcade when it starts the game
    /// scene.
    /// </summary>
    public static Gametype gametype;
    private void Awake()
    {
        // Cached for the Arcade time-up, which calls ShootBarrel(20).
        bs = FindObjectOfType<barrelShooter>();


        actualMoney = PlayerPrefs.GetInt("money");
        actualXp = PlayerPrefs.GetInt("xp");
        Tcounter = timeCounter.GetComponent<TextMeshProUGUI>();
        gameTime = 0;
        powerUpsColected = 0;

        // Starts with the same black vignette at 0.4 intensity that LoseGame restores.
        sets = profile.vignette.settings;
        sets.intensity = 0.4f;
        sets.color = Color.black;
        profile.vignette.settings = sets;

        entireTime = fullTime;
    }
    /// <summary>
    /// Hides the countdown one second after an Arcade round runs out.
    /// </summary>
    IEnumerator DisableTimer()
    {
        

        yield return new WaitForSeconds(1);
        timeCounter.SetActive(false);
    }

    private void Update()
    {
        // Runs before the isLose check so the XP bar keeps filling on the end screen. Each frame
        // moves 5 XP from collectedXp into the saved total and recomputes level as xp / 1000. For
        // example, xp 1995 at level 1 becomes xp 2000, level 2, shown as 0/1000xp.
        if(isIncreasing)
        {
            if(collectedXp <= 0)
            {
                isIncreasing = false;
                return;
            } 

            collectedXp -= 5;
            PlayerPrefs.SetInt("xp", PlayerPrefs.GetInt("xp") + 5);
            PlayerPrefs.SetInt("level", PlayerPrefs.GetInt("xp") / 1000);
            // Fill is the XP within the current level over 1000: xp 2350 at level 2 gives 350 /
            // 1000 = 0.35.
            menuPanel.transform.GetChild(8).GetChild(1).GetComponent<Image>().fillAmount = ((float)(PlayerPrefs.GetInt("xp") - PlayerPrefs.GetInt("level") * 1000) / 1000);


            menuPanel.transform.GetChild(8).GetChild(1).GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetInt("level").ToString();
            menuPanel.transform.GetChild(8).GetChild(2).GetComponent<Text>().text = (PlayerPrefs.GetInt("xp") - PlayerPrefs.GetInt("level") * 1000).ToString() + "/1000xp";
        }



        // The clock stops after a loss or during the Arcade end state.
        if (isLose || isEndState) {
            
            return; 
        }
        timer += Time.deltaTime;

        
        // One tick per whole second. Resetting to 0 drops any fraction above one second.
        if(timer >= 1)
        {
           
            timer = 0;
            gameTime++;
            // When time is up in Arcade mode, this hides the countdown, clears the field and fires
            // 20 barrels, then starts LoseGame after a 4 second delay. isEndState stops further
            // ticks, so this block runs only once per round.
            if(gameTime >= entireTime && gametype == Gametype.Arcade)
            {
                isEndState = true;
                StartCoroutine(DisableTimer());
                ClearObjects();
                bs.ShootBarrel(20);
                StartCoroutine(LoseGame(0.2f, 4f));

            }
            // Integer division and remainder: entireTime 90 with gameTime 15 leaves 75, shown as
            // "01:15".
            int remainingTime = entireTime - gameTime;
            int minutes = Mathf.FloorToInt(remainingTime / 60);
            int seconds = Mathf.FloorToInt(remainingTime % 60);
            Tcounter.text = minutes.ToString("00")  + ":" + seconds.ToString("00");

        }

        // Classic rounds end as soon as a cut rocket sets status to 1.
        if(status == 1 && gametype == Gametype.Classic)
        {
            StartCoroutine(LoseGame(0.2f,0));
        }
        
    }

    void Start()
    {
        SetRecord();

        

        // Classic mode shows the vodka bar and hides the timer. Arcade mode does the reverse and
        // shows the full countdown, "01:30" for 90 seconds.
        if(gametype == Gametype.Classic)
        {
            timeCounter.SetActive(false);
            foreach (GameObject g in vodkaBar)
            {
                g.SetActive(true);
            }
        }
        else if(gametype == Gametype.Arcade)
        {
            timeCounter.SetActive(true);
            foreach (GameObject g in vodkaBar)
            {
                g.SetActive(false);
            }
            int remainingTime = entireTime - gameTime;
            int minutes = Mathf.FloorToInt(remainingTime / 60);
            int seconds = Mathf.FloorToInt(remainingTime % 60);
            Tcounter.text = minutes.ToString("00") + ":" + seconds.ToString("00");
        }

        
        
    }


    private void SetRecord()
    {
        record.text = "TO BEAT " + PlayerPrefs.GetInt("record").ToString();
    }

    /// <summary>
    /// Bottles turn red from the last index down: at 2 lives only bottles[2] is red, and at 0 lives
    /// all three are. The bottle just lost plays its scale animation starting 60% of the way
    /// through.
    /// </summary>
    public void TakePoint()
    {
        lives--;
        if(lives < 3)
        {
            bottles[2].color = Color.red;
        }
        if (lives < 2)
        {
            bottles[1].color = Color.red;
        }
        if (lives < 1)
        {
            
            bottles[0].color = Color.red;
        }

        if(lives == 2)
        {
            
            bottles[2].GetComponent<Animator>().Play("bottleScale", 0, 0.6f);
        }
        if (lives == 1)
        {
            
            bottles[1].GetComponent<Animator>().Play("bottleScale", 0, 0.6f);
        }
        if (lives == 0)
        {
            
            bottles[0].GetComponent<Animator>().Play("bottleScale", 0, 0.6f);
        }

        // At zero lives the round ends after a half-second pause.
        if (lives <= 0)
        {
            StartCoroutine(LoseGame(0.5f, 0));
        }

    }

    /// <summary>
    /// For example, 3 points with multiplier 2 adds 6 to the score.
    /// </summary>
    public void CutVodka(int points)
    {
              cuttedVodkas += points * multiplier;
       
        counter.text = cuttedVodkas.ToString();
    }

    /// <summary>
    /// Type 10 clears the icon and is the value Restart uses. Any other value indexes puIcons.
    /// </summary>
    public void usePowerUp(int type) {
        if (type == 10)
        {
            puIcon.GetComponent<Image>().enabled = false;
            puIcon.GetComponent<Image>().sprite = null;

            return;
        }
        puIcon.GetComponent<Image>().enabled = true;
        puIcon.GetComponent<Image>().sprite = puIcons[type];
    }

    /// <summary>
    /// Waits extraDelay, then resets the shared game state and saves the record. After a further
    /// `time` seconds it restores lives and bottles and opens the stats panel.
    /// </summary>
    IEnumerator LoseGame(float time, float extraDelay)
    {
        yield return new WaitForSeconds(extraDelay);
        isEndState = false;
        isLose = true;
        // Restores normal time speed in case a power-up changed it.
        Time.timeScale = 1;
        multiplier = 1;
        
        status = 0;
        sets.intensity = 0.4f;
        sets.color = Color.black;
        profile.vignette.settings = sets;

        // Restarts VodkaGenerator's static wave state so the next round begins from wave 0.
        VodkaGenerator.currentWave = 0;
        VodkaGenerator.waveTimer = 0;
        VodkaGenerator.waveDelay = 2;

        isPU = false;
        isDefense = false;

        // The saved record changes only when this round's score beats it.
        if (cuttedVodkas > PlayerPrefs.GetInt("record"))
        {
            PlayerPrefs.SetInt("record", cuttedVodkas);
        }

        yield return new WaitForSeconds(time);


        lives = 3;
        ClearObjects();
        for (int i = 0; i < 3; i++)
        {
            // Sets the bottles back to their neutral gray.
            bottles[i].color = new Color32(195, 195, 195, 255);
        }

        
        

        
        SetRecord();
        

        menuPanel.SetActive(true);
        menuPanel.GetComponent<Animator>().Play("up", 0, 0.1f);

        if(gametype == Gametype.Arcade)
        {
            // Child 0 is the panel title, which is replaced only for Arcade rounds.
            menuPanel.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = "Time's up!";
        }

        
       
        if(gametype == Gametype.Classic)
        {
           
            // gameTime is whole seconds shown as minutes and seconds: 75 gives "1:15".
            menuPanel.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = "time :  " + (gameTime / 60).ToString() + ":" + (gameTime % 60).ToString("00");
            
        }
        
        else if(gametype == Gametype.Arcade)
        {
            // Arcade shows the number of rockets cut where Classic shows the time.
            menuPanel.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = "Rockets cutted :  " + cuttedRockets.ToString();
        }
        
       
        
        menuPanel.transform.GetChild(2).GetComponent<TextMeshProUGUI>().text = "points :  " + cuttedVodkas.ToString();
        
        menuPanel.transform.GetChild(3).GetComponent<TextMeshProUGUI>().text = "Power Ups Collected :  " + powerUpsColected.ToString();


    }

    /// <summary>
    /// Resets the counters before rebuilding the countdown text, so the text reads the full time,
    /// such as "01:30".
    /// </summary>
    public void Restart()
    {
        isLose = false;
        cuttedVodkas = 0;
        cuttedRockets = 0;
        counter.text = cuttedVodkas.ToString();

        usePowerUp(10);

        
        menuPanel.GetComponent<Animator>().Play("down", 0, 0.1f);

        gameTime = 0;
        powerUpsColected = 0;
        entireTime = fullTime;

        if(gametype == Gametype.Arcade)
        {
            
            timeCounter.SetActive(true);
        }

        int remainingTime = entireTime - gameTime;
            int minutes = Mathf.FloorToInt(remainingTime / 60);
            int seconds = Mathf.FloorToInt(remainingTime % 60);
            Tcounter.text = minutes.ToString("00") + ":" + seconds.ToString("00");
        
        
        // The panel plays its down animation, and DisablePanel hides it one second later.
        StartCoroutine(DisablePanel());
        actualMoney = PlayerPrefs.GetInt("money");
       
        
        // Also counts XP not yet added, so this snapshot matches the total once the bar finishes
        // filling.
        actualXp = PlayerPrefs.GetInt("xp") + collectedXp;
    }

    /// <summary>
    /// Restores the first page of the panel, the inverse of what nextPage shows and hides, and then
    /// hides the panel.
    /// </summary>
    IEnumerator DisablePanel()
    {
        yield return new WaitForSeconds(1);

        menuPanel.transform.GetChild(1).gameObject.SetActive(true);
        menuPanel.transform.GetChild(2).gameObject.SetActive(true);
        menuPanel.transform.GetChild(3).gameObject.SetActive(true);
        menuPanel.transform.GetChild(4).gameObject.SetActive(false);
        menuPanel.transform.GetChild(5).gameObject.SetActive(false);
        menuPanel.transform.GetChild(6).gameObject.SetActive(true);
        menuPanel.transform.GetChild(7).gameObject.SetActive(false);
        menuPanel.transform.GetChild(8).gameObject.SetActive(false);
        menuPanel.transform.GetChild(9).gameObject.SetActive(false);

        menuPanel.SetActive(false);
    }

    /// <summary>
    /// Arcade penalty of 10 points, clamped at zero: a score of 6 becomes 0.
    /// </summary>
    public void cutRocket()
    {
        cuttedVodkas -= 10;
        if(cuttedVodkas < 0)
        {
            cuttedVodkas = 0;
        }
        counter.text = cuttedVodkas.ToString();
    }

    /// <summary>
    /// Works out the rewards and switches the panel to the reward page. Arcade example: 100 points,
    /// 90 s and 4 power-ups give XP of (100 + 90 + 20) × 0.5–0.6, which is 105 to 126, and money of
    /// 194 × 0.1, truncated to 19. Classic example: the same numbers with 120 s give XP of 480 ×
    /// 0.5–1.6 and money of 224 × 0.2, truncated to 44.
    /// </summary>
    public void nextPage()
    {
        
        

        if(gametype == Gametype.Arcade)
        {
            
            collectedXp =(int) ((cuttedVodkas + gameTime + powerUpsColected * 5) * Random.Range(0.5f,0.6f));
            collectedMoney =(int) ((cuttedVodkas + powerUpsColected + gameTime) *0.1f);
        }
        else if(gametype ==  Gametype.Classic)
        {
            collectedXp = (int) ((cuttedVodkas * 3 + gameTime + powerUpsColected * 15) * Random.Range(0.5f, 1.6f));
            collectedMoney =(int) ((cuttedVodkas + powerUpsColected + gameTime) * 0.2f);
        }

       
        menuPanel.transform.GetChild(1).gameObject.SetActive(false);
        menuPanel.transform.GetChild(2).gameObject.SetActive(false);
        menuPanel.transform.GetChild(3).gameObject.SetActive(false);
        menuPanel.transform.GetChild(4).gameObject.SetActive(true);
        menuPanel.transform.GetChild(5).gameObject.SetActive(true);
        menuPanel.transform.GetChild(6).gameObject.SetActive(false);
        menuPanel.transform.GetChild(7).gameObject.SetActive(true);
        menuPanel.transform.GetChild(8).gameObject.SetActive(true);
        menuPanel.transform.GetChild(9).gameObject.SetActive(true);

        // Shows the money held before this round next to the amount just earned.
        menuPanel.transform.GetChild(7).GetComponent<Text>().text = "Vodka Points (" + actualMoney.ToString() + ") +" + collectedMoney.ToString();
       
        menuPanel.transform.GetChild(8).GetChild(1).GetComponent<Image>().fillAmount = ((float)(PlayerPrefs.GetInt("xp") - PlayerPrefs.GetInt("level") * 1000) / 1000);

        menuPanel.transform.GetChild(8).GetChild(1).GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetInt("level").ToString();
        menuPanel.transform.GetChild(8).GetChild(2).GetComponent<Text>().text = (PlayerPrefs.GetInt("xp") - PlayerPrefs.GetInt("level") * 1000).ToString() + "/1000xp";

        
        // Money is saved here all at once, while XP is added gradually by Update once isIncreasing
        // is set.
        PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + collectedMoney);
        isIncreasing = true;

    }

    /// <summary>
    /// The static counters would carry into the next game scene, so they are cleared here. A video
    /// ad plays first if one is ready.
    /// </summary>
    public void BackToMenu()
    {
        isLose = false;
        cuttedVodkas = 0;
        cuttedRockets = 0;


        gameTime = 0;
        powerUpsColected = 0;
        entireTime = fullTime;

        if (Advertisement.IsReady(adManager.videoAd))
        {

            Advertisement.Show(adManager.videoAd);

        }
        
        SceneManager.LoadScene("menu");
    }

    /// <summary>
    /// Without a ready rewarded ad, this goes straight to Continue with no bonus.
    /// </summary>
    public void DoublePoints()
    {
        if (Advertisement.IsReady(adManager.rewardedAd))
        {

            var op = new ShowOptions { resultCallback = ResultCallback };
            Advertisement.Show(adManager.rewardedAd, op);

        }
        else
        {
            Continue();
        }
        
    }

    /// <summary>
    /// Only a finished ad adds collectedMoney a second time and shows the bonus popup. Any other
    /// result calls Continue.
    /// </summary>
    private void ResultCallback(ShowResult result)
    {
        if(result == ShowResult.Finished)
        {
            PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + collectedMoney);
            popUp.SetActive(true);
            popUp.transform.GetChild(0).GetComponent<Text>().text = "You get " + collectedMoney.ToString() + " extra Vodka Points!";
            menuPanel.SetActive(false);
        }
        else
        {
            Continue();
        }
    }

    /// <summary>
    /// Reopens the panel with the reward children 7 to 9 hidden and closes the popup.
    /// </summary>
    public void Continue()
    {
        menuPanel.SetActive(true);
        menuPanel.transform.GetChild(7).gameObject.SetActive(false);
        menuPanel.transform.GetChild(8).gameObject.SetActive(false);
        menuPanel.transform.GetChild(9).gameObject.SetActive(false);
        popUp.SetActive(false);
    }

    /// <summary>
    /// Explodes every object tagged bottle or missile and removes power-ups without an effect.
    /// </summary>
    private void ClearObjects()
    {
        GameObject[] vodkas = GameObject.FindGameObjectsWithTag("bottle");
        foreach(GameObject g in vodkas)
        {
            g.GetComponent<Vodka>().explode();
        }

        GameObject[] missiles = GameObject.FindGameObjectsWithTag("missile");
        foreach (GameObject g in missiles)
        {
            g.GetComponent<missile>().explode();
        }
        GameObject[] pus = GameObject.FindGameObjectsWithTag("PU");
        foreach (GameObject g in pus)
        {
            Destroy(g);
        }
    }
}
