/*
 * Bobs the object up and down each frame on a sine wave around a stored base height while active,
 * keeping x and z unchanged.
 */
using UnityEngine;

public class FloatBehaviour : MonoBehaviour
{
    private float originalY;
    public float floatStrength = 1.0f;
    public float timeOffset = 0;
    public bool active = true;

    void Start()
    {
        originalY = transform.position.y;
    }
    /// <summary>
    /// Rebases the bob on the current height, so re-enabling does not snap the object back to where
    /// it started.
    /// </summary>
    public void SetActive()
    {
        originalY = transform.position.y;
        active = true;
    }
    void Update()
    {
        if (active)
        {
            // Sin spans -1 to 1, so y stays within floatStrength of originalY; timeOffset shifts
            // the phase so objects bob out of step.
            transform.position = new Vector3(transform.position.x,
            originalY + (Mathf.Sin(Time.time + timeOffset) * floatStrength), transform.position.z);
        }


    }
}
