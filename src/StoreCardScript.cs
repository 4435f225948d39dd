/*
 * Fills a store card for one power-up and forwards its buttons to the main menu. Awake finds the
 * name text, image, locked panel and on/off button by fixed child positions and sets the on and
 * off colors. SetCard then writes cost, sprite and name, shows the locked panel only for items not
 * unlocked, and colors and labels the button by whether the item is active.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StoreCardScript : MonoBehaviour
{
    public MainMenuScript mainMenuScript;
    public StoreItemData storeItemData;
    public Color activatedColor;
    public Color deactivatedColor;
    GameObject lockedOut; 
    Text itemNameText;
    Image itemImage;
    GameObject activeButton;
    
    private void Awake() {
        // These child indices must match the card prefab's hierarchy order.
        itemNameText = transform.GetChild(1).GetChild(1).GetComponent<Text>();
        itemImage = transform.GetChild(2).GetChild(0).GetComponent<Image>();
        lockedOut = transform.GetChild(4).gameObject;
        activeButton = transform.GetChild(3).GetChild(0).gameObject;
        // These assignments replace any colors set in the inspector.
        activatedColor= new Color(0.42745098f,0.96862745f,0.75686276f,1);
        deactivatedColor = new Color(0.79607844f,0.3019608f,0.40784314f,1);
    }

    public void SetCard(StoreItemData storeItemData, MainMenuScript mainMenuScript)
    {
        this.storeItemData = storeItemData;
        this.mainMenuScript = mainMenuScript;
        Text costT = lockedOut.transform.GetChild(1).GetChild(1).GetComponent<Text>();
        costT.text = storeItemData.cost.ToString();
        // The power-up enum's numeric value indexes the store sprites, giving null when out of
        // range.
        itemImage.sprite = mainMenuScript.imageHolder.GetStoreSprite((int)this.storeItemData.name);
        itemNameText.text = storeItemData.name.ToString();
        lockedOut.SetActive(!storeItemData.unlocked);
        Debug.Log(activeButton.GetComponent<Image>().color);
        if(storeItemData.active)
        {
            activeButton.GetComponent<Image>().color = activatedColor;
            activeButton.transform.GetChild(0).GetComponent<Text>().text = "ON";
        }
        else
        {
            activeButton.GetComponent<Image>().color = deactivatedColor;
            activeButton.transform.GetChild(0).GetComponent<Text>().text = "OFF";
        }
    }
    public void Select()
    {
        Debug.Log("Selected");
       
        // Select and Unlock hand the stored item data to the menu script set in SetCard.
        mainMenuScript.SelectPowerUp(storeItemData);
    }
    public void Unlock()
    {
        Debug.Log("Unlock selected");
        mainMenuScript.UnlockThisPowerUp(storeItemData);
    }
}
