/*
 * Each frame, turns the object about the z axis so its x axis points along the Rigidbody2D's
 * velocity.
 */
using UnityEngine;

public class EffectRotateToVelocity : MonoBehaviour
{
    public Rigidbody2D myRigidbody2D;

    private float angle;

    void Update()
    {
        Vector2 velocity = myRigidbody2D.velocity;
        angle = Mathf.Atan2(velocity.y, velocity.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
    }
}
