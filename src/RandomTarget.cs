/*
 * Moves its object by an offset every frame, so posX and posY act as a per-frame step rather than
 * a fixed position offset. Start picks each step in the range -1 to 1, and two coroutines nudge
 * them at random intervals of up to 3 seconds. A value that has drifted past ±1 is pulled back
 * toward that range.
 */
using System.Collections;
using UnityEngine;
public class RandomTarget : MonoBehaviour
{
    private float posX;
    private float posY;

    private float randomX;
    private float randomY;
  // Start is called before the first frame update
  void Start()
  {
        posX += UnityEngine.Random.Range(-1f, 1f);
        posY += UnityEngine.Random.Range(-1f, 1f);


        StartCoroutine("RandomPosX");
    StartCoroutine("RandomPosY");
  }

  // Update is called once per frame
  void Update()
  {
    // Example: with posX 0.5 the object travels 0.5 units right each frame, which is 30 units per
    // second at 60 fps.
    transform.position = new Vector3(transform.position.x + posX, transform.position.y + posY, transform.position.z);
  }

    IEnumerator RandomPosX()
    {
        while (true)
        {
            if (posX >= -1f && posX <= 1f)
            {
                randomX = UnityEngine.Random.Range(-0.1f, 0.1f);
                posX += randomX * Time.deltaTime;
            }

            // These checks run after the nudge in the same pass, so a nudge that takes posX just
            // past 1 is pulled back down at once.
            if(posX > 1f)
            {
                randomX = UnityEngine.Random.Range(0f, 0.1f);
                posX -= randomX * Time.deltaTime;
            }

            if(posX < -1f)
            {
                randomX = UnityEngine.Random.Range(0f, 0.1f);
                posX += randomX * Time.deltaTime;
            }

            
            float rnd = UnityEngine.Random.Range(0f, 3f);
            yield return new WaitForSeconds(rnd);
        }
    }

    IEnumerator RandomPosY()
    {
        while (true)
        {
            if (posY >= -1f && posY <= 1f)
            {
                randomY = UnityEngine.Random.Range(-0.1f, 0.1f);
                posY += randomY * Time.deltaTime;
            }

            if (posY > 1f)
            {
                randomY = UnityEngine.Random.Range(0f, 0.1f);
                posY -= randomY * Time.deltaTime;
            }

            if (posY < -1f)
            {
                randomY = UnityEngine.Random.Range(0f, 0.1f);
                posY += randomY * Time.deltaTime;
            }


            float rnd = UnityEngine.Random.Range(0f, 3f);
            yield return new WaitForSeconds(rnd);
        }
    }



}
