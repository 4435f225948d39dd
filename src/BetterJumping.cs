using UnityEngine;

public class BetterJumping : MonoBehaviour
{
    private Rigidbody2D rb;
    public float fallMultiplier = 2.5f;
    public float lowJumpMultiplier = 2f;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if (rb.velocity.y < 0)
        {
            // Adds (fallMultiplier - 1) extra gravity, so falls use 2.5x gravity by default.
            rb.velocity += Vector2.up * Physics2D.gravity.y * (fallMultiplier - 1) * Time.deltaTime;
        }
        else if (rb.velocity.y > 0 && !Input.GetButton("Jump") && !Input.GetKey(KeyCode.C) && !Input.GetKey(KeyCode.Space))
        {
            // Rising with no jump key held gets 2x gravity, cutting the jump short.
            rb.velocity += Vector2.up * Physics2D.gravity.y * (lowJumpMultiplier - 1 ) * Time.deltaTime;
        }
    }
}
