using UnityEngine;
using UnityEngine.UI;


public class StoreController : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PlaceSelection(StoreItemData data)
    {
    
    }
    public void UnlockThisPowerUp(StoreItemData data)
    {
        
    }

    public void GenerateStoreCards()
    {

    }
}
