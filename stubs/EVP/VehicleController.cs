// Stand-in for the vehicle-physics package's car controller (not the package's code): each fixed
// step it turns the car by the steering and pushes its Rigidbody along its heading by throttle x
// maxDriveForce / mass, against a drag that grows with the square of the speed; brake and
// handbrake slow it.
using UnityEngine;

namespace EVP
{
    public class VehicleController : MonoBehaviour
    {
        private const float TurnRate = 100f;
        private const float Drag = 0.125f;
        private const float BrakeRate = 30f;
        private const float HandbrakeRate = 15f;

        public float maxDriveForce = 60000f;
        public float steerInput;
        public float throttleInput;
        public float brakeInput;
        public float handbrakeInput;

        private void FixedUpdate()
        {
            var body = GetComponent<Rigidbody>();
            var dt = Time.deltaTime;
            var speed = Vector3.Dot(body.velocity, transform.forward);
            // Wheels under throttle turn the car even against a wall.
            var motion = speed + Mathf.Clamp(throttleInput, -1f, 1f) * 2f;
            var grip = Mathf.Clamp(System.Math.Abs(motion) / 4f, 0f, 1f) * System.Math.Sign(motion);
            transform.rotation = Quaternion.AngleAxis(Mathf.Clamp(steerInput, -1f, 1f) * TurnRate * grip * dt, Vector3.up) *
                                 transform.rotation;
            speed += Mathf.Clamp(throttleInput, -1f, 1f) * maxDriveForce / body.mass * dt;
            speed -= speed * System.Math.Abs(speed) * Drag * dt;
            speed = Mathf.MoveTowards(speed, 0f, (brakeInput * BrakeRate + handbrakeInput * HandbrakeRate) * dt);
            var forward = transform.forward;
            forward.y = 0;
            body.velocity = forward.normalized * speed + Vector3.up * body.velocity.y;
        }
    }
}
