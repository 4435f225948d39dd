/*
 * Shows a meal's attribute icons circling it. Start reads which of the three attributes are on
 * from attributesBool, shows only those icon children and spreads them evenly around the meal;
 * Update moves them around it every frame. Modify sets one flag, marks the meal as modified and
 * reruns Start to rebuild the icon list.
 */
using System.Collections.Generic;
using UnityEngine;

public class MealScript : MonoBehaviour
{

    public float rotateSpeed = 90f;

    public bool modified;

    Transform rotateAnchor;

    List<GameObject> attributesGOs;

    public List<bool> attributesBool;

    public Vector3 spawnSpot;

    private bool rotateFlag = true;
    // Start is called before the first frame update
    void Start()
    {

        rotateAnchor = transform.GetChild(4);
        attributesGOs = new List<GameObject>();

        for (int i = 0; i < 3; i++)
        {
            // Flag i controls child i + 1, which is the same index a bottle passes to Modify.
            GameObject attribute = transform.GetChild(i + 1).gameObject;
            attribute.SetActive(true);
            if (attributesBool[i] == true)
            {
                attributesGOs.Add(attribute);
            }
            else
            {
                attribute.SetActive(false);
            }
        }

        SetAttributePosition();
    }

    // Update is called once per frame
    void Update()
    {

        RotateAttributes();

    }

    private void RotateAttributes()
    {
        for (int i = 0; i < attributesGOs.Count; i++)
        {
            // rotateSpeed is in degrees per second around the meal's centre.
            attributesGOs[i].transform.RotateAround(transform.position, Vector3.back, rotateSpeed * Time.deltaTime);
            // Overwriting the rotation discards the spin that RotateAround adds, so icons move in
            // a circle without turning.
            attributesGOs[i].transform.localRotation = transform.localRotation;
        }

        // The meal snaps to spawnSpot on its first Update only; Modify's rerun of Start does not
        // repeat this.
        if (rotateFlag)
        {
            rotateFlag = false;
            transform.position = spawnSpot;
        }
    }

    private void SetAttributePosition()
    {
        float setDistanceFromCenter = 1.25f;

        if (attributesGOs.Count == 1)
        {
            attributesGOs[0].transform.localPosition = new Vector3(0, 1.5f, 0) * setDistanceFromCenter;

        }
        else if (attributesGOs.Count == 2)
        {
            attributesGOs[0].transform.localPosition = new Vector3(0, 1.5f, 0) * setDistanceFromCenter;
            attributesGOs[1].transform.localPosition = new Vector3(0, -1.5f, 0) * setDistanceFromCenter;
        }
        else if (attributesGOs.Count == 3)
        {
            // Three icons sit at 0°, 120° and 240° on a circle of radius 1.25; one or two icons
            // sit 1.875 above and below the centre.
            float halfRootThree = Mathf.Sqrt(3) / 2;
            attributesGOs[0].transform.localPosition = new Vector3(1f, 0f, 0) * setDistanceFromCenter;
            attributesGOs[1].transform.localPosition = new Vector3(-.5f, halfRootThree, 0) * setDistanceFromCenter;
            attributesGOs[2].transform.localPosition = new Vector3(-.5f, -halfRootThree, 0) * setDistanceFromCenter;
        }
    }

    public void Modify(int attributeNum, bool addedAttribute)
    {
        modified = true;

        attributesBool[attributeNum] = addedAttribute;
        Start();

    }
}
