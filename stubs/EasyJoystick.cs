// Stand-in for the EasyJoystick asset-store control: its drag direction is the host's touch input
// (length at most 1). Rotate turns a transform whose local up is its front toward that direction;
// MoveInput moves it along the direction.
using System;
using UnityEngine;

public class EasyJoystick : MonoBehaviour
{
    public Vector2 direction;

    public void Rotate(Transform t, float speed)
    {
        if (direction.magnitude > 0f)
        {
            float angle = (float)(Math.Atan2(-direction.x, direction.y) * 180.0 / Math.PI);
            t.rotation = Quaternion.Slerp(t.rotation, Quaternion.Euler(0f, 0f, angle), speed * Time.deltaTime);
        }
    }

    public void MoveInput(Transform t, float speed)
    {
        t.position = t.position + (Vector3)(direction * (speed * Time.deltaTime));
    }
}
