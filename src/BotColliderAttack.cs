/*
 * A trigger area that, when a Player-tagged object enters and this bot is not invincible, usually
 * makes the bot's arrow attack after a short random delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BotColliderAttack : MonoBehaviour
{
    [SerializeField] GameObject arrow;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    // Aproximacion al enemigo / Ataque a distancia
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag=="Player" && !gameObject.GetComponentInParent<BotDeath>().isInvincible)
        {
            // Random.Range(0, 4) returns 0 to 3, so three of the four values, a 75% chance, start
            // an attack.
            int aux = Random.Range(0, 4);

            if(aux == 0 || aux == 1 || aux == 2)
            {
                StartCoroutine("WaitToAttack");
            }
        }
    }

    IEnumerator WaitToAttack()
    {
        // The delay is 0 to 0.3 seconds. If the arrow is already in flight, PlayAttack turns it
        // back instead of throwing again.
        float random = Random.Range(0.0f, 0.3f);

        yield return new WaitForSeconds(random);
        arrow.GetComponent<BotAttack>().PlayAttack();
    }
}
