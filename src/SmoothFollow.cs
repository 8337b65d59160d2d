/*
 * Keeps the camera behind the GameManager car, easing its yaw and height toward the car's with
 * deltaTime-scaled lerps. Each frame it starts from x = 0 at the car's y and z, steps back
 * distance units along the eased heading, and then applies the eased height.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : MonoBehaviour
{
    public Transform target;

    public float distance = 6f;

    public float height = 9f;

    public float heightDamping = 2f;

    public float rotationDamping = 3f;

    private void Start()
    {
        this.target = GameManager.CarController.transform;
    }

    private void LateUpdate()
    {
        // Unity's object test also catches a destroyed target, such as a removed car.
        if (!this.target)
        {
            return;
        }
        float targetAngle = this.target.eulerAngles.y;
        float targetHeight = this.target.position.y + this.height;
        float currentAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;
        // The lerp fraction is rotationDamping * deltaTime; 3 at 0.02 s per frame closes 6% of the
        // angle gap.
        currentAngle = Mathf.LerpAngle(currentAngle, targetAngle, this.rotationDamping * Time.deltaTime);
        currentHeight = Mathf.Lerp(currentHeight, targetHeight, this.heightDamping * Time.deltaTime);
        Quaternion rotation = Quaternion.Euler(0f, currentAngle, 0f);
        // x starts from 0 rather than the car's x, so the camera tracks only the car's z and
        // heading.
        transform.position = new Vector3(0f, this.target.position.y, this.target.position.z);
        transform.position -= rotation * Vector3.forward * this.distance;
        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
    }
}
