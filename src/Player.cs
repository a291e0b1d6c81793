/*
 * Sets up a participant's identity and look when the scene starts. The object named "player" gets
 * `id` 1, the saved username and a sprite picked from the `SkinManager` list on the
 * "GameManager"-tagged object. That sprite comes from a one-time trial skin if one is stored,
 * otherwise from the saved skin choice. Any other object gets a random sprite from the same list.
 * `score` and `kills` are then changed during play by `Attack` and read by `Death`, `ScoreRanking`
 * and the weapon's scaling. `ScoreRanking` also turns `corona` on for the leader and uses `id` to
 * find the user's rank.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    /// <summary>
    /// 1 marks the user's player; `ScoreRanking` searches for it to show the user's rank and
    /// highlight their row.
    /// </summary>
    public int id;
    /// <summary>
    /// Raised by `Attack` on each hit, read to scale the weapon, size kill bonuses and sort the
    /// ranking. `ScoreRanking` may also add one point to break ties.
    /// </summary>
    public int score;
    /// <summary>
    /// Incremented once per hit by `Attack` and added to the lifetime totals in `Death.Quit`.
    /// </summary>
    public int kills;
    /// <summary>
    /// Filled from preferences only for the user's player; others keep whatever value they were
    /// given in the scene.
    /// </summary>
    public string username;
    private GameObject gameManager;
    /// <summary>
    /// Turned on for the leader and off for everyone else by `ScoreRanking` every frame.
    /// </summary>
    public GameObject corona;

    // Start is called before the first frame update
    void Start()
    {
        // Needs exactly one tagged manager carrying `SkinManager` in the scene; every sprite
        // lookup below goes through it.
        gameManager = GameObject.FindWithTag("GameManager");

        // The object name, not a flag, separates the user's player from the others.
        if (gameObject.name == "player") //player
        {
            id = 1;

            // `PlayerPrefs.GetString` returns an empty string when the key was never saved.
            username = PlayerPrefs.GetString("Username");

            // A nonzero "TrySkin" value indexes the skin list directly, bypassing the owned-skin
            // choice.
            if (PlayerPrefs.GetInt("TrySkin") != 0)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = gameManager.GetComponent<SkinManager>().skins[PlayerPrefs.GetInt("TrySkin")];
                // Reset right after use, so a trial skin applies to one scene load only.
                PlayerPrefs.SetInt("TrySkin", 0);
            }
            else
            {
                // A missing "skinPlayer" key reads as 0, so a new install shows skin 0. Values 0
                // to 22 map to the same index; any other value leaves the sprite as set in the
                // scene.
                switch (PlayerPrefs.GetInt("skinPlayer"))
                {
                    case 0:
                        // Each case needs the skin list to hold an entry at that index.
                        gameObject.GetComponent<SpriteRenderer>().sprite = gameManager.GetComponent<SkinManager>().skins[0]; break;
                    case 1:
                        gameObject.GetComponent<SpriteRenderer>().sprite = gameManager.GetComponent<SkinManager>().skins[1]; break;
                    case 2:
                        gameObject.GetComponent<SpriteRenderer>().sprite = gameManager.GetComponent<SkinManager>().skins[2]; break;
                    case 3:
                        gameObject.GetComponent<SpriteRenderer>().sprite = gameManager.GetComponent<SkinManager>().skins[3]; break;
                    case 4:
                        gameObject.GetComponent<SpriteRenderer>().sprite = gameManager.GetComponent<SkinManager>().skins[4]; break;
                    case 5:
                        gameObject.GetComponent<SpriteRenderer>().sprite = gameManager.GetComponent<SkinManager>().skins[5]; break;
                    case 6:
                        gameObject.GetComponent<SpriteRenderer>().sprite = gameManager.GetComponent<SkinManager>().skins[6]; break;
                    case 7:
                        gameObject.GetComponent<SpriteRenderer>().sprite = gameManager.GetComponent<SkinManager>().skins[7]; break;
                    case 8:
                        gameObject.GetComponent<SpriteRenderer>().sprite = gameManager.GetComponent<SkinManager>().skins[8]; break;
                    case 9:
                        gameObject.GetComponent<SpriteRenderer>().sprite = gameManager.GetComponent<SkinManager>().skins[9]; break;
                    case 10:
                        gameObject.GetComponent<SpriteRenderer>().sprite = gameManager.GetComponent<SkinManager>().skins[10]; break;
                    case 11:
                        gameObject.GetComponent<SpriteRenderer>().sprite = gameManager.GetComponent<SkinManager>().skins[11]; break;
                    case 12:
                        gameObject.GetComponent<SpriteRenderer>().sprite = gameManager.GetComponent<SkinManager>().skins[12]; break;
                    case 13:
                        gameObject.GetComponent<SpriteRenderer>().sprite = gameManager.GetComponent<SkinManager>().skins[13]; break;
                    case 14:
                        gameObject.GetComponent<SpriteRenderer>().sprite = gameManager.GetComponent<SkinManager>().skins[14]; break;
                    case 15:
                        gameObject.GetComponent<SpriteRenderer>().sprite = gameManager.GetComponent<SkinManager>().skins[15]; break;
                    case 16:
                        gameObject.GetComponent<SpriteRenderer>().sprite = gameManager.GetComponent<SkinManager>().skins[16]; break;
                    case 17:
                        gameObject.GetComponent<SpriteRenderer>().sprite = gameManager.GetComponent<SkinManager>().skins[17]; break;
                    case 18:
                        gameObject.GetComponent<SpriteRenderer>().sprite = gameManager.GetComponent<SkinManager>().skins[18]; break;
                    case 19:
                        gameObject.GetComponent<SpriteRenderer>().sprite = gameManager.GetComponent<SkinManager>().skins[19]; break;
                    case 20:
                        gameObject.GetComponent<SpriteRenderer>().sprite = gameManager.GetComponent<SkinManager>().skins[20]; break;
                    case 21:
                        gameObject.GetComponent<SpriteRenderer>().sprite = gameManager.GetComponent<SkinManager>().skins[21]; break;
                    case 22:
                        gameObject.GetComponent<SpriteRenderer>().sprite = gameManager.GetComponent<SkinManager>().skins[22]; break;
                }
            }   
        }
        else
        {
            // The integer `Random.Range` excludes its upper bound, so `r` runs from 0 to one less
            // than the skin count. A list longer than 23 can draw a value no case handles, which
            // leaves the scene sprite in place.
            int r = Random.Range(0, gameManager.GetComponent<SkinManager>().skins.Length);
            switch (r)
            {
                case 0:
                    gameObject.GetComponent<SpriteRenderer>().sprite = gameManager.GetComponent<SkinManager>().skins[0]; break;
                case 1:
                    gameObject.GetComponent<SpriteRenderer>().sprite = gameManager.GetComponent<SkinManager>().skins[1]; break;
                case 2:
                    gameObject.GetComponent<SpriteRenderer>().sprite = gameManager.GetComponent<SkinManager>().skins[2]; break;
                case 3:
                    gameObject.GetComponent<SpriteRenderer>().sprite = gameManager.GetComponent<SkinManager>().skins[3]; break;
                case 4:
                    gameObject.GetComponent<SpriteRenderer>().sprite = gameManager.GetComponent<SkinManager>().skins[4]; break;
                case 5:
                    gameObject.GetComponent<SpriteRenderer>().sprite = gameManager.GetComponent<SkinManager>().skins[5]; break;
                case 6:
                    gameObject.GetComponent<SpriteRenderer>().sprite = gameManager.GetComponent<SkinManager>().skins[6]; break;
                case 7:
                    gameObject.GetComponent<SpriteRenderer>().sprite = gameManager.GetComponent<SkinManager>().skins[7]; break;
                case 8:
                    gameObject.GetComponent<SpriteRenderer>().sprite = gameManager.GetComponent<SkinManager>().skins[8]; break;
                case 9:
                    gameObject.GetComponent<SpriteRenderer>().sprite = gameManager.GetComponent<SkinManager>().skins[9]; break;
                case 10:
                    gameObject.GetComponent<SpriteRenderer>().sprite = gameManager.GetComponent<SkinManager>().skins[10]; break;
                case 11:
                    gameObject.GetComponent<SpriteRenderer>().sprite = gameManager.GetComponent<SkinManager>().skins[11]; break;
                case 12:
                    gameObject.GetComponent<SpriteRenderer>().sprite = gameManager.GetComponent<SkinManager>().skins[0]; break;
                case 13:
                    gameObject.GetComponent<SpriteRenderer>().sprite = gameManager.GetComponent<SkinManager>().skins[13]; break;
                case 14:
                    gameObject.GetComponent<SpriteRenderer>().sprite = gameManager.GetComponent<SkinManager>().skins[14]; break;
                case 15:
                    gameObject.GetComponent<SpriteRenderer>().sprite = gameManager.GetComponent<SkinManager>().skins[15]; break;
                case 16:
                    gameObject.GetComponent<SpriteRenderer>().sprite = gameManager.GetComponent<SkinManager>().skins[16]; break;
                case 17:
                    gameObject.GetComponent<SpriteRenderer>().sprite = gameManager.GetComponent<SkinManager>().skins[17]; break;
                case 18:
                    gameObject.GetComponent<SpriteRenderer>().sprite = gameManager.GetComponent<SkinManager>().skins[18]; break;
                case 19:
                    gameObject.GetComponent<SpriteRenderer>().sprite = gameManager.GetComponent<SkinManager>().skins[19]; break;
                case 20:
                    gameObject.GetComponent<SpriteRenderer>().sprite = gameManager.GetComponent<SkinManager>().skins[20]; break;
                case 21:
                    gameObject.GetComponent<SpriteRenderer>().sprite = gameManager.GetComponent<SkinManager>().skins[21]; break;
                case 22:
                    gameObject.GetComponent<SpriteRenderer>().sprite = gameManager.GetComponent<SkinManager>().skins[22]; break;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
