/*
 * Lays out shop items two per page from title, blades, price and requieredLevel, and slides the
 * camera one page (28 units) when next or previous is called. Those calls only record the start
 * position and set a flag; Update moves the camera each frame, snaps it to exactly 28 units away
 * and restores the buttons. Update also refreshes the money, level and xp bar from PlayerPrefs.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class shopController : MonoBehaviour
{
    public GameObject[] blades;
    /// <summary>
    /// Static, so other scripts can read these by blade index, but the entries are only filled once
    /// this Start has run.
    /// </summary>
    public static int[] price = new int[12];
    //price[blade number] price[0]=blade 1 price
    public static int[] requieredLevel = new int[12];
    public GameObject Item;
    public string[] title;

    private Transform cam;

    public GameObject nextBtn, prevBtn;

    private int pageAmount;
    private int currentPage = 1;
    public float camSpeed = 10;

    private bool isNext, isPrev;

    private Vector3 startpos;

    public Text moneyCounter;
    public Text levelCounter;

    public Image levelBar;

    private void Start()
    {
        price[0] = 0;
        price[1] = 80;
        price[2] = 150;
        price[3] = 310;
        price[4] = 600;
        price[5] = 1200;
        price[6] = 1800;
        price[7] = 2300;
        price[8] = 2900;
        price[9] = 3500;
        price[10] = 4200;
        price[11] = 5000;

        requieredLevel[0] = 0;
        requieredLevel[1] = 2;
        requieredLevel[2] = 5;
        requieredLevel[3] = 8;
        requieredLevel[4] = 11;
        requieredLevel[5] = 14;
        requieredLevel[6] = 17;
        requieredLevel[7] = 20;
        requieredLevel[8] = 23;
        requieredLevel[9] = 26;
        requieredLevel[10] = 29;
        requieredLevel[11] = 32;

        cam = Camera.main.transform;
        // Rounds half the title count up, e.g. 5 titles give 2 + 1 = 3 pages.
        pageAmount = title.Length / 2 + title.Length % 2;

        if (pageAmount <= 1)
        {
            nextBtn.SetActive(false);
        }

        // Each pass reads index i, and i + 1 unless an odd count leaves the last item alone, so
        // blades, price and requieredLevel need an entry for every title. Pair i starts at
        // x = -0.5 + 14i, giving 28 units per page, e.g. items 0 and 1 at -0.5 and 6.5, and items
        // 2 and 3 at 27.5 and 34.5.
        for (int i = 0; i < title.Length; i += 2) // pairs
        {
            //first of pait

            GameObject item = Instantiate(Item, new Vector3(-0.5f + i * 14, -0.5f, 0), Quaternion.identity);
            // The item prefab's first child must hold a TextMeshPro title at child 0 and Text
            // fields at children 1 and 3.
            item.transform.GetChild(0).GetChild(0).GetComponent<TextMeshProUGUI>().text = title[i];
            item.transform.GetChild(0).GetChild(1).GetComponent<Text>().text = price[i].ToString();
            item.transform.GetChild(0).GetChild(3).GetComponent<Text>().text = "LEVEL " + requieredLevel[i].ToString();
            GameObject bObj = Instantiate(blades[i]);
            bObj.transform.SetParent(item.transform);
            bObj.transform.localPosition = new Vector2(-1.5f, -0.5f);
            item.name = i.ToString();

            //sec of pairs
            if (i + 1 >= title.Length)
            {
                // With an odd title count the last item has no partner, so the loop stops here.
                break;
            }

            // The second item of the pair sits 7 units right of the first, e.g. i = 2 gives 34.5.
            item = Instantiate(Item, new Vector3(-0.5f + i * 14 + 7, -0.5f, 0), Quaternion.identity);
            item.transform.GetChild(0).GetChild(0).GetComponent<TextMeshProUGUI>().text = title[i + 1];
            item.transform.GetChild(0).GetChild(1).GetComponent<Text>().text = price[i + 1].ToString();
            item.transform.GetChild(0).GetChild(3).GetComponent<Text>().text = "LEVEL " + requieredLevel[i + 1].ToString();

            item.name = (i + 1).ToString();

            bObj = Instantiate(blades[i + 1]);
            bObj.transform.SetParent(item.transform);
            bObj.transform.localPosition = new Vector2(-1.5f, -0.5f);
        }
    }
    private void Update()
    {
        if (Input.GetKey(KeyCode.Space))
        {
            PlayerPrefs.SetInt("xp", PlayerPrefs.GetInt("xp") + 1);
        }
        moneyCounter.text = PlayerPrefs.GetInt("money").ToString();
        levelCounter.text = PlayerPrefs.GetInt("level").ToString();
        // Xp above the current level's 1000-point floor, as a fraction, e.g. xp 2350 at level 2
        // gives 350 / 1000 = 0.35; the cast keeps the division from truncating to zero.
        levelBar.fillAmount =(float) (PlayerPrefs.GetInt("xp") - PlayerPrefs.GetInt("level") * 1000) / 1000;


        if (isNext)
        {
            cam.position += Vector3.right * camSpeed * Time.deltaTime;
            // Snapping to exactly 28 units keeps frame-time overshoot from adding drift across
            // pages; at camSpeed 10 a slide takes 2.8 seconds.
            if(cam.position.x >= startpos.x + 28)
            {
                cam.position = startpos + Vector3.right * 28;
                isNext = false;
                prevBtn.SetActive(true);
                // currentPage was already incremented in next, so this brings the button back only
                // if another page remains.
                if(currentPage < pageAmount)
                {
                    nextBtn.SetActive(true);
                }
            }
        }
        if(isPrev)
        {
            cam.position += -Vector3.right * camSpeed * Time.deltaTime;
            if (cam.position.x <= startpos.x - 28)
            {
                cam.position = startpos - Vector3.right * 28;
                isPrev = false;
                // This mirrors the forward case: previous already decremented currentPage, so prev
                // returns only above page 1.
                if (currentPage > 1) {
                    prevBtn.SetActive(true);
                }
                nextBtn.SetActive(true);
            }

        }
    }
    public void next()
    {
        if (currentPage < pageAmount)
        {
            currentPage++;
            // The slide target is measured from this position, and both buttons stay hidden until
            // Update ends the slide, so a second press can't reset startpos mid-move.
            startpos = cam.position;
            isNext = true;
            prevBtn.SetActive(false);
            nextBtn.SetActive(false);
        }
    }
    public void previous()
    {
        if (currentPage > 1)
        {
            currentPage--;
            startpos = cam.position;
            isPrev = true;
            prevBtn.SetActive(false);
            nextBtn.SetActive(false);
        }
    }
    public void backToMenu()
    {
        SceneManager.LoadScene("menu");
    }
}
