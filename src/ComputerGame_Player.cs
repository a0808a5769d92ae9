/*
 * Runs a small arcade round where the player, pushed by force, loses light and size on each enemy
 * it touches and regains them from health pickups. Time.timeScale is the pause switch: Start
 * spawns the field and pauses, StartGame resumes, EndGame and death pause again, and Update holds
 * the pause while isStart is set. Every enemy or pickup consumed is destroyed and replaced at a
 * random spot, keeping their counts at the starting numbers.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.Universal;

public class ComputerGame_Player : MonoBehaviour
{
    private Rigidbody2D rb2d;
    private float horizontalMovement;
    private float verticalMovement;

    [SerializeField] private float speed;
    [SerializeField] private float force;

    [SerializeField] private float verticalBounds;
    [SerializeField] private float horizontalBounds;

    [SerializeField] private int startingEnemies;
    [SerializeField] private int startingHealth;

    [SerializeField] private GameObject enemyPrefab;
    [SerializeField] private GameObject healthPrefab;

    [SerializeField] private GameObject deathPanel;
    [SerializeField] private GameObject startPanel;
    [SerializeField] private Transform spawnedHolder;

    private int score;
    [SerializeField] private TMP_Text scoreText;

    private bool isDead;
    private bool isStart;

    private Light2D light2d;
    private CircleCollider2D circleCollider;

    AudioManager audioManager;

    void Start()
    {
        audioManager = FindObjectOfType<AudioManager>();

        isStart = true;

        isDead = false;
        circleCollider = GetComponent<CircleCollider2D>();
        light2d = GetComponent<Light2D>();

        rb2d = GetComponent<Rigidbody2D>();

        for(int i = 0; i < startingEnemies; i++)
        {
            Spawn(enemyPrefab);
        }

        for(int i = 0; i < startingHealth; i++)
        {
            Spawn(healthPrefab);
        }

        //Timescale to zero at the beginning, if not mini game starts when loaded
        Time.timeScale = 0;
    }

    public void StartGame()
    {
        // isStart is cleared before time resumes, otherwise Update sets the time scale back to 0
        // on the next frame.
        isStart = false;

        Time.timeScale = 1;

        startPanel.SetActive(false);

        //Starting game score etc..

        isDead = false;
        deathPanel.SetActive(false);
        // The reset values are intensity 1, outer radius 1 and collider radius 0.5.
        transform.position = new Vector3(0, 0, 0);

        light2d.intensity = 1;
        light2d.pointLightOuterRadius = 1;
        circleCollider.radius = .5f;

        score = 0;
        scoreText.text = score.ToString();

        audioManager.PlaySound("Fly");
    }

    public void EndGame()
    {
        isStart = true;

        Time.timeScale = 0;

        startPanel.SetActive(true);

        //Starting game score etc..

        isDead = false;
        deathPanel.SetActive(false);
        transform.position = new Vector3(0, 0, 0);

        light2d.intensity = 1;
        light2d.pointLightOuterRadius = 1;
        circleCollider.radius = .5f;

        score = 0;
        scoreText.text = score.ToString();

        audioManager.StopSound("Fly");
    }

    void Update()
    {
        if (!isDead)
        {
            if (Input.GetAxis("Horizontal") != 0)
            {
                // At an axis reading of 0 the last value is kept, so FixedUpdate goes on pushing
                // sideways.
                horizontalMovement = Input.GetAxis("Horizontal") * speed;
            }

            if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow))
            {
                // Apply a sudden force on the GameObject
                rb2d.AddForce(new Vector2(0f, force), ForceMode2D.Impulse);
            }
            else
            {
                // verticalMovement is only ever set to 0, so vertical motion comes from the jump
                // impulse alone.
                verticalMovement = 0;
            }
        }

        if (!isDead && isStart)
        {
            // Update still runs at time scale 0, so this holds the pause every frame until
            // StartGame clears isStart.
            Time.timeScale = 0;
        }
    }

    void FixedUpdate()
    {
        if (isDead)
        {
            rb2d.velocity = Vector2.zero;
            return;
        }

        rb2d.AddForce(new Vector2(horizontalMovement, verticalMovement));
    }

    void Spawn(GameObject spawnObject)
    {
        // x comes from ±verticalBounds and y from ±horizontalBounds, e.g. 4 and 2 give x in [-4,
        // 4] and y in [-2, 2].
        Vector2 position = new Vector2(Random.Range(-verticalBounds, verticalBounds), Random.Range(-horizontalBounds, horizontalBounds));
        Instantiate(spawnObject, position, Quaternion.identity, spawnedHolder);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        //Player become smaller and less light when enemy touches player
        if (collision.collider.tag == "Enemy")
        {
            // Each enemy costs 0.25 light and 0.125 radius: from 1 and 0.5, the radius reaches its
            // 0.125 floor on the third hit and intensity reaches 0 on the fourth.
            light2d.intensity -= .25f;
            light2d.pointLightOuterRadius -= .25f;

            circleCollider.radius -= .125f;

            score++;
            scoreText.text = score.ToString();

            Destroy(collision.gameObject);

            if(circleCollider.radius < 0.125f)
            {
                circleCollider.radius = .125f;
            }

            if (light2d.intensity <= 0)
            {
                audioManager.StopSound("Fly");
                // Death stops input handling and shows the panel; the score stays until StartGame
                // or EndGame resets it.
                isDead = true;
                deathPanel.SetActive(true);
                Time.timeScale = 0;
            }

            Spawn(enemyPrefab);
        }

        //Let player grow bigger and more light when touch the health collectible
        if(collision.collider.tag == "Health")
        {
            light2d.intensity += .25f;
            light2d.pointLightOuterRadius += .25f;

            circleCollider.radius += .125f;

            // The radius is capped at 1, which is reached after four pickups from 0.5.
            if(circleCollider.radius > 1)
            {
                circleCollider.radius = 1;
            }

            //Maximum size
            if(light2d.intensity > 2f)
            {
                // Past 2 both values are pinned to 2, e.g. intensity 2 plus 0.25 is set back to 2.
                light2d.pointLightOuterRadius = 2;
                light2d.intensity = 2;
            }

            Destroy(collision.gameObject);
            Spawn(healthPrefab);
        }
    }
}
