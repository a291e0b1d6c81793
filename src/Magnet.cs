/*
 * Pulls a ball toward whichever magnet trigger it enters and awards it when it reaches the inner
 * trigger. A Magnet-tagged trigger latches the target, and FixedUpdate then sets the ball's
 * velocity toward it. A MagnetInside trigger adds 3 score to the Player above it, clears a bot's
 * ball target, and destroys the ball.
 */
using UnityEngine;
public class Magnet : MonoBehaviour
{
  private Rigidbody2D rb;
  private GameObject playerTarget;
  public bool inside;
  AudioSource soundBola;
  // Start is called before the first frame update
  void Start()
  {
    inside = false;
    rb = gameObject.GetComponent<Rigidbody2D>();
    soundBola = GameObject.Find("Sound Bola").GetComponent<AudioSource>();
  }

  // Update is called once per frame
  void FixedUpdate()
  {

    if (inside)
    {
      // Calcula la distancia de objetivo, y la dirección normalizada.
      Vector2 dir = (transform.position - playerTarget.transform.position).normalized;
      // Speed grows with distance: at 0.4 units away the ball moves at 10 units per second, and it
      // slows as it closes in.
      float distance = Vector2.Distance(transform.position, playerTarget.transform.position) * 25;

      // Aplicar velocidad.
      rb.velocity = -dir * distance;
      
    }
  }

  private void OnTriggerEnter2D(Collider2D other)
  {
    if (other.gameObject.tag == "Magnet")
    {
      inside = true;
      playerTarget = other.gameObject;
    }

    if (other.gameObject.tag == "MagnetInside")
    {
      // Only the object named player gets the sound and the slight camera zoom-out.
      if(other.gameObject.transform.parent.name == "player")
            {
        soundBola.Play();
        Camera.main.orthographicSize += 0.0075f;

            }

      if(other.gameObject.transform.parent.name != "player")
            {
        other.gameObject.transform.parent.GetComponentInChildren<BotMovement>().hasTargetBola = false;
        other.gameObject.transform.parent.GetComponentInChildren<BotMovement>().targetBola = null;
      }
      other.gameObject.GetComponentInParent<Player>().score += 3;


      inside = false;
      Destroy(gameObject);

    }
  }
}
