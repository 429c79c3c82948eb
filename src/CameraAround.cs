/*
 * Orbits this object around the target on the world up axis. While canMoveCamera is set, a
 * one-finger swipe sets a per-frame angle and eases the main camera's field of view to 50.
 * Otherwise the angle eases toward a slow automatic spin and the field of view returns to 60.
 */
using UnityEngine;

public class CameraAround : MonoBehaviour
{
    public Transform target;
    public bool canMoveCamera;

    private float x;
    private float y;
    public float speed = 5.0F;

    void Update()
    {
        if (Input.touchCount == 1 && canMoveCamera)
        {
            Touch touch1 = Input.GetTouch(0);
            Touch touch = Input.GetTouch(0);
            switch (touch.phase)
            {
                case TouchPhase.Moved:
                    // A swipe of 10 pixels clamps to 2, and times speed 5 gives a target of 10
                    // degrees per frame.
                    x = Mathf.Lerp(x, Mathf.Clamp(touch1.deltaPosition.x, -2f, 2f) * speed, Time.deltaTime * 5f);
                    Camera.main.fieldOfView = Mathf.Clamp(Camera.main.fieldOfView, 50f, 60f);
                    Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 50, Time.deltaTime * 3f);
                    break;
            }
        }
        else
        {
            x = Mathf.Lerp(x, speed * Time.deltaTime, Time.deltaTime * 5f);
            Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 60f, Time.deltaTime * 3f);
        }
        transform.RotateAround(target.position, Vector3.up, x);
    }

    /// <summary>
    /// canMoveOn and canMoveOff only toggle the flag that Update checks before reading touches.
    /// </summary>
    public void canMoveOn()
    {
        canMoveCamera = true;
    }

    public void canMoveOff()
    {
        canMoveCamera = false;
    }
}
