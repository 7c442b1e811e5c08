/*
 * Moves a block straight up at a speed picked from the shared score, and removes the block when it
 * touches an object tagged "endblocks".
 */
using UnityEngine;

public class moveingblock2 : MonoBehaviour
{
    public float speed;
    private Rigidbody2D rd;
    
    // Start is called before the first frame update
    void Start()
    {
        rd = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {

        // Velocity is applied before this frame's speed update, so a new speed takes effect one
        // frame later.
        rd.velocity = new Vector2(0, speed);
        // Later tests overwrite earlier ones, so the highest threshold reached wins: speed rises
        // by 0.2 every 100 points, from 1.2 at 100 to 4.0 at 1500. For example, cscore 730 gives
        // 2.4.
        if(MagenetDoteUser.cscore >= 100)
        {
            speed = 1.2f;
        }
        if(MagenetDoteUser.cscore >= 200)
        {
            speed = 1.4f;
        }
        if(MagenetDoteUser.cscore >= 300)
        {
            speed = 1.6f;
        }
        if(MagenetDoteUser.cscore >= 400)
        {
            speed = 1.8f;
        }
        if(MagenetDoteUser.cscore >= 500)
        {
            speed = 2.0f;
        }
        if(MagenetDoteUser.cscore >= 600)
        {
            speed = 2.2f;
        }
        if(MagenetDoteUser.cscore >= 700)
        {
            speed = 2.4f;
        }
        if(MagenetDoteUser.cscore >= 800)
        {
            speed = 2.6f;
        }
        if(MagenetDoteUser.cscore >= 900)
        {
            speed = 2.8f;
        }
        if(MagenetDoteUser.cscore >= 1000)
        {
            speed = 3.0f;
        }
        if(MagenetDoteUser.cscore >= 1100)
        {
            speed = 3.2f;
        }
        if(MagenetDoteUser.cscore >= 1200)
        {
            speed = 3.4f;
        }
        if(MagenetDoteUser.cscore >= 1300)
        {
            speed = 3.6f;
        }
        if(MagenetDoteUser.cscore >= 1400)
        {
            speed = 3.8f;
        }
        if(MagenetDoteUser.cscore >= 1500)
        {
            speed = 4.0f;
        }
        else if (MagenetDoteUser.cscore == 0)
        {
            // This runs whenever cscore is 0, as after a game over, because 0 is below 1500. From
            // 1 to 99 no branch fires and speed keeps its last value.
            speed = 1f;
        }
    }

	private void OnTriggerEnter2D(Collider2D col)
	{
        if (col.gameObject.tag == "endblocks")
        {
            Destroy(gameObject);
        }
    }
}
