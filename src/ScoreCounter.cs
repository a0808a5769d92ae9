/*
 * Holds the score, clamped to -1000..1000, and turns it into the look of the game: film grain,
 * saturation, a color filter and vignette all follow the score linearly. Player uses the same
 * mapping for its limb joints. The score drains once per in-game minute while below 600, at a rate
 * multiplied by the need factors Player writes. Minigames add their results through
 * CountMiniGameScore, and two typed five-key sequences set the score to either bound.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;

public class ScoreCounter : MonoBehaviour
{
    public float score;

    private Volume postProcess;
    private Vignette vignette;
    private FilmGrain grain;
    private ColorAdjustments colorAdjustment;

    public float mainFactor = 0.5f;
    public float dirtyFactor = 1f;
    public float hungryFactor = 1f;
    public float tiredFactor = 1f;

    private bool allowScoreSubtractor;
    private bool isEnabled = true;
    private bool isSubtracting = true;

    private string[] cheatCode;
    private string[] cheatCode2;

    private int cheatIndex;

    private int oldMinute;

    public float waitTime;

    private bool cheat;
    private bool cheat2;

    private Resources r;

    void Awake()
    {
        if (GameObject.FindGameObjectsWithTag("ScoreCounter").Length > 1)
        {
            Destroy(this.gameObject);
        }
        DontDestroyOnLoad(this.gameObject);
    }

    void Start()
    {
        r = FindObjectOfType<Resources>();
        cheatCode = new[] {"i", "d", "d", "q", "d" };
        cheatCode2 = new[] { "i", "d", "k", "f", "a" };
        allowScoreSubtractor = true;
        postProcess = GetComponent<Volume>();
        postProcess.profile.TryGet(out vignette);
        postProcess.profile.TryGet(out grain);
        postProcess.profile.TryGet(out colorAdjustment);
    }

    void Update()
    {
        if (score > 1000f)
        {
            score = 1000f;
        }
        if (score < -1000f)
        {
            score = -1000f;
        }
        // Logs the elapsed game time only the first time the minimum is reached.
        if (score == -1000f && isEnabled)
        {
            Debug.Log("Minimum score time: " + r.TimePassed());
            isEnabled = false;
        }

        GameSaturation();

        // Both sequences share cheatIndex and start with the same two keys, so typing matches
        // either until they differ at the third key. A wrong key restarts from the beginning. A
        // completed sequence is handled later in the same frame, which resets cheatIndex before it
        // could index past the arrays.
        if (Input.anyKeyDown)
        {
            if (Input.GetKeyDown(cheatCode[cheatIndex]))
            {
                cheatIndex++;
                if (cheatIndex == cheatCode.Length)
                {
                    cheat = true;
                }
            }
            else if (Input.GetKeyDown(cheatCode2[cheatIndex]))
            {
                cheatIndex++;
                if (cheatIndex == cheatCode2.Length)
                {
                    cheat2 = true;
                }
            }
            else
            {
                cheatIndex = 0;
            }
        }

        if (cheat)
        {
            score = 1000f;
            cheatIndex = 0;
            cheat = false;
        }
        if (cheat2)
        {
            score = -1000f;
            cheatIndex = 0;
            cheat2 = false;
        }
    }

    void FixedUpdate()
    {
        if (!Menu.paused)
        {
            if (allowScoreSubtractor)
            {
                allowScoreSubtractor = false;
                ScoreSubtractor();
            }
        }
    }

    /// <summary>
    /// At the default mainFactor 0.5 with every need active (1.5 each), one minute costs 0.5 × 1.5³
    /// ≈ 1.69 points.
    /// </summary>
    private void ScoreSubtractor()
    {
        if (score < 600 && isSubtracting && !r.timeSkipping)
        {
            if (oldMinute != (int)r.GetMinute())
            {
                score -= mainFactor * dirtyFactor * hungryFactor * tiredFactor;
                oldMinute = (int)r.GetMinute();
            }
        }

        allowScoreSubtractor = true;
    }

    /// <summary>
    /// Maps -1000..1000 linearly onto min..max. Score 0 with (0, 15) gives 7.5, and score 1000
    /// gives max.
    /// </summary>
    public float NormalizeValuesToRange(float min, float max)
    {
        return (((score - (-1000)) * (max - min)) / 2000) + min;
    }

    /// <summary>
    /// At -1000 this gives full grain, saturation -100, a grey 0.5 filter and 0.5 vignette. At 1000
    /// all of these are neutral.
    /// </summary>
    private void GameSaturation()
    {
        grain.intensity.Override(1f - NormalizeValuesToRange(0, 1));
        colorAdjustment.saturation.Override(NormalizeValuesToRange(-100, 0));
        colorAdjustment.colorFilter.Override(new Color(NormalizeValuesToRange(0.5f, 1f), NormalizeValuesToRange(0.5f, 1f), NormalizeValuesToRange(0.5f, 1f)));
        vignette.intensity.Override(0.5f - NormalizeValuesToRange(0, 0.5f));
    }

    /// <summary>
    /// Results of 50 or more are added as they are. Lower ones lose 100, so 30 becomes -70.
    /// </summary>
    public void CountMiniGameScore(float minigameScore)
    {
        if (minigameScore > 49)
        {
            score += minigameScore;
        }
        if (minigameScore < 50)
        {
            score += minigameScore - 100;
        }
        GameSaturation();
    }
}
