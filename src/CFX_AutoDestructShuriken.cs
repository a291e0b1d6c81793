/*
 * Watches the particle system on this object and, once it and its children have finished, either
 * deactivates or destroys the object.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
    public bool OnlyDeactivate;

    void OnEnable()
    {
        StartCoroutine("CheckIfAlive");
    }

    IEnumerator CheckIfAlive()
    {
        var ps = GetComponent<ParticleSystem>();
        while (ps != null)
        {
            // Polls every half second, and IsAlive(true) counts child systems too. The coroutine
            // restarts in OnEnable, so an object that is deactivated and enabled again is watched
            // anew.
            yield return new WaitForSeconds(0.5f);
            if (!ps.IsAlive(true))
            {
                if (OnlyDeactivate)
                {
                    gameObject.SetActive(false);
                }
                else
                    Destroy(gameObject);
                break;
            }
        }
    }
}
