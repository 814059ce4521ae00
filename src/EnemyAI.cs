/*
 * Runs an enemy patrol that walks along its facing direction and turns back at ledges. When the
 * player comes into a forward raycast, it starts an attack animation. While the attacking flag is
 * set, the enemy stops moving. Attack deals damage through the HealthBar, and AttackDone clears
 * the flag.
 */
using UnityEngine;

public class EnemyAI : MonoBehaviour
{
    public Transform groundTransform;
    public bool movingRight;
    /// <summary>
    /// Offset of the damage circle, used as given when facing left and mirrored on x when facing
    /// right.
    /// </summary>
    public Vector3 attackHitbox;
    public float attackRange;
    bool attacking;
    RaycastHit2D x;
    public float speed;
    public float groundDist;
    Animator anim;
    public AudioClip slash;
    public AudioClip hit;
    public AudioClip playerGrunt;




    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
       
        if (!attacking)
        {
            // Translate works in local space, so after the 180° turn on y, local right points to
            // world left.
            transform.Translate(Vector3.right * speed * Time.deltaTime);
        }




        // A downward ray from groundTransform that hits nothing means no ground ahead, so the
        // enemy turns around.
        if (!Physics2D.Raycast(groundTransform.position, Vector2.down, groundDist).collider)
        {
            // movingRight true goes with rotation 0 (facing world right), and false goes with -180
            // (facing world left).
            if (movingRight)
            {
                transform.eulerAngles = new Vector3(0, -180, 0);
                movingRight = false;
            }
            else if (!movingRight) 
            {
                transform.eulerAngles = new Vector3(0, 0, 0);
                movingRight = true;
            }
        }


       


       if(!movingRight)
        {
            // Looks for the player along the facing direction; the !attacking check stops the
            // trigger from firing again mid-attack.
            RaycastHit2D hitattack = Physics2D.Raycast(groundTransform.position, Vector2.left, attackRange);
            if (hitattack.collider && hitattack.collider.gameObject.tag == "Player" && !attacking)
            {

                anim.SetTrigger("Attack");
                attacking = true;
               
            }
        }

        if (movingRight)
        {
            RaycastHit2D hitattack2 = Physics2D.Raycast(groundTransform.position, Vector2.right, attackRange);
            if (hitattack2.collider && hitattack2.collider.gameObject.tag == "Player" && !attacking)
            {

                anim.SetTrigger("Attack");
                attacking = true;
               
            }
        }


    }

    /// <summary>
    /// Plays the slash sound and then hurts each Player-tagged collider within 1.5 units of the
    /// hitbox by 10 health, with hit and grunt sounds.
    /// </summary>
    public void Attack()
    {
        GetComponent<AudioSource>().PlayOneShot(slash);
        if (!movingRight)
        {
            Collider2D[] colliders = Physics2D.OverlapCircleAll(transform.position + attackHitbox, 1.5f);
            foreach (Collider2D c in colliders)
            {
                if (c.tag == "Player")
                {
                    FindObjectOfType<HealthBar>().Hurt(10f);
                    GetComponent<AudioSource>().PlayOneShot(hit);
                    GetComponent<AudioSource>().PlayOneShot(playerGrunt);
                }
            }
        }

        if(movingRight)
        {
            // Mirrors the hitbox's x offset to the other side for a right-facing enemy.
            Collider2D[] colliders = Physics2D.OverlapCircleAll(new Vector2(transform.position.x - attackHitbox.x, transform.position.y + attackHitbox.y), 1.5f);
            foreach (Collider2D c in colliders)
            {
                if (c.tag == "Player")
                {
                    FindObjectOfType<HealthBar>().Hurt(10f);
                    GetComponent<AudioSource>().PlayOneShot(hit);
                    GetComponent<AudioSource>().PlayOneShot(playerGrunt);
                }
            }
        }
           


    }

    public void AttackDone()
    {
        // Lets Update move the enemy again and allows the next attack trigger.
        attacking = false;
    }

    private void OnDrawGizmos()
    {
        Gizmos.DrawRay(new Ray(groundTransform.position, Vector2.left));

    }
}
