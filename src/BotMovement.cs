/*
 * Drives a bot each frame: it moves toward a ball it has targeted or else toward its randomTarget
 * object, steers toward a heading that RandomRot re-rolls at random intervals, and sprints by
 * spending stamina. Steering pauses while the child BotAttack reports isAttack or isReturn, while
 * the child BotDeath reports isDead, and for two seconds after hitting a Border. SprintOn and
 * SprintOff only set the flag that Update reads.
 */
using System.Collections;
using UnityEngine;
public class BotMovement : MonoBehaviour
{
  public bool hasTargetBola;
  public GameObject targetBola;
  public bool sprint;
  public float moveSpeed = 5f;
  public float stamina = 10;
    BotAttack attack;
  public GameObject randomTarget;
    bool touchBorder;
    Quaternion randomRotation;
    float decrease = 2f;
    float rotateSpeed = 3f;
  // Start is called before the first frame update
  void Start()
  {
    attack = GetComponentInChildren<BotAttack>();    
    StartCoroutine("RandomRot");
  }

  // Update is called once per frame
  void Update()
  {
    // Sprint drains 4 stamina per second (decrease * 2), so a full 10 lasts 2.5 seconds; once
    // stamina reaches 0, the next block takes over even with sprint still set.
    if (sprint && stamina > 0)
        {
            moveSpeed = 8f;
            stamina -= decrease * 2 * Time.deltaTime;
            GetComponent<TrailRenderer>().emitting = true;
        }
        if (!sprint || stamina <= 0)
        {
            moveSpeed = 5f;
            GetComponent<TrailRenderer>().emitting = false;
            // Refill runs at 2 / 1.5, about 1.33 per second, so going from 0 to 10 takes about 7.5
            // seconds; the last step can end slightly above 10.
            if (stamina < 10) { stamina += decrease / 1.5f * Time.deltaTime; }            
        }


        if (!attack.isAttack && !gameObject.GetComponentInChildren<BotDeath>().isDead)
        {
            if (hasTargetBola && targetBola != null)
            {
                // Ball chasing uses a fixed speed of 8, not moveSpeed, so sprinting does not
                // change it.
                transform.position = Vector3.MoveTowards(transform.position, targetBola.transform.position, 8f * Time.deltaTime);
            }
            else transform.position = Vector3.MoveTowards(transform.position, randomTarget.transform.position, moveSpeed * Time.deltaTime);
        }	
        
        if(!attack.isAttack && !attack.isReturn && !gameObject.GetComponentInChildren<BotDeath>().isDead && !touchBorder)
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, randomRotation, Time.deltaTime * rotateSpeed);
        }
        
  }

    public void SprintOn()
    {
        sprint = true;
    }

    public void SprintOff()
    {
        sprint = false;
    }

    IEnumerator RandomRot()
        {
        while (true)
        {
            randomRotation = Quaternion.Euler(0f, 0f, UnityEngine.Random.Range(-180f, 180f));
            rotateSpeed = UnityEngine.Random.Range(0.2f, 5f);
            float rnd = UnityEngine.Random.Range(0f, 2f);
            yield return new WaitForSeconds(rnd);

        }
        
        }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "Border")
        {
            StartCoroutine("RotateBorder");
        }
        
    }

    IEnumerator RotateBorder()
    {
        touchBorder = true;
        this.transform.rotation *= Quaternion.Euler(0f, 0f, 180f);
        yield return new WaitForSeconds(2);
        touchBorder = false;
    }

}
