/*
 * Handles player movement, jumping, sword attacks, repairs and death. Update only latches button
 * presses, and FixedUpdate applies movement and consumes those presses. Attacks use sword
 * durability and turn defeated enemies into materials, and Repair spends materials to restore
 * durability at a rising cost. Die resets the player's state and reloads the active scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Player : MonoBehaviour
{
    Rigidbody2D rb;
    public float speed;
    public float swordDurability;
    public float requiredMaterials;
    public float health;
    public float jumpForce;
    public Vector3 gizmosLocation;
    HealthBar healthBar;
    Vector3 defaultCameraPos;
    bool isJumping;
    Animator anim;
    public float materials;
    public Vector3 checkpointPos;
    public AudioClip hit;
    public AudioClip repair;
    public AudioClip slash;
    public AudioClip hurt;
    public AudioClip pickUp;
    bool isAttacking;
    bool flipped;
    public GameObject pickupOBJ;
    bool jumpPressed;
    bool attackPressed;
    bool repairPressed;

    private void Start()
    {
        // The starting camera and player positions are kept so Die can put both back.
        defaultCameraPos = Camera.main.transform.position;
        checkpointPos = transform.position;
        rb = GetComponent<Rigidbody2D>();
        // These assignments override any values set in the Inspector.
        swordDurability = 100;
        health = 100;
        speed = 2;
        jumpForce = 200;
        healthBar = FindObjectOfType<HealthBar>();
        anim = GetComponentInChildren<Animator>();
        requiredMaterials = 2;

        isAttacking = false;

    }

    // Presses are held until the next physics step reads them.
    private void Update()
    {
        // The |= keeps a press until FixedUpdate reads it, even when several frames run between
        // physics steps.
        jumpPressed |= Input.GetButtonDown("Jump");
        attackPressed |= Input.GetButtonDown("Attack");
        repairPressed |= Input.GetButtonDown("Repair");
    }

    private void FixedUpdate()
    {
        // Horizontal movement is blocked while attacking, but a zero axis still stops the player.
        if(Input.GetAxis("Horizontal") > 0 && !isAttacking)
        {
            rb.velocity = new Vector2(Input.GetAxis("Horizontal") * speed, rb.velocity.y);
            anim.SetBool("Walking", true);
            // A negative x scale mirrors the sprite to face left, and flipped records which side
            // Attack should check.
            transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            flipped = false;

        }

        if (Input.GetAxis("Horizontal") < 0 && !isAttacking)
        {
            rb.velocity = new Vector2(Input.GetAxis("Horizontal") * speed, rb.velocity.y);
            anim.SetBool("Walking", true);
            transform.localScale = new Vector3(-0.5f, 0.5f, 0.5f);
            flipped = true;

        }

        if(Input.GetAxis("Horizontal") == 0)
        {
            anim.SetBool("Walking", false);
            rb.velocity = new Vector2(0, rb.velocity.y);
        }
            

        if(jumpPressed && !isJumping && !isAttacking)
        {
            // isJumping blocks another jump until any collision clears it.
            rb.AddForce(new Vector2(0, jumpForce));
            isJumping = true;
            
        }


        // The sword can't attack once durability is zero or less.
        if(attackPressed && !isAttacking && swordDurability > 0)
        {
            anim.SetTrigger("Attack");
            isAttacking = true;

        }

        if(repairPressed)
        {
            Repair();
        }
        // Clearing the latches here makes each press act on at most one physics step.
        jumpPressed = attackPressed = repairPressed = false;

        // Checked after input, so a player with zero health can still act during the same step.
        if (health <= 0)
        {
            Die();
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Any new contact, including with a wall or an enemy, allows a jump again.
        isJumping = false;


    }

    /// <summary>
    /// Costs 10 durability per swing and destroys each Enemy-tagged collider in range.
    /// </summary>
    public void Attack()
    {
        GetComponent<AudioSource>().PlayOneShot(slash);
        swordDurability -= 10;
        if (!flipped)
        {
            // Facing right, the hit circle has radius 0.7 at the gizmosLocation offset.
            Collider2D[] colliders = Physics2D.OverlapCircleAll(transform.position + gizmosLocation, 0.7f);
            for (int i = 0; i < colliders.Length; i++)
            {
                if (colliders[i].tag == "Enemy")
                {
                    Vector3 pos = colliders[i].gameObject.transform.position;
                    Destroy(colliders[i].gameObject);
                    
                    // The integer Range excludes its upper bound, so count is 1 to 9 and the
                    // inclusive loop spawns 2 to 10 pickups, each 0.2 units apart and 0.5 units
                    // above the enemy.
                    int count = Random.Range(1, 10);
                    for (int j = 0; j <= count; j++)
                    {
                        Instantiate(pickupOBJ, new Vector3(pos.x, pos.y + 0.5f, pos.z), Quaternion.identity);
                        pos.x += 0.2f;
                    }

                    GetComponent<AudioSource>().PlayOneShot(hit);
                }
            }
        }

        if(flipped)
        {
            // Facing left, the circle is smaller (radius 0.5) at a fixed 0.4 offset, and kills add
            // one material directly instead of spawning pickups.
            Collider2D[] colliders = Physics2D.OverlapCircleAll(new Vector2(transform.position.x - 0.4f, transform.position.y), 0.5f);
            for (int i = 0; i < colliders.Length; i++)
            {
                if (colliders[i].tag == "Enemy")
                {
                    Destroy(colliders[i].gameObject);
                    materials++;
                    GetComponent<AudioSource>().PlayOneShot(hit);
                }
            }
        }
    }

    private void OnDrawGizmos()
    {

    }

    void Repair()
    {
        // Example: with 3 materials and a cost of 2, materials drops to 1, durability goes up by
        // 10, and the cost becomes 4 or 5 because Range(2, 4) returns 2 or 3.
        if (materials >= requiredMaterials)
        {
            GetComponent<AudioSource>().PlayOneShot(repair);
            swordDurability += 10;
            materials -= requiredMaterials;
            requiredMaterials += Random.Range(2, 4); // cost to repair sword goes up for each repair
        }
    }

    public void Die()
    {
        // Position, camera, health and durability are reset before the reload of the current
        // scene.
        transform.position = checkpointPos;
        Camera.main.transform.position = defaultCameraPos;
        health = 100;
        swordDurability = 100;

        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);



    }

    public void AttackComplete()
    {
        // Allows movement, jumping and the next attack again.
        isAttacking = false;

    }
}
