/*
 * Spawns a randomTarget object within one unit of the bot on each axis and hands it to
 * BotMovement. It then keeps the target at a fixed offset from the bot, and two coroutines nudge
 * that offset at random moments. Because the target moves along with the bot, BotMovement keeps
 * chasing a point that travels with it.
 */
using System.Collections;
using UnityEngine;
public class BotRandomTarget : MonoBehaviour
{
  [SerializeField]
  private GameObject randomTargetPrefab;
  
  private GameObject randomTargetObject;
  Vector3 instantiatePos;

  private float posX;
  private float posY;

    private float randomX;
    private float randomY;
    // Start is called before the first frame update
    void Start()
  {
    this.instantiatePos = new Vector3(transform.position.x + UnityEngine.Random.Range(-1f, 1f), transform.position.y + UnityEngine.Random.Range(-1f, 1f), transform.position.z);
    this.randomTargetObject = Instantiate(this.randomTargetPrefab, instantiatePos, Quaternion.identity);
    gameObject.GetComponent<BotMovement>().randomTarget = randomTargetObject;

    // The offset is stored relative to the bot so that Update can re-place the target around the
    // bot's new position each frame.
    posX = randomTargetObject.transform.position.x - transform.position.x;
    posY = randomTargetObject.transform.position.y - transform.position.y;

    StartCoroutine("RandomPosX");
    StartCoroutine("RandomPosY");
  }

  // Update is called once per frame
  void Update()
  {
    randomTargetObject.transform.position = new Vector3 (transform.position.x + posX, transform.position.y + posY, transform.position.z);
    gameObject.GetComponent<BotMovement>().randomTarget = randomTargetObject;
  }

    IEnumerator RandomPosX()
    {
        while (true)
        {
            randomX = UnityEngine.Random.Range(-0.1f, 0.1f);
            // The nudge is scaled by the frame time at the moment of the tick, so at 60 fps a
            // maximal 0.1 changes the offset by only about 0.0017.
            posX += randomX * Time.deltaTime;
            float rnd = UnityEngine.Random.Range(0f, 3f);
            yield return new WaitForSeconds(rnd);
        }
    }

    IEnumerator RandomPosY()
    {
        while (true)
        {
            randomY = UnityEngine.Random.Range(-0.1f, 0.1f);
            posY += randomY * Time.deltaTime;
            float rnd = UnityEngine.Random.Range(0f, 3f);
            yield return new WaitForSeconds(rnd);
        }
    }

}
