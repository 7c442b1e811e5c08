/*
 * Moves a block straight down at a speed picked from the shared score, and removes the block when
 * it touches an object tagged "endblocks".
 */
using UnityEngine;

public class moveingblocks : MonoBehaviour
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
        // The negated speed moves the block down. It is applied before the speed update, so
        // changes show one frame later.
        rd.velocity = new Vector2(0, -speed);
        // Later tests overwrite earlier ones. Speed rises by 0.2 every 100 points up to 3.0 at
        // 1000, then by 0.2 every 200 points up to 4.0 at 2000. For example, cscore 1300 gives
        // 3.2.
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
        if(MagenetDoteUser.cscore >= 1200)
        {
            speed = 3.2f;
        }
        if(MagenetDoteUser.cscore >= 1400)
        {
            speed = 3.4f;
        }
        if(MagenetDoteUser.cscore >= 1600)
        {
            speed = 3.6f;
        }
        if(MagenetDoteUser.cscore >= 1800)
        {
            speed = 3.8f;
        }
        if(MagenetDoteUser.cscore >= 2000)
        {
            speed = 4.0f;
        }
        else if (MagenetDoteUser.cscore == 0)
        {
            // This is reached whenever cscore is 0, as after a game over. From 1 to 99 speed keeps
            // its last value.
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
