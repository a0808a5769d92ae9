using UnityEngine;

public class ComputerGame_Enemy : MonoBehaviour
{
    private Rigidbody2D rb2d;
    private float horizontalMovement;
    private float verticalMovement;

    [SerializeField] private float speed;

    //The more time set, the longer the enemy won't change direction
    [SerializeField] private float timerMax;
    private float timer;
    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // The timer uses scaled time, so it stops while timeScale is 0.
        if(timer > 0)
        {
            timer -= Time.deltaTime;
            return;
        }

        //Randomize enemy movement direction and wait timer end
        horizontalMovement = UnityEngine.Random.Range(-1, 2);
        verticalMovement = UnityEngine.Random.Range(-1, 2);
        timer = timerMax;
    }

    void FixedUpdate()
    {
        // Velocity is set every physics step, overriding any bounce from collisions.
        rb2d.velocity = new Vector2(horizontalMovement * speed, verticalMovement * speed);
    }
}
