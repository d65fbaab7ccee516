/*
 * Each shop entry stands for one character id. Ownership is stored in PlayerPrefs under the id's
 * string, the selection under "last", and coins under "money". Start restores the label, coin and
 * disco state. OnClick buys the entry if affordable, or selects it if owned. It then passes the
 * selection marker on through ShopController.Instance.lastselectedText, blanking the previous
 * entry's label and disco.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopElement : MonoBehaviour
{
    public int id;
    public int cost;
    public GameObject text;
    public GameObject coin;
    public GameObject disco;
    public Animator anim;

    /// <summary>
    /// Turns false once the entry is owned; after that, clicks only select it.
    /// </summary>
    bool canBuy = true;

    // Start is called before the first frame update
    void Start()
    {
        // An owned entry shows a blank label and hides its coin icon.
        if (PlayerPrefs.GetInt(id.ToString())==1)
        {
            text.GetComponent<Text>().text =" ";
            coin.SetActive(false);
            canBuy = false;
        }
        // The selected entry registers its label with the shop, so ShopController.Instance must
        // already be assigned here.
        if (PlayerPrefs.GetInt("last")==id)
        {
            text.SetActive(true);
            text.GetComponent<Text>().text = "Choose";
            coin.SetActive(false);
            ShopController.Instance.lastselectedText = text.GetComponent<Text>();
            disco.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnClick()
    {
        
        if (canBuy)
        {
            int intCoin = PlayerPrefs.GetInt("money");
            // With 120 money and cost 100, 20 is saved and the entry is bought and selected. With
            // 80, only the "Play" trigger fires and nothing is saved.
            if (intCoin >= cost)
            {
                PlayerPrefs.SetInt(id.ToString(), 1);
                intCoin -= cost;
                PlayerPrefs.SetInt("money", intCoin);
                text.SetActive(true);
                PlayerPrefs.SetInt("last", id);
                text.GetComponent<Text>().text = "Choose";
                coin.SetActive(false);
                // The previous entry is reached through its label's parent, so each label must be
                // a direct child of its ShopElement. Re-clicking the current entry skips the
                // blanking.
                if (ShopController.Instance.lastselectedText!=text.GetComponent<Text>())
                {
                    ShopController.Instance.lastselectedText.text = " ";
                    ShopController.Instance.lastselectedText.transform.parent.GetComponent<ShopElement>().disco.SetActive(false);
                }
                ShopController.Instance.lastselectedText = text.GetComponent<Text>();
                disco.SetActive(true);
                canBuy = false;

            }
            else
            {
                anim.SetTrigger("Play");
            }
        }
        else
        {
            // An owned entry is just selected; no coins change.
            PlayerPrefs.SetInt("last", id);
            text.SetActive(true);
            text.GetComponent<Text>().text = "Choose";
            if (ShopController.Instance.lastselectedText != text.GetComponent<Text>())
            {
                ShopController.Instance.lastselectedText.text = " ";
                ShopController.Instance.lastselectedText.transform.parent.GetComponent<ShopElement>().disco.SetActive(false);
            }
            ShopController.Instance.lastselectedText = text.GetComponent<Text>();
            disco.SetActive(true);
            coin.SetActive(false);
        }
        
    }
}
