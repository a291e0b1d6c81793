/*
 * Keeps the arena stocked with up to 400 "Bola"-tagged objects. Once a second, it counts those
 * present and creates the missing ones at random points in a 70 by 70 square around the origin,
 * each with a random sprite from `spritesBola`.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpawnBola : MonoBehaviour
{
    GameObject bolaInstantiated;
    public GameObject bola;
    public GameObject[] bolaCount;
    Vector3 pos;
    float coordX, coordY;
    public Sprite [] spritesBola;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine("Spawn");
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator Spawn()
    {
        while (true)
        {
            // The count only includes the new objects if the `bola` prefab carries the "Bola" tag.
            bolaCount = GameObject.FindGameObjectsWithTag("Bola");
            // Starting from the current count tops the total up to 400; it never removes extras.
            for (int i = bolaCount.Length; i < 400; i++)
            {
                coordX = Random.Range(-35f, 35f);
                coordY = Random.Range(-35f, 35f);
                // Placed at z = 1.
                pos = new Vector3(coordX, coordY, 1);
                bolaInstantiated = Instantiate(bola, pos, Quaternion.identity);

                // The integer `Random.Range` excludes its upper bound, so `r` is always a valid
                // index into a non-empty `spritesBola`.
                int r = Random.Range(0, spritesBola.Length);
                bolaInstantiated.gameObject.GetComponent<SpriteRenderer>().sprite = spritesBola[r];
            }

            yield return new WaitForSeconds(1f);
        }
    }
}
