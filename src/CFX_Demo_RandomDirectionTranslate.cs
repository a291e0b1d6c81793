/*
 * Moves the object every frame in a direction rolled once at start, and can add a constant gravity
 * drift.
 */
using UnityEngine;

public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour
{
    public float speed = 30f;
    public Vector3 baseDir = Vector3.zero;
    public Vector3 axis = Vector3.forward;
    public bool gravity = false;
    private Vector3 dir;

    void Start()
    {
        // Each component is drawn from 0 to 360 before normalizing, so every component is
        // non-negative. Scale by axis zeroes the masked components, and baseDir is added
        // afterwards, so dir need not be unit length.
        dir = new Vector3(Random.Range(0f, 360f), Random.Range(0f, 360f), Random.Range(0f, 360f)).normalized;

        dir.Scale(axis);
        dir += baseDir;
    }
	
    // Update is called once per frame
    void Update()
    {
        // Translate works in local space by default, so the path turns with the object. Gravity
        // adds a fixed Physics.gravity step per second rather than an accelerating fall.
        transform.Translate(dir * speed * Time.deltaTime);
        if (gravity)
            transform.Translate(Physics.gravity * Time.deltaTime);
    }
}
