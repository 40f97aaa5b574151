/*
 * Reads player input every frame and hands it to the TransformCarController in FixedUpdate, while
 * keeping three environment transforms placed along the car's z position. A collision with an
 * object whose collider name contains "Car" or "Side" takes health away in tiers set by the
 * current speed, and plays a vibration and the crash sound; "Car" hits also show sparks. For one
 * second after a "Car" hit, isHit forces velocity to MinSpeed. Zero health marks the car destroyed
 * in modes 1 and 2.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof (TransformCarController))]
public class CarUserControl : MonoBehaviour
{
    private TransformCarController car; // the car controller we want to use

    public Transform envStartPivot;
    public Transform carsSpawnPoint;
    public Transform envEndPivot;
    private Rigidbody coll;
    public GameObject gameEnd;
    private bool isHit;
    private AudioSource[] sources;
    private AudioSource crashSound;

    private float h;
    private float v;

    private void Awake()
    {
        // get the car controller
        car = GetComponent<TransformCarController>();
    }

    private void Start()
    {
        sources = GetComponents<AudioSource>();
        // The crash sound is the second AudioSource on this object, so there must be at least two.
        crashSound = sources[1];
    }

    private void Update()
    {
        // These pivots keep x and y at 0 and follow the car's z: 5 units behind, and 90 and 190
        // units ahead.
        envStartPivot.position = new Vector3(0, 0,
                                             transform.position.z - 5f);
        carsSpawnPoint.position = new Vector3(0, 0,
                                              transform.position.z + 90f);
        envEndPivot.position = new Vector3(0, 0,
                                           transform.position.z + 190f);

        // Steering mode 2 reads a different horizontal axis; the vertical axis is the same in
        // every mode.
        if (Shared.Instance.Steeringmode == 2)
        {
            h = CrossPlatformInput.GetAxis("Horizontal1");
            v = CrossPlatformInput.GetAxis("Vertical");
        }
        else
        {
            h = CrossPlatformInput.GetAxis("Horizontal");
            v = CrossPlatformInput.GetAxis("Vertical");
        }
    }


    private void FixedUpdate()
    {
        // Velocity is set to MinSpeed before Move, on every physics step until StopHitEffect
        // clears the flag.
        if (isHit)
        {
            car.velo = car.MinSpeed;
        }

        // An exact check for 0 works because the damage code stops health at 0.
        if (car.health == 0f)
        {
            if (Shared.Instance.mode == 1 || Shared.Instance.mode == 2)
            {
                car.isDestroyed = true;
            }
        }

        // pass the input to the car!
        car.Move(h, v);

        Debug.Log("car velo:" + (int) (car.velo*209));
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.collider.name.Contains("Car"))
        {
            if (col.collider.tag.Contains("CarsOp"))
            {
                car.isDestroyed = true;
                Debug.Log("destroyed");
            }
            isHit = true;
            Invoke("StopHitEffect", 1f);

            // Damage depends on the scaled speed, with strict thresholds: a speed of 80 deals 20,
            // 81 deals 60, and 121 deals 100.
            int damage = 20;

            if ((int) (car.velo*209) > 120)
            {
                damage = 100;
            }
            else if ((int) (car.velo*209) > 80)
            {
                damage = 60;
            }

            // Health never goes below 0: with health 50 and damage 60, health becomes 0.
            car.health = car.health > damage ? car.health - damage : 0f;

            // The spark goes to the center if the other object is more than 2.7 ahead in z.
            // Otherwise it goes right if the object is more than 1 to the right in x, and left if
            // not.
            if (col.gameObject.transform.position.z - transform.position.z > 2.7f)
            {
                car.centerFrontSpark.SetActive(true);
                Invoke("StopCenterSpark", 0.5f);
            }
            else if (col.gameObject.transform.position.x - transform.position.x > 1)
            {
                car.rightFrontSpark.SetActive(true);
                Invoke("StopRightSpark", 0.5f);
            }
            else
            {
                car.leftFrontSpark.SetActive(true);
                Invoke("StopLeftSpark", 0.5f);
            }

            // The coroutine and the Invoke targets are started by their names as strings, so
            // renaming those methods breaks these calls.
            StartCoroutine("Vibrate");
        }

        // Side hits use the same speed thresholds with lighter damage: 10, 20 or 40. A collider
        // whose name contains both "Car" and "Side" takes both amounts.
        if (col.collider.name.Contains("Side"))
        {
            int damage = 10;

            if ((int) (car.velo*209) > 120)
            {
                damage = 40;
            }
            else if ((int) (car.velo*209) > 80)
            {
                damage = 20;
            }

            car.health = car.health > damage ? car.health - damage : 0f;
            StartCoroutine("Vibrate");
        }
    }

    public IEnumerator Vibrate()
    {
        Handheld.Vibrate();
        crashSound.Play();
        yield return null;
    }

    void OnCollisionExit(Collision col)
    {
        // Only the side sparks are turned off here; the center spark waits for its 0.5 second
        // timer.
        if (col.collider.name.Contains("Car"))
        {
            StopRightSpark();
            StopLeftSpark();
        }
    }

    public void StopRightSpark()
    {
        car.rightFrontSpark.SetActive(false);
    }

    public void StopLeftSpark()
    {
        car.leftFrontSpark.SetActive(false);
    }

    public void StopCenterSpark()
    {
        car.centerFrontSpark.SetActive(false);
    }

    public void StopHitEffect()
    {
        isHit = false;
    }
}
