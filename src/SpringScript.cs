/*
 * Launches a body by adding lauchDirection × springForce to its velocity, then ignores further
 * launches until a coroutine waits startCoolDownTime seconds and restores the rest sprite. With
 * the default values, each launch adds 200 units of upward velocity.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpringScript : MonoBehaviour
{
    public float startCoolDownTime = 2f;
    public Vector2 lauchDirection = new Vector2(0, 1);
    public float springForce = 200f;
    private bool activated;
    private float coolDownTime;
    public Sprite sprung;
    public Sprite rest;

    SpriteRenderer spriteRenderer;


    // Start is called before the first frame update
    void Start()
    {
        coolDownTime = startCoolDownTime;
        spriteRenderer = this.GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void ResetSpring()
    {
        coolDownTime = startCoolDownTime;
        activated = false;
        spriteRenderer.sprite = rest;
    }

    public void LaunchSpring(Rigidbody2D rb, AudioHandler ah)
    {
        // The activated flag is what blocks repeat launches while the coroutine is pending.
        if (activated == false)
        {
            activated = true;
            spriteRenderer.sprite = sprung;
            ah.PlayEffect("spring");
            rb.velocity += (lauchDirection * springForce);
            // The coroutine runs on this component, so the object must stay active for it to
            // finish and reset the spring.
            StartCoroutine(ResetLaunch());
        }
    }

    IEnumerator ResetLaunch()
    {
        yield return new WaitForSeconds(startCoolDownTime);

        ResetSpring();
    }
}
