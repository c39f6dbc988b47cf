/*
 * Moves a player object with its own velocity fields instead of the Rigidbody2D. Update derives vy
 * from the Jump axis (a fixed up or down speed in water, gravity plus a one-shot jump in air),
 * floors the player at y -8, and calls GameOver once x drops below -12. LateUpdate applies vx and
 * vy, tilts the sprite toward its vertical motion and, after a seagull has been touched, pins the
 * player to it. Trigger contacts toggle inWater, spawn splashes, count pickups and record the
 * seagull.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;
    private Animator animator;
    private Rigidbody2D rigidBody;

    public float gravity;
    public float jumpHeight;
    public float waterVelocity;
    public float vy;
    public float vx;
    public bool isJumping;
    public bool inWater;

    public int score;

    public GameObject splashPrefab;
    public Text scoreText;
    public Text gameOverText;

    public GameObject seagull;

    // Start is called before the first frame update
    void Start()
    {
        vy = 0;
        isJumping = false;
        spriteRenderer = GetComponent<SpriteRenderer>();
        animator = GetComponent<Animator>();
        rigidBody = GetComponent<Rigidbody2D>();

        scoreText.text = "Score: " + score;
    }

    // Update is called once per frame
    void Update()
    {
        float jumpInput = Input.GetAxis("Jump");
        if (inWater)
        {
            vy = (jumpInput > 0 ? waterVelocity : -waterVelocity);
        } else
        {
            // Gravity is subtracted once per frame and not scaled by Time.deltaTime, so a gravity
            // of 0.5 removes 30 units/s of vy each second at 60 fps but only 15 at 30 fps.
            vy -= gravity;
        }

        // isJumping blocks repeated jumps while the button is held; it clears only when the axis
        // reads exactly 0, and it is forced true above y 12, so no jump can start up there.
        if (!inWater && !isJumping && jumpInput > 0)
        {
            isJumping = true;
            vy = jumpHeight;
        }

        if (jumpInput == 0)
        {
            isJumping = false;
        }

        if (transform.position.y < -8)
        {
            vy = 0;
            // With only two arguments, this Vector3 constructor sets z to 0.
            transform.position = new Vector3(
                transform.position.x,
                -8
                );
        }

        if (transform.position.y > 12)
        {
            isJumping = true;
        }

        if (transform.position.x < -12)
        {
            // GameOver only sets the text, so this check and the movement keep running on every
            // later frame.
            GameOver();
        }
    }

    void LateUpdate()
    {
        transform.position += new Vector3(
                vx * Time.deltaTime,
                vy * Time.deltaTime,
                0
            );
        if (vy > 0)
        {
            transform.eulerAngles = new Vector3(0, 0, 5);
        } else if (vy < 0)
        {
            transform.eulerAngles = new Vector3(0, 0, -5);
        } else
        {
            transform.eulerAngles = new Vector3(0, 0, 0);
        }
        // Once seagull is set, its position overrides the movement just applied on every later
        // frame.
        if (seagull != null)
        {
            transform.position = seagull.transform.position;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Water"))
        {
            inWater = true;
            animator.SetBool("inWater", true);

            GameObject splashObject = Instantiate(splashPrefab);
            Splash splash = splashObject.GetComponent<Splash>();
            // The splash appears at a fixed height of y 3, under the player's current x.
            splashObject.transform.position = new Vector3(transform.position.x, 3, 0);
        } else if (other.gameObject.CompareTag("Sky"))
        {
            inWater = false;
            animator.SetBool("inWater", false);

        } else if (other.gameObject.CompareTag("Obstacle"))
        {
            animator.SetTrigger("isHurt");
        } else if (other.gameObject.CompareTag("Pickup"))
        {
            // Deactivating the pickup before scoring stops it from triggering again.
            other.gameObject.SetActive(false);
            PickupObject();
        } else if (other.gameObject.CompareTag("Seagull"))
        {
            seagull = other.gameObject;
        }
    }

    public void PickupObject()
    {
        score += 1;
        scoreText.text = "Score: " + score;
    }

    public void GameOver()
    {
        gameOverText.text = "Game over!";
    }
}
