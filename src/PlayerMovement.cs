/*
 * Moves the user's player with an on-screen joystick and a sprint toggle. Sprinting raises speed
 * from 5 to 8, shows a trail and drains stamina, which refills between sprints and fills
 * `staminaSprite`. The player can only turn while its weapon is idle, and can only move while the
 * weapon is not on an outgoing attack; neither happens while dead.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerMovement : MonoBehaviour
{
    public float moveSpeed = 5f, stamina = 10f;
    private float decrease = 2f;

    private Vector3 mousePosition;
    public bool sprint;
    public Image staminaSprite;
    private Attack attack;
    [SerializeField] private EasyJoystick moveJoy;

    // Start is called before the first frame update
    void Start()
    {
        attack = GetComponentInChildren<Attack>();
    }

    // Update is called once per frame
    void Update()
    {
        staminaSprite.fillAmount = stamina/10;

        if (sprint == true && stamina > 0)
        {
            moveSpeed = 8f;
            // Drains 4 per second, so a full bar of 10 lasts 2.5 seconds. The last frame can push
            // it slightly below 0.
            stamina = stamina - decrease * 2 * Time.deltaTime;
            GetComponent<TrailRenderer>().enabled = true;
        }
        // Also taken when stamina runs out mid-sprint, which ends the sprint without clearing
        // `sprint`.
        if (sprint == false || stamina <= 0)
        {
            moveSpeed = 5f;
            GetComponent<TrailRenderer>().enabled = false;
            if (stamina < 10)
            {
                // Refills at about 1.33 per second, so it takes about 7.5 seconds from empty to
                // full. It may overshoot 10 by one frame's worth.
                stamina = stamina + (decrease / 1.5f) * Time.deltaTime;
            }
        }

        if (attack.isAttack == false && attack.isReturn == false && gameObject.GetComponent<Death>().isDead == false)
        {
            moveJoy.Rotate(transform, 15);
        }
        // Movement is still allowed while the weapon returns, though rotation is not.
        if (attack.isAttack == false && gameObject.GetComponent<Death>().isDead == false)
        {
            moveJoy.MoveInput(transform, moveSpeed);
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
}
