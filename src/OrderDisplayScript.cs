/*
 * Shows an order as a centered row of sprites under this object, one per character of the order's
 * text, with a stretched background. Start pairs the keys and spriteValues lists into a
 * character-to-sprite lookup and creates a sample order that the T key displays; DisplayOrder
 * needs that lookup built. HideOrder removes everything DisplayOrder created by destroying all
 * children.
 */
using System.Collections.Generic;
using UnityEngine;

public class OrderDisplayScript : MonoBehaviour
{
    /// <summary>
    /// Paired by index with spriteValues; every character that can appear in order text needs an
    /// entry here.
    /// </summary>
    public List<char> keys;
    public List<Sprite> spriteValues;
    Dictionary<char,Sprite> spriteLookUP;
    public GameObject spriteHolder;
    public List<GameObject> backgrounds;
    public GameObject backGroundRight;
    public GameObject backGroundLeft;


    Order order1;
    // Start is called before the first frame update
    void Start()
    {
        InitializeDictionary();
        order1 = new Order(0, "sV!v", 1, "012367");
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.T))
        {
            DisplayOrder(order1);
        }
        
    }

    void InitializeDictionary()
    {
        // With mismatched counts the lookup stays unbuilt, and DisplayOrder cannot resolve any
        // character.
        if(keys.Count != spriteValues.Count)
        {
            Debug.Log("KEYS AND VALUES DONT MATCH,");
            return;
        }
        spriteLookUP = new Dictionary<char, Sprite>();
        for(int i = 0; i< spriteValues.Count;i++)
        {
            // Dictionary.Add throws on a repeated key, so each character in keys must be unique.
            spriteLookUP.Add(keys[i], spriteValues[i]);
        }

    }

    public void DisplayOrder(Order order)
    {
        Debug.Log("Calling DisplayOrder");
        string displayOrder = order.GetOrderText();
        // Centers the row on this object: for a 4-character order offset is 2, so sprites land at
        // x = -1.5, -0.5, 0.5 and 1.5, one unit apart.
        float offset = displayOrder.Length/2.0f;
        for(int i = 0; i < displayOrder.Length ; i++)
        {
            GameObject temp = Instantiate(spriteHolder, new Vector3(i-offset+.5f, 0, 0) + transform.position, Quaternion.identity);
            temp.transform.parent = transform;
            // A character with no entry in the lookup throws KeyNotFoundException.
            temp.GetComponent<SpriteRenderer>().sprite = spriteLookUP[displayOrder[i]];
        }
        // Only the left background prefab is placed, then sized to the order length.
        GameObject leftBackground = Instantiate(backGroundLeft, transform.position, Quaternion.identity);
        leftBackground.transform.parent = transform;
        TransformBackground(leftBackground, displayOrder.Length);


        

    }
    /// <summary>
    /// Relies on the background's child order: the first three children are middle pieces stretched
    /// in x by size, starting from this object's scale; children 3 to 5 move to the left edge and
    /// any later ones to the right edge, at (size + 1) / 2. For size 4 the edges sit at x = -2.5
    /// and 2.5, half a unit past the outer sprites.
    /// </summary>
    void TransformBackground(GameObject background, int size)
    {
        //background
        for(int i = 0; i < background.transform.childCount; i++)
        {


                if(i < 3)
                {
                    //IF IM A MIDDLE PART
                    Vector3 equalSize = transform.localScale;
                    equalSize.x = equalSize.x* size;
                    background.transform.GetChild(i).localScale = equalSize;
                }
                else if(i < 6)
                {
                    //IF IM AN OUTER PART
                    float sizeFloat = (size+1.0f)/2.0f;
                    Transform image = background.transform.GetChild(i);
                    Vector3 newPos = new Vector3(-sizeFloat, image.localPosition.y, image.localPosition.z);
                    background.transform.GetChild(i).localPosition = newPos;
                }
                else
                {
                    float sizeFloat = (size+1.0f)/2.0f;
                    Transform image = background.transform.GetChild(i);
                    Vector3 newPos = new Vector3(sizeFloat, image.localPosition.y, image.localPosition.z);
                    background.transform.GetChild(i).localPosition = newPos;
                }

        }
    }

    
    public void HideOrder()
    {
        foreach(Transform child in transform)
        {
            // Removes sprites and background together, since all were parented to this object.
            Destroy(child.gameObject);
        }
    }
}
