/*
 * Handles a bot being hit by an arrow. It spawns humoParticle at that spot, teleports the bot to a
 * random point away from where it died and starts two timers. One timer makes the bot
 * half-transparent and collider-less for two seconds, shown through isInvincible, which the bot's
 * trigger areas read. The other timer may zero the bot's score shortly afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BotDeath : MonoBehaviour
{
    /// <summary>
    /// isDead is set and cleared within the same collision callback, so no other script sees it
    /// true between frames.
    /// </summary>
    public bool isDead;
    public bool isInvincible;
    [SerializeField] private GameObject humoParticle;
    private Vector3 deathPos;
    private float coordX;
    private float coordY;

    // Start is called before the first frame update
    void Start()
    {
        isInvincible = false;
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    // si una flecha me toca, respawn
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "Arrow")
        {
            gameObject.GetComponent<TrailRenderer>().enabled = false;
            isDead = true;
            deathPos = transform.position;

            // A z of -5 keeps the effect apart, on the depth axis, from bots placed at z 0.
            Instantiate(humoParticle, new Vector3(transform.position.x, transform.position.y, -5), Quaternion.identity);

            Respawn();
        }
    }

    /// <summary>
    /// Picks the new coordinates, moves the bot, then puts the arrow (child 0) back on its arrowPos
    /// so an arrow in flight is not left behind.
    /// </summary>
    private void Respawn()
    {
        isDead = false;

        CoordX();
        CoordY();


        // Each axis is checked on its own, so the new spot is at least 8 units from the death
        // point on both axes.
        transform.position = new Vector3(coordX, coordY, 0);
        gameObject.transform.GetChild(0).gameObject.transform.position = gameObject.transform.GetChild(0).gameObject.GetComponent<BotAttack>().arrowPos.transform.position;
        StartCoroutine("Invincible");
        StartCoroutine("RestartScore");
    }

    // Las nuevas coordenadas dependen de la anterior, para asegurarnos que se respawnean lejos del jugador
    private void CoordX()
    {
        // Rolls a value in [-20, 20] and rolls again, recursively, while it falls within 8 units
        // of the death point. For a death at x = 5, any value between -3 and 13 is rejected. At
        // most 16 of the 40 units are rejected, so each roll fails less than 40% of the time.
        coordX = Random.Range(-20.0f, 20.0f);
        if (coordX > deathPos.x - 8 && coordX < deathPos.x + 8)
            CoordX();
    }
    private void CoordY()
    {
        // The same rule applies on the y axis.
        coordY = Random.Range(-20.0f, 20.0f);
        if (coordY > deathPos.y - 8 && coordY < deathPos.y + 8)
            CoordY();
    }

    /// <summary>
    /// For 2 seconds the bot and its arrow are drawn at half alpha with their colliders off, so
    /// arrows cannot hit the bot and its own arrow cannot score. isInvincible also stops the attack
    /// and move areas from reacting.
    /// </summary>
    IEnumerator Invincible()
    {
        isInvincible = true;
        gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
        gameObject.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
        gameObject.GetComponent<CircleCollider2D>().enabled = false;
        gameObject.transform.GetChild(0).gameObject.GetComponent<PolygonCollider2D>().enabled = false;

        yield return new WaitForSeconds(2.0f);

        gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        gameObject.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        gameObject.GetComponent<CircleCollider2D>().enabled = true;
        gameObject.transform.GetChild(0).gameObject.GetComponent<PolygonCollider2D>().enabled = true;
        gameObject.GetComponent<TrailRenderer>().enabled = true;
        isInvincible = false;
    }

    IEnumerator RestartScore()
    {

        // After 0.2 seconds the score is reset with a 50% chance, since Random.Range(0, 2) returns
        // 0 or 1.
        yield return new WaitForSeconds(0.2f);

        //Reinicio score
        int random = Random.Range(0, 2);

        if(random == 0)
            gameObject.GetComponent<Player>().score = 0;
    }
}
