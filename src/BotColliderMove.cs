/*
 * A trigger area that, when a Player-tagged object enters and neither that object nor this bot is
 * invincible, may store the object in otherGameObject and start WaitToMove.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BotColliderMove : MonoBehaviour
{
    public GameObject otherGameObject;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Both invincibility checks read a BotDeath component, one from this bot's parent chain
        // and one on the entering object itself.
        if (other.gameObject.tag == "Player" && !gameObject.GetComponentInParent<BotDeath>().isInvincible && !other.gameObject.GetComponent<BotDeath>().isInvincible)
        {
            // Random.Range(0, 3) gives 0, 1 or 2, so two of the three values, about 67%, pick the
            // object. A later entry overwrites an earlier pick.
            int aux = Random.Range(0, 3);
            if (aux == 0 || aux == 1)
            {
                otherGameObject = other.gameObject;
                StartCoroutine("WaitToMove");
            }
        }
    }

    IEnumerator WaitToMove()
    {
        // Waits a random time between 1 and 5 seconds.
        float random = Random.Range(1.0f, 5.0f);

        yield return new WaitForSeconds(random); 
    }
}
