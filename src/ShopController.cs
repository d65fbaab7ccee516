/*
 * A persistent singleton that maps the saved "last" index to a player object. It counts launches
 * in PlayerPrefs to show a rating window once, and fills rating stars when one is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopController : MonoBehaviour
{
    public GameObject lastSelected;
    public Text lastselectedText;
    public GameObject[] players;
    public GameObject rateUsWindow;
    public GameObject mainMenu;
    public Sprite activeStar;
    public Image[] stars;
    public static ShopController Instance;
    // Start is called before the first frame update
    void Start()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
        // A missing "last" key reads as 0, so players[0] is selected by default.
        int intLast = PlayerPrefs.GetInt("last");
        lastSelected = players[intLast];
        CheckStarts();
    }

    public void CheckLast()
    {
        int intLast = PlayerPrefs.GetInt("last");
        lastSelected = players[intLast];
    }


    public void CheckStarts()
    {
        // Launches are counted only while exactly one GameController-tagged object exists.
        if (GameObject.FindGameObjectsWithTag("GameController").Length == 1)
        {
            int intStarts = PlayerPrefs.GetInt("totalStarts");
            // The count starts at 0, so the window appears on the second counted launch, when the
            // stored value is 1.
            if (intStarts == 1)
            {
                rateUsWindow.SetActive(true);
                mainMenu.SetActive(false);
            }
            intStarts += 1;
            PlayerPrefs.SetInt("totalStarts", intStarts);
        }
    }

    public void StarClick(int id)
    {
        // Stars 0 to id-1 get the active sprite; id 3 fills three.
        for (int i = 0; i < id; i++)
        {
            stars[i].sprite = activeStar;
        }

        // A rating of 4 or more opens the store page after one second. The window closes after one
        // second either way.
        if (id >= 4)
        {
            Invoke("OpenUrl", 1f);
        }
        Invoke("Clicked", 1);
    }

    void OpenUrl()
    {
        Application.OpenURL("market://details?id=com.Galvirex.Goose");
    }

    public void Clicked()
    {
        rateUsWindow.SetActive(false);
        mainMenu.SetActive(true);
    }



}
