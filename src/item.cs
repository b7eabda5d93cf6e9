/*
 * Drives one shop entry. Its GameObject name is parsed as an index into shopController's price and
 * requieredLevel tables and used in the isbuy<index> PlayerPrefs key. buy charges for and equips
 * the blade when it is affordable, unlocked and not yet owned, and equips an owned blade for free.
 * Update relabels the entry every frame from saved state and moves the preview blade child around
 * a rectangle.
 */
using UnityEngine;
using UnityEngine.UI;

public class item : MonoBehaviour
{
    Transform blade;
    Vector2[] corners;
    public GameObject snd;
    /// <summary>
    /// The corner the preview blade is heading for. Starting at 1 means the blade first moves up
    /// from corner 0.
    /// </summary>
    int cornerToReach = 1;
    public float speed = 5;
    void Start()
    {
        // The corners form a 3 by 3 square in the entry's local space, traced up, left, down and
        // right.
        corners = new Vector2[4];
        corners[0] = new Vector2(-1.5f, -0.5f);
        corners[1] = new Vector2(-1.5f, 2.5f);
        corners[2] = new Vector2(-4.5f, 2.5f);
        corners[3] = new Vector2(-4.5f, -0.5f);

        blade = transform.GetChild(2);

        // The level label turns green once the player's level meets this item's requirement.
        if (PlayerPrefs.GetInt("level") >= shopController.requieredLevel[int.Parse(name)])
        {
            transform.GetChild(0).GetChild(3).GetComponent<Text>().color = Color.green;
        }
    }

    public void buy()
    {
        // A purchase needs enough money and a high enough level. The return skips the equip-only
        // branch below.
        if (PlayerPrefs.GetInt("money") >= shopController.price[int.Parse(name)] && PlayerPrefs.GetInt("level") >= shopController.requieredLevel[int.Parse(name)])
        {
            if (PlayerPrefs.GetInt("isbuy" + int.Parse(name)) == 0)
            {
                Instantiate(snd);
                PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") - shopController.price[int.Parse(name)]);
                PlayerPrefs.SetInt("actualBlade", int.Parse(name));
                PlayerPrefs.SetInt("isbuy" + int.Parse(name), 1);
                return;
            }
            
        }
        // Reached when the item is already owned or cannot be bought. An owned blade is equipped
        // without cost.
        if (PlayerPrefs.GetInt("isbuy" + int.Parse(name)) == 1)
        {
            PlayerPrefs.SetInt("actualBlade", int.Parse(name));
        }
        
    }
    void Update()
    {
        

        // Shows OWNED for bought items and EQUIPED for the one saved as actualBlade, and the
        // button reads USE.
        if (PlayerPrefs.GetInt("isbuy" + int.Parse(name)) == 1)
        {
            transform.GetChild(0).GetChild(1).GetComponent<Text>().text = "OWNED";
            transform.GetChild(0).GetChild(1).GetComponent<Text>().color = new Color32(0, 160, 255, 255);
            if (PlayerPrefs.GetInt("actualBlade") == int.Parse(name))
            {
                transform.GetChild(0).GetChild(1).GetComponent<Text>().text = "EQUIPED";
                transform.GetChild(0).GetChild(1).GetComponent<Text>().color = new Color32(0, 255, 33, 255);
            }
            transform.GetChild(0).GetChild(2).GetChild(0).GetComponent<Text>().text = "USE";




        }


        // Each branch moves along one edge and snaps to the corner once passed, which drops any
        // overshoot from a long frame. Because these are separate ifs, the next edge can start in
        // the same frame.
        if (cornerToReach == 1)
        {
            blade.localPosition += Vector3.up * speed * Time.deltaTime;
            if (blade.localPosition.y >= corners[1].y)
            {
                cornerToReach = 2;
                blade.localPosition = corners[1];
            }

        }

        if (cornerToReach == 2)
        {
            blade.localPosition += -Vector3.right * speed * Time.deltaTime;
            if (blade.localPosition.x <= corners[2].x)
            {
                cornerToReach = 3;
                blade.localPosition = corners[2];
            }
        }

        if (cornerToReach == 3)
        {
            blade.localPosition -= Vector3.up * speed * Time.deltaTime;
            if (blade.localPosition.y <= corners[3].y)
            {
                cornerToReach = 0;
                blade.localPosition = corners[3];
            }
        }
        if (cornerToReach == 0)
        {
            blade.localPosition += Vector3.right * speed * Time.deltaTime;
            if (blade.localPosition.x >= corners[0].x)
            {
                cornerToReach = 1;
                blade.localPosition = corners[0];
            }
        }

    }
}
