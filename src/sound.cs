using UnityEngine;

public class sound : MonoBehaviour
{
    private void Awake()
    {
        DontDestroyOnLoad(gameObject);//dont destroy in secenes
        // Any extra copy arriving with a loaded scene removes itself, leaving one object across
        // scenes.
        if(GameObject.FindGameObjectsWithTag("sound").Length >1)//isn't inctance
        {
            Destroy(gameObject);
        }
    }
}
