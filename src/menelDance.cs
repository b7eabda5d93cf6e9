/*
 * Plays a sprite animation back and forth, changing frames every playSpeed seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class menelDance : MonoBehaviour
{
    public Sprite[] frames;
    public float playSpeed;

    SpriteRenderer bg;
    int currentFrame;
    bool way;
    void Start()
    {
        
        bg = GetComponent<SpriteRenderer>();
        StartCoroutine(ChangeFrames());
    }

    IEnumerator ChangeFrames()
    {
        while (true)
        {
            yield return new WaitForSeconds(playSpeed);
            if(!way)
            {
                currentFrame++;
                // On reaching 28, the index drops to 26 and reverses, so frames must hold at least
                // 28 sprites. At -1, it steps to 1 and turns forward again.
                if (currentFrame >= 28)
                {
                    currentFrame -= 2;
                    way = true;
                }
            }
            else if(way)
            {
                currentFrame--;
                if(currentFrame < 0)
                {
                    currentFrame += 2;
                    way = false;
                }
            }


            
            bg.sprite = frames[currentFrame];
        }
    }
}
