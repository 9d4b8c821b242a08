/*
 * Rocks the object about Z as a sine of time, up to amplitudeRotation degrees; when inactive, it
 * snaps back to zero rotation.
 */
using UnityEngine;

public class UIShakeElement : MonoBehaviour
{
    public float speed = 1;
    public float amplitudeRotation = 45;
    public bool isActive = true;
    float phase;

    void Start()
    {
        // A random phase keeps several shaking icons from moving in step.
        phase = Random.Range(0f, 3.14f);
    }

    void Update()
    {
        if (isActive)
        {
            Vector3 angles = transform.eulerAngles;
            angles.z = amplitudeRotation*Mathf.Sin((Time.time + phase) * speed);
            transform.eulerAngles = angles;
        }else
        {
            if (transform.localEulerAngles.z != 0)
            {
                transform.localEulerAngles = new Vector3();
            }
        }
    }
}
