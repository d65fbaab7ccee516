using UnityEngine;
using UnityEngine.UI;

public class SoundsSettings : MonoBehaviour
{
    public Text soundText;

    // Start is called before the first frame update
    void Start()
    {
        if (GameObject.FindGameObjectsWithTag("GameController").Length == 1)
        {
            Check();
        }
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    /// <summary>
    /// Toggles between 0 and 1. The label names the action that the next click performs.
    /// </summary>
    public void Click()
    {
        int intSound = PlayerPrefs.GetInt("sound");
        if (intSound == 0)
        {
            // A stored 0 means sound on. Any value other than 0 or 1 is written back unchanged.
            AudioListener.volume = 0;
            intSound = 1;
            soundText.text = "Sounds On";
        }
        else if (intSound == 1)
        {
            AudioListener.volume = 1;
            intSound = 0;
            soundText.text = "Sounds Off";
        }
        PlayerPrefs.SetInt("sound", intSound);
    }

    /// <summary>
    /// Unlike Click, this maps every non-zero value to muted and does not flip the stored value.
    /// </summary>
    public void Check()
    {
        int intSound = PlayerPrefs.GetInt("sound");
        if (intSound == 0)
        {
            AudioListener.volume = 1;
            soundText.text = "Sounds Off";
        }
        else 
        {
            AudioListener.volume = 0;
            soundText.text = "Sounds On";
        }
    }
}
