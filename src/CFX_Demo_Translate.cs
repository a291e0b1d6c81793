/*
 * Gives the object a random local orientation once, masked per axis by rotation. It then moves the
 * object every frame along axis in its own space, so the random turn decides where it travels.
 */
using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour {

    public float speed = 30f;
    public Vector3 axis = Vector3.forward;
    public Vector3 rotation = Vector3.forward;
    public bool gravity = false;
    private Vector3 dir;

    void Start() {
        dir = new Vector3(Random.Range(0f, 360f), Random.Range(0f, 360f), Random.Range(0f, 360f));
        dir.Scale(rotation);
        transform.localEulerAngles = dir;
    }

    // Update is called once per frame
    void Update() {
        transform.Translate(axis * speed * Time.deltaTime, Space.Self);
    }
}
