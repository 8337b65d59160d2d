/*
 * Turns touches into gas and brake input for the car controller that GameManager provides. A touch
 * on the right half of the screen counts as gas and one on the left half as brake. Update also
 * tilts the two pedal transforms toward a pressed or released angle. Once the car state is
 * CRASHED, Update destroys this object.
 */
using UnityEngine;

public class GasBrakeManager : MonoBehaviour
{
    private CarController carController;

    public Transform gasTransform;

    public Transform brakeTransform;

    private Vector3 _gasRotation;

    private Vector3 _brakeRotation;

    private void Start()
    {
        // The controller may still be null here, so Update re-reads it from GameManager while it
        // stays null.
        this.carController = GameManager.CarController;
        this._gasRotation = new Vector3(0f, 0f, 0f);
        this._brakeRotation = new Vector3(0f, 0f, 0f);
    }

    private void OnGasDown()
    {
        this._gasRotation = new Vector3(20f, 0f, 0f);
        this.carController.SetGas(true);
        this.carController.SetBrake(false);
    }

    private void OnBrakeDown()
    {
        this._brakeRotation = new Vector3(20f, 0f, 0f);
        this.carController.SetBrake(true);
        this.carController.SetGas(false);
    }

    private void Update()
    {
        if (GameManager.CarState == CarState.CRASHED)
        {
            // Destroy takes effect after this frame's updates, so the rest of this Update still
            // runs once.
            Destroy(gameObject);
        }
        if (this.carController == null)
        {
            this.carController = GameManager.CarController;
        }
        // Slerp by a fixed 0.1 per frame, not scaled by deltaTime, closes 10% of the remaining
        // angle each frame.
        this.gasTransform.localRotation = Quaternion.Slerp(this.gasTransform.localRotation, Quaternion.Euler(this._gasRotation), 0.1f);
        this.brakeTransform.localRotation = Quaternion.Slerp(this.brakeTransform.localRotation, Quaternion.Euler(this._brakeRotation), 0.1f);
        // Only touches that are neither ended nor canceled count; with none, both pedals are
        // released.
        int activeTouches = 0;
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase != TouchPhase.Canceled && touch.phase != TouchPhase.Ended)
            {
                activeTouches++;
            }
        }
        if (activeTouches == 0)
        {
            this.OnGasUp();
            this.OnBrakeUp();
        }
        else
        {
            bool gasPressed = false;
            bool brakePressed = false;
            // This loop reads every touch, ended ones included. A touch exactly at Screen.width /
            // 2 counts as neither; with an integer width of 1081, the split is at 540.
            foreach (Touch touch in Input.touches)
            {
                Vector2 position = touch.position;
                if (position.x > Screen.width / 2)
                {
                    gasPressed = true;
                }
                if (position.x < Screen.width / 2)
                {
                    brakePressed = true;
                }
            }
            if (gasPressed)
            {
                this.OnGasDown();
            }
            else
            {
                this.OnGasUp();
            }
            // With both halves touched, OnGasDown runs first, and then OnBrakeDown sets gas back
            // to false, so the brake wins.
            if (brakePressed)
            {
                this.OnBrakeDown();
            }
            else
            {
                this.OnBrakeUp();
            }
        }
    }

    private void OnBrakeUp()
    {
        this._brakeRotation = new Vector3(0f, 0f, 0f);
        this.carController.SetBrake(false);
    }

    private void OnGasUp()
    {
        this._gasRotation = new Vector3(0f, 0f, 0f);
        this.carController.SetGas(false);
    }
}
