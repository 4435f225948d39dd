using UnityEngine;

public class RotateAttribute : MonoBehaviour
{
    private Transform anchor;
    private float rotateSpeed = 1f;
    // Start is called before the first frame update
    void Start()
    {
        anchor = transform.parent;
    }

    // Update is called once per frame
    void Update()
    {
    }
    public void Init(Vector3 pos, float speed)
    {
        // Sets the world position, not a position local to the parent.
        transform.position = pos;
        rotateSpeed = speed;

    }
}
