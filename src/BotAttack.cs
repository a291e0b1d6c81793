/*
 * Drives a bot's arrow through three states: idle, where it sits on arrowPos; attack, where it
 * flies toward arrowTarget; and return, where it flies back to arrowPos. PlayAttack starts a throw
 * or cuts one short, and Update moves the arrow each frame and switches states by distance.
 * Collisions credit the owning Player with score and kills and send the arrow back. The arrow also
 * grows with its owner's score.
 */
using UnityEngine;

public class BotAttack : MonoBehaviour
{
    private Rigidbody2D m_Rigidbody;
    private float m_Speed;
    /// <summary>
    /// Launch point of the current throw. During return it is refreshed to arrowPos every frame, so
    /// it follows the moving holder.
    /// </summary>
    private Vector2 lastPos;
    private Vector2 currentPos;
    /// <summary>
    /// isAttack and isReturn are kept mutually exclusive, and both false means idle.
    /// </summary>
    public bool isAttack;
    public bool isReturn;
    public GameObject arrowPos;
    public GameObject arrowTarget;
    private Player player;
    private float auxSize;

    // Start is called before the first frame update

    void Start()
    {
        player = GetComponentInParent<Player>();
        m_Rigidbody = GetComponent<Rigidbody2D>();
        // Arrow speed in world units per second, used for both the throw and the return.
        m_Speed = 8;

        isAttack = false;
        isReturn = false;

        // Stops the arrow from colliding with its own holder's circle collider.
        Physics2D.IgnoreCollision(gameObject.GetComponentInParent<CircleCollider2D>(), gameObject.GetComponent<PolygonCollider2D>());

    }

    // Update is called once per frame
    void Update()
    {
        // If both flags are set, attack wins because isReturn is cleared first.
        if (isAttack)
            isReturn = false;

        if (isReturn)
            isAttack = false;

        // Resets the local rotation every frame so the arrow keeps its parent's orientation.
        transform.localRotation = Quaternion.identity;
        if (!isAttack && !isReturn)
        {
            // An idle arrow snaps to arrowPos in x and y but keeps its own z.
            transform.position = new Vector3(arrowPos.transform.position.x, arrowPos.transform.position.y, transform.position.z);

        }

        // currentPos is taken before this frame's move, so the distance checks below use the
        // previous position.
        currentPos = new Vector2(transform.position.x, transform.position.y);

        if (isAttack)
        {
            transform.position = Vector3.MoveTowards(transform.position, arrowTarget.transform.position, m_Speed * Time.deltaTime);

            // A throw ends once the arrow is more than 4 units from its launch point. Flying
            // straight at 8 units per second, that takes about half a second.
            if ((lastPos - currentPos).magnitude > 4f)
            {
                isAttack = false;
                isReturn = true;
            }
        }


        if (isReturn)
        {
            lastPos = new Vector2(arrowPos.transform.position.x, arrowPos.transform.position.y);
            transform.position = Vector3.MoveTowards(transform.position, arrowPos.transform.position, m_Speed * Time.deltaTime);

            // Within 0.2 units of arrowPos the arrow snaps onto it and its velocity is cleared.
            // Because lastPos is a Vector2, the snap also sets z to 0.
            if ((lastPos - currentPos).magnitude <= 0.2)
            {
                isReturn = false;
                transform.position = lastPos;
                m_Rigidbody.velocity = Vector3.zero;

            }
        }

        // Scale grows linearly with the owner's score: a score of 0 gives 0.7, and a score of 400
        // gives 0.7 + 1 = 1.7.
        auxSize = gameObject.GetComponentInParent<Player>().score / 400f;
        transform.localScale = new Vector3(0.7f+auxSize, 0.7f+auxSize, 0.7f+auxSize);
    }

    /// <summary>
    /// Called by BotColliderAttack. From idle it records the launch point and starts a throw;
    /// during a throw or a return it forces a return.
    /// </summary>
    public void PlayAttack() 
    { 
        if(!isAttack && !isReturn)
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
        if(collision.gameObject.tag == "Player")
        {
            // The reward is a twentieth of the victim's score, raised to at least 10 and capped at
            // 50. A score of 100 gives 5, so +10; 400 gives 20, so +20; 1200 gives 60, so +50. The
            // reward is paid on any contact with a Player-tagged object, whatever the arrow's
            // state.
            if (collision.gameObject.GetComponent<Player>().score / 20 > 10 && collision.gameObject.GetComponent<Player>().score / 20 < 50)
                player.score += Mathf.CeilToInt(collision.gameObject.GetComponent<Player>().score / 20);
            else if (collision.gameObject.GetComponent<Player>().score / 20 >= 50)
                player.score += 50;
            else
                player.score += 10;
            player.kills++;
            // A hit during a throw turns the arrow back, and an arrow already returning keeps
            // returning.
            if(isAttack)
                isReturn = true;
            isAttack = false;
        }

        // Touching the border likewise ends a throw early.
        if (collision.gameObject.tag == "Border")
        {
            if(isAttack)
                isReturn = true;
            isAttack = false;
        }
    }
}
