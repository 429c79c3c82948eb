using UnityEngine;

namespace EVP
{
    /// <summary>
    /// Drives the player's VehicleController from the CanvasController buttons: left and right
    /// steer, forward and back throttle, and the handbrake button brakes. With accelerationControl
    /// the steering comes from tilting the device instead.
    /// </summary>
    public class MobileInput : MonoBehaviour
    {
        public bool accelerationControl;

        private CanvasController canvasController;
        private VehicleController vehicle;

        private void Start()
        {
            canvasController = FindObjectOfType<CanvasController>();
            vehicle = GetComponent<VehicleController>();
        }

        private void FixedUpdate()
        {
            if (accelerationControl)
            {
                vehicle.steerInput = Mathf.Clamp(Input.acceleration.x * 2f, -1f, 1f);
            }
            else
            {
                vehicle.steerInput = (canvasController.moveRight ? 1f : 0f) - (canvasController.moveLeft ? 1f : 0f);
            }
            vehicle.throttleInput = (canvasController.moveForward ? 1f : 0f) - (canvasController.moveBack ? 1f : 0f);
            vehicle.handbrakeInput = canvasController.handBrake ? 1f : 0f;

            // The Immobiliser button only sets the flag, so it is cleared here once the car is back
            // on its wheels with the same heading.
            if (canvasController.ignitionKeyPressed)
            {
                transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y, 0);
                canvasController.ignitionKeyPressed = false;
            }
        }
    }
}
