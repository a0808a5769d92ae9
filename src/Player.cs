/*
 * Drives the main-game character. Update reads A/D into moveDirection, restores a saved position
 * after returning to the MainGame scene, and tightens or loosens the limb joints with the score.
 * FixedUpdate applies velocity and ticks three need countdowns: dirty, tired and hungry. Each
 * countdown is measured in seconds of the Resources day, so a Resources object must be found in
 * Start. Being dirty, tired or hungry raises the matching multiplier on ScoreCounter, which drains
 * the score faster, while showering, sleeping and eating reset them. Eating and sleeping arrive
 * through shared flags (Resources.isEating and the public sleeping field) that FixedUpdate
 * consumes on later steps.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(CapsuleCollider2D))]
public class Player : MonoBehaviour
{
    public float maxSpeed = 3.4f;

    public Animator anim;

    private ScoreCounter scoreCounter;

    /// <summary>
    /// Set in Update to -1 (A), 1 (D) or 0, and read in FixedUpdate as the sign of the horizontal
    /// velocity.
    /// </summary>
    public float moveDirection;

    private Rigidbody2D r2d;
    private Transform t;

    bool facingRight = true;

    public SpriteRenderer silhouette;
    public ParticleSystem flies;
    public ParticleSystem smellLines;
    public ParticleSystem snore;

    private bool isDirty;
    private bool startShower;

    private bool isHungry;
    public bool eating;

    private bool isTired;
    public bool sleeping;

    /// <summary>
    /// Countdowns in seconds. Each starts at TimeConverter of its max, and the matching state turns
    /// on once it drops below zero.
    /// </summary>
    public float timeUntilDirty;
    private float timeUntilClean;
    public float timeUntilTired;
    public float timeUntilHungry;

    /// <summary>
    /// Durations in in-game hours of a 24-hour day, turned into seconds by TimeConverter. cleanMax
    /// is how long the player must stay under the shower.
    /// </summary>
    public float dirtyMax = 100;
    public float cleanMax = 5;
    public float tiredMax = 100;

    public float hungryMax = 100;

    private float dirtyTimer;
    private float hungryTimer;
    private float tiredTimer;

    private Resources r;

    public HingeJoint2D[] limbs;

    private SavePosition savePos;

    private AudioManager audioManager;
    private bool soundIsPlaying;

    /// <summary>
    /// Keeps the character across scene loads, and destroys this copy when more than one object
    /// carries the PopUps tag.
    /// </summary>
    void Awake()
    {
        if (GameObject.FindGameObjectsWithTag("PopUps").Length > 1)
        {
            Destroy(this.gameObject);
        }
        DontDestroyOnLoad(this.gameObject);
    }

    void Start()
    {
        audioManager = FindObjectOfType<AudioManager>();
        r = FindObjectOfType<Resources>();
        scoreCounter = FindObjectOfType<ScoreCounter>();
        t = this.transform;
        r2d = GetComponent<Rigidbody2D>();
        r2d.freezeRotation = true;
        r2d.collisionDetectionMode = CollisionDetectionMode2D.Continuous;
        // A sprite already flipped in the editor means the character starts facing left.
        facingRight = !GetComponent<SpriteRenderer>().flipX;

        isDirty = false;
        startShower = false;

        isHungry = false;
        isTired = false;

        eating = false;
        sleeping = false;

        timeUntilClean = TimeConverter(cleanMax);
        timeUntilDirty = TimeConverter(dirtyMax);
        timeUntilTired = TimeConverter(tiredMax);
        timeUntilHungry = TimeConverter(hungryMax);
    }

    /// <summary>
    /// Scales in-game hours to seconds as hours/24 of Resources.dayDuration. With a dayDuration of
    /// 240, 100 hours gives 1000 seconds. It needs r, so it works only after Start has run.
    /// </summary>
    public float TimeConverter(float timeToConvert)
    {
        float s = timeToConvert / 24;

        return r.dayDuration * s;
    }

    private void Update()
    {
        // Looks up the saved position every frame. A non-null x means a position was saved before
        // a minigame loaded. It is applied only once back in MainGame, and x is then cleared so
        // the restore happens a single time.
        savePos = GameObject.FindGameObjectWithTag("SavePosition").GetComponent<SavePosition>();
        if (savePos.x != null)
        {
            if (SceneManager.GetActiveScene().name == "MainGame")
            {
                r2d.position = new Vector3((float)savePos.x, (float)savePos.y);
                Camera.main.transform.position = new Vector3((float)savePos.cam_x, (float)savePos.cam_y, (float)savePos.cam_z);
                savePos.x = null;
            }
        }

        if (!Menu.paused && !r.timeSkipping)
        {
            // Holding A wins when both keys are down, and with neither held the Y position is
            // frozen. Assigning constraints replaces the rotation freeze as well, so
            // freezeRotation is set again after each assignment.
            if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.D))
            {
                r2d.constraints = RigidbodyConstraints2D.None;
                r2d.freezeRotation = true;
                moveDirection = Input.GetKey(KeyCode.A) ? -1 : 1;
            }
            else
            {
                moveDirection = 0;
                r2d.constraints = RigidbodyConstraints2D.FreezePositionY;
                r2d.freezeRotation = true;
            }

            if (moveDirection != 0)
            {
                anim.SetBool("Moving", true);

                if (moveDirection > 0 && !facingRight)
                {
                    facingRight = true;
                    GetComponent<SpriteRenderer>().flipX = false;
                    silhouette.flipX = false;
                }
                if (moveDirection < 0 && facingRight)
                {
                    facingRight = false;
                    GetComponent<SpriteRenderer>().flipX = true;
                    silhouette.flipX = true;
                }
            }
            else
            {
                anim.SetBool("Moving", false);
            }
        }

        // Joint limits follow the score. At -1000 each limb gets min 15 and max 20, at 0 they are
        // 7.5 and 10, and at 1000 both become 0.
        foreach (var hingeJoint in limbs)
        {
            JointAngleLimits2D jointAngleLimits = hingeJoint.limits;

            jointAngleLimits.min = 15 - scoreCounter.NormalizeValuesToRange(0, 15);
            jointAngleLimits.max = 20 - scoreCounter.NormalizeValuesToRange(0, 20);

            hingeJoint.limits = jointAngleLimits;
        }
    }

    void FixedUpdate()
    {
        r2d.velocity = new Vector2(moveDirection * maxSpeed, r2d.velocity.y);

        ShowerSystem();
        TiredSystem();
        HungrySystem();

        // A factor of 1.5 for each active need multiplies the per-minute score drain in
        // ScoreCounter.
        if (isDirty)
        {
            scoreCounter.dirtyFactor = 1.5f;
        }
        else
        {
            scoreCounter.dirtyFactor = 1f;
        }

        if (isTired)
        {
            scoreCounter.tiredFactor = 1.5f;
        }
        else
        {
            scoreCounter.tiredFactor = 1f;
        }

        // Consumes a meal reported by Resources once. HungrySystem handles eating on the next
        // step, because it already ran earlier in this one. Food checks run good, then junk, then
        // bad, and each clears the other two flags, so with several set only the first in that
        // order counts: +50, -25 or -50.
        if (r.isEating)
        {
            eating = true;
            r.isEating = false;
            if (r.goodFood)
            {
                scoreCounter.score += 50;
                r.badFood = false;
                r.junkFood = false;
            }
            if (r.junkFood)
            {
                scoreCounter.score -= 25;
                r.badFood = false;
                r.goodFood = false;
            }
            if (r.badFood)
            {
                scoreCounter.score -= 50;
                r.goodFood = false;
                r.junkFood = false;
            }
        }

        if (isHungry)
        {
            scoreCounter.hungryFactor = 1.5f;
        }
        else
        {
            scoreCounter.hungryFactor = 1f;
        }

        // The food flag that survives keeps overriding hungryFactor (0.5, 0.75 or 1.25) after the
        // meal, until the hunger countdown goes negative, when the flag is cleared.
        if (r.goodFood)
        {
            if (timeUntilHungry / 2 >= 0)
            {
                scoreCounter.hungryFactor = 0.5f;
            }
            else
            {
                scoreCounter.hungryFactor = 1f;
                r.goodFood = false;
            }
        }
        if (r.junkFood)
        {
            if (timeUntilHungry / 2 >= 0)
            {
                scoreCounter.hungryFactor = 0.75f;
            }
            else
            {
                scoreCounter.hungryFactor = 1f;
                r.junkFood = false;
            }
        }
        if (r.badFood)
        {
            if (timeUntilHungry / 2 >= 0)
            {
                scoreCounter.hungryFactor = 1.25f;
            }
            else
            {
                scoreCounter.hungryFactor = 1f;
                r.badFood = false;
            }
        }
    }

    /// <summary>
    /// Counts hunger down by one fixed step; the modulo leaves the step unchanged whenever
    /// dayDuration exceeds it. Once the countdown is negative the player is hungry until eating
    /// restores the full hungryMax. The stomach sound starts once per hungry spell, guarded by
    /// soundIsPlaying, and is stopped on every step when not hungry.
    /// </summary>
    private void HungrySystem()
    {
        if (timeUntilHungry >= 0)
        {
            timeUntilHungry -= Time.fixedDeltaTime % r.dayDuration;
        }
        else
        {
            isHungry = true;
        }

        if (eating)
        {
            isHungry = false;
            timeUntilHungry = TimeConverter(hungryMax);
            eating = false;
        }

        if (isHungry)
        {
            if (!soundIsPlaying)
            {
                audioManager.PlaySound("Stomach");
                soundIsPlaying = true;
            }
            hungryTimer += Time.fixedDeltaTime / 10f;
        }
        else
        {
            hungryTimer = 0;
            audioManager.StopSound("Stomach");
            soundIsPlaying = false;
        }
    }

    /// <summary>
    /// Works like the hunger countdown, and sleeping, set by a bed PopUp, restores the full
    /// tiredMax. The snore particle cap is the whole part of tiredTimer, which rises by 1 every 10
    /// seconds, so after 30 seconds tired up to 3 particles show.
    /// </summary>
    private void TiredSystem()
    {
        if (timeUntilTired >= 0)
        {
            timeUntilTired -= Time.fixedDeltaTime % r.dayDuration;
        }
        else
        {
            isTired = true;
        }

        if (sleeping)
        {
            sleeping = false;
            timeUntilTired = TimeConverter(tiredMax);
            isTired = false;
        }

        var sno = snore.main;

        if (isTired)
        {
            tiredTimer += Time.fixedDeltaTime / 10;
            sno.maxParticles = (int)tiredTimer;
        }
        else
        {
            sno.maxParticles = 0;
            tiredTimer = 0;
        }
    }

    /// <summary>
    /// While dirty and inside the shower trigger, timeUntilClean counts down from cleanMax. Leaving
    /// the shower resets it to full, so the shower must be taken in one stay. At zero the player
    /// becomes clean and the dirt countdown restarts, and while still in the shower it is reset to
    /// full on every step.
    /// </summary>
    private void ShowerSystem()
    {
        if (timeUntilDirty >= 0)
        {
            timeUntilDirty -= Time.fixedDeltaTime % r.dayDuration;
        }
        else
        {
            isDirty = true;
        }

        if (isDirty && startShower)
        {
            timeUntilClean -= Time.fixedDeltaTime % r.dayDuration;
        }
        else if (!startShower)
        {
            timeUntilClean = TimeConverter(cleanMax);
        }

        if (timeUntilClean <= 0)
        {
            isDirty = false;
            timeUntilDirty = TimeConverter(dirtyMax);
        }

        var fl = flies.main;
        var sm = smellLines.main;

        // Flies and smell lines grow like the snore particles: one more allowed particle for every
        // 10 seconds spent dirty.
        if (isDirty)
        {
            dirtyTimer += Time.fixedDeltaTime / 10;
            fl.maxParticles = (int)dirtyTimer;
            sm.maxParticles = (int)dirtyTimer;
        }
        else
        {
            fl.maxParticles = 0;
            sm.maxParticles = 0;
            dirtyTimer = 0;
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Shower")
        {
            startShower = true;
            audioManager.PlaySound("Shower");
        }
    }

    /// <summary>
    /// This runs before the next ShowerSystem step resets timeUntilClean, so a completed shower
    /// (countdown at or below zero) still earns 25 points here.
    /// </summary>
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Shower")
        {
            startShower = false;
            if (timeUntilClean <= 0)
            {
                scoreCounter.score += 25;
            }
            audioManager.StopSound("Shower");
        }
    }
}
