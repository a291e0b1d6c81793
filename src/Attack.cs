/*
 * Drives a player's weapon child through three states: idle, attacking and returning. While idle
 * and its owner is alive, it sits on the `arrowPos` anchor. `PlayAttack` launches it toward
 * `arrowTarget`. Once it is more than 4 units from the launch point, or it hits a "Player" or
 * "Border" object, it flies back to the anchor. Hits on players add score and kills to the owning
 * `Player`, and the weapon grows with that score. `PlayerMovement` reads `isAttack` and `isReturn`
 * to hold the owner's rotation and movement while the weapon is out.
 */
using UnityEngine;
using UnityEngine.UI;

public class Attack : MonoBehaviour
{
    /// <summary>
    /// Only its velocity is used: it is zeroed on arrival so leftover physics motion cannot carry
    /// the weapon off the anchor.
    /// </summary>
    private Rigidbody2D m_Rigidbody;
    private float m_Speed;
    /// <summary>
    /// While attacking, this is the anchor position at launch; while returning, it is overwritten
    /// every frame with the current anchor position.
    /// </summary>
    private Vector2 lastPos;
    private Vector2 currentPos;
    public bool isAttack, isReturn;
    public GameObject arrowPos, arrowTarget;
    private Player player;
    float auxSize;
    [SerializeField] private AudioSource soundKill;

    // Start is called before the first frame update
    void Start()
    {
        // The owner that receives points for hits.
        player = GetComponentInParent<Player>();

        m_Rigidbody = GetComponent<Rigidbody2D>();
        m_Speed = 8f;
        isAttack = false;
        isReturn = false;

        // Stops the weapon from ever colliding with the body of the player that carries it.
        Physics2D.IgnoreCollision(gameObject.GetComponentInParent<CircleCollider2D>(), gameObject.GetComponent<PolygonCollider2D>());
    }

    // Update is called once per frame
    void Update()
    {
        // An identity local rotation makes the weapon follow the parent's rotation exactly,
        // whatever physics did to it.
        transform.localRotation = Quaternion.identity;

        if (isAttack == false && isReturn == false && gameObject.GetComponentInParent<Death>().isDead == false)
        {
            transform.position = new Vector2(arrowPos.transform.position.x, arrowPos.transform.position.y);
        }

        // Sampled before this frame's move, so the distance checks below lag one frame behind the
        // real position.
        currentPos = new Vector2(transform.position.x, transform.position.y);

        if (isAttack == true)
        {
            transform.position = Vector3.MoveTowards(transform.position, arrowTarget.transform.position, m_Speed * Time.deltaTime);

            // At speed 8 and 60 fps the weapon moves about 0.13 units a frame, so it turns back
            // after roughly half a second unless it hits something first.
            if ((lastPos - currentPos).magnitude > 4)
            {
                isAttack = false;
                isReturn = true;
            }
        }

        if (isReturn == true)
        {
            // The anchor moves with the player, so the return target is refreshed every frame.
            lastPos = new Vector2(arrowPos.transform.position.x, arrowPos.transform.position.y);

            transform.position = Vector3.MoveTowards(transform.position, arrowPos.transform.position, m_Speed * Time.deltaTime);

            // Within 0.2 units it snaps exactly onto the anchor and becomes idle again.
            if ((lastPos - currentPos).magnitude <= 0.2)
            {
                isReturn = false;
                transform.position = lastPos;
                m_Rigidbody.velocity = Vector3.zero;
            }
        }

        // Integer score over a float gives a float; for example, a score of 200 adds 0.5, for a
        // scale of 1.2.
        auxSize = gameObject.GetComponentInParent<Player>().score/400f;
        transform.localScale = new Vector3(0.7f + auxSize, 0.7f + auxSize, 0.7f + auxSize);
    }

    public void PlayAttack()
    {
        // A second call while the weapon is out recalls it instead of relaunching.
        if (isAttack == false && isReturn == false)
        {
            lastPos = new Vector2(arrowPos.transform.position.x, arrowPos.transform.position.y);

            isAttack = true;
        }
        else
        {
            isAttack = false;
            isReturn = true;
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            soundKill.Play();

            // `score / 20` is integer division, so the bonus is: 10 for a victim score below 220,
            // `score / 20` for scores from 220 to 999 (500 gives 25), and 50 from 1000 up.
            if (collision.gameObject.GetComponent<Player>().score / 20 > 10 && collision.gameObject.GetComponent<Player>().score / 20 < 50)
            {
                player.score += Mathf.CeilToInt(collision.gameObject.GetComponent<Player>().score / 20);
            }
            else if (collision.gameObject.GetComponent<Player>().score / 20 >= 50)
            {
                player.score += 50;
            }
            else
            {
                player.score += 10;
            }

            player.kills += 1;

            // Only an outgoing hit turns the weapon back; a hit while already returning keeps it
            // returning.
            if (isAttack == true)
            {
                isReturn = true;
            }
            isAttack = false;

            // Uses the shared main camera, so a kill by any player's weapon zooms the view out.
            Camera.main.orthographicSize += 0.0375f;
        }
        if (collision.gameObject.tag == "Border")
        {
            if (isAttack == true)
            {
                isReturn = true;
            }
            isAttack = false;
        }
    }
}
