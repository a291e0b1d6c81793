/*
 * A trigger area that sometimes makes the bot sprint for a short random time when a Player-tagged
 * object enters, by turning BotMovement's sprint on and then off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BotColliderSprint : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    // Si estoy en el area del jugador hago sprint durante unos segundos y desactivo sprint
    // del bot.
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            // Only one of the values 0 to 3 passes, a 25% chance. Unlike the attack area, this
            // area does not check invincibility.
            int aux = Random.Range(0, 4);
            if (aux == 0)
            {
                StartCoroutine("WaitToSprint");
            }
           
        }
    }

    /// <summary>
    /// Sprint starts after 0 to 0.5 seconds and stops 1 to 3 seconds later. Overlapping coroutines
    /// each turn sprint off on their own timer, so one can end another's sprint early.
    /// </summary>
    IEnumerator WaitToSprint()
    {
        float random = Random.Range(0.0f, 0.5f);
        yield return new WaitForSeconds(random);
        gameObject.GetComponentInParent<BotMovement>().SprintOn();

        random = Random.Range(1.0f, 3.0f);
        yield return new WaitForSeconds(random);
        gameObject.GetComponentInParent<BotMovement>().SprintOff();
    }
}
