/*
 * A trigger area that sets the parent BotMovement's target to any "Bola"-tagged object entering
 * it.
 */
using UnityEngine;

public class BotMagnetBola : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    // Cuando un objeto con el tag "Bola" entra en mi area, lo elijo como target.
    // Esto provoca que empiece a moverme hacia el con mas velocidad para recogerlo
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Each new entry overwrites targetBola, so the last object to enter becomes the target
        // even if an earlier one is still in range.
        if (other.gameObject.tag == "Bola")
        {
            gameObject.GetComponentInParent<BotMovement>().hasTargetBola = true;
            gameObject.GetComponentInParent<BotMovement>().targetBola = other.gameObject;
        }
    }
}
