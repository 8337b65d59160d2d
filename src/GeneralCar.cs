/*
 * Moves a car along z toward a target point chosen by p and spins its first four children as
 * wheels. In Right it speeds up toward rightZ. Once it passes rightZ - 2, it locks GarageCamera
 * and destroys itself. In Middle it slows toward middleZ. Change is the call that switches p to
 * Right.
 */
using UnityEngine;

public class GeneralCar : MonoBehaviour
{
    public enum Pos
    {
        Right,
        Middle,
        Left
    }

    public float rightZ = 50f;

    public float leftZ = -50f;

    public float middleZ = 10f;

    public float whellSpeed = 14f;

    public float speed = 35f;

    public Pos p = Pos.Middle;

    /// <summary>
    /// Start refills this from the first four children, overwriting inspector values, so the object
    /// needs at least four children.
    /// </summary>
    public GameObject[] wheels = new GameObject[4];

    public void Change()
    {
        this.p = Pos.Right;
    }

    private void Start()
    {
        for (int i = 0; i < 4; i++)
        {
            Transform child = transform.GetChild(i);
            this.wheels[i] = child.gameObject;
        }
    }

    /// <summary>
    /// While positive, wheel spin drops 4.5 and speed 11.5 per second; speed 35 reaches 0 in about
    /// three seconds, and Update's clamp stops it going negative.
    /// </summary>
    private void Slowing()
    {
        if (this.whellSpeed > 0f)
        {
            this.whellSpeed -= 4.5f * Time.deltaTime;
        }
        if (this.speed > 0f)
        {
            this.speed -= 11.5f * Time.deltaTime;
        }
    }

    /// <summary>
    /// Both values rise while below 55, but Update clamps them back to 50 the next frame.
    /// </summary>
    private void Speeding()
    {
        if (this.whellSpeed < 55f)
        {
            this.whellSpeed += 9f * Time.deltaTime;
        }
        if (this.speed < 55f)
        {
            this.speed += 16f * Time.deltaTime;
        }
    }

    private void Update()
    {
        this.speed = Mathf.Clamp(this.speed, 0f, 50f);
        this.whellSpeed = Mathf.Clamp(this.whellSpeed, 0f, 50f);
        // Rotate takes degrees per frame, not scaled by deltaTime, so the spin rate depends on
        // frame rate.
        this.wheels[0].transform.Rotate(this.whellSpeed, 0f, 0f);
        this.wheels[1].transform.Rotate(this.whellSpeed, 0f, 0f);
        this.wheels[2].transform.Rotate(this.whellSpeed, 0f, 0f);
        this.wheels[3].transform.Rotate(this.whellSpeed, 0f, 0f);
        // With rightZ at 50, this fires once z exceeds 48. It runs before the switch, so the car
        // is normally removed before it reaches rightZ.
        if (transform.position.z > this.rightZ - 2f)
        {
            GarageCamera.locked = true;
            Destroy(gameObject);
        }
        switch (this.p)
        {
            case Pos.Right:
                {
                    if (transform.position.z > this.rightZ)
                    {
                        // Each frame moves speed * deltaTime toward rightZ; at speed 50 and 0.02 s
                        // per frame, that is one unit.
                        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - this.speed * Time.deltaTime);
                    }
                    if (transform.position.z < this.rightZ)
                    {
                        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + this.speed * Time.deltaTime);
                    }
                    this.Speeding();
                    break;
                }
            case Pos.Middle:
                {
                    if (transform.position.z > this.middleZ)
                    {
                        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - this.speed * Time.deltaTime);
                    }
                    if (transform.position.z < this.middleZ)
                    {
                        // As Slowing brings speed toward 0, the steps shrink, so the car comes to
                        // rest near middleZ.
                        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + this.speed * Time.deltaTime);
                    }
                    this.Slowing();
                    break;
                }
        }
    }
}
