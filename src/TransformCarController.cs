/*
 * Moves the car's transform directly on each Move call, keeping speed between MinSpeed and
 * TopSpeed; a destroyed car no longer moves.
 */
using System;
using UnityEngine;

// Drives the car by moving its transform, with no physics.
public class TransformCarController : MonoBehaviour
{
    private const float TopSpeed = 0.6f;
    private const float Acceleration = 0.01f;
    private const float SteeringRate = 0.1f;

    public float MinSpeed = 0.2f;
    public float velo;
    public float health = 100f;
    public bool isDestroyed;
    public GameObject centerFrontSpark, rightFrontSpark, leftFrontSpark;

    private void Awake()
    {
        velo = MinSpeed;
    }

    public void Move(float h, float v)
    {
        if (isDestroyed)
        {
            return;
        }

        // With v = 1 at 0.595, speed would reach 0.605 and is capped at 0.6; with v = -1 at 0.2 it
        // stays at MinSpeed.
        velo = Math.Max(MinSpeed, Math.Min(TopSpeed, velo + v*Acceleration));
        transform.position = new Vector3(transform.position.x + h*SteeringRate, 0, transform.position.z + velo);
    }
}
