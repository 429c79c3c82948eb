using UnityEngine;

namespace EVP
{
    /// <summary>
    /// Hands CarAi's inputs to the car's VehicleController each physics step while active, and puts
    /// the car back on its wheels when CarAi asks for a reset.
    /// </summary>
    public class AiCarInput : MonoBehaviour
    {
        public bool isActive = true;

        private CarAi carAi;
        private VehicleController vehicle;

        private void Awake()
        {
            carAi = GetComponent<CarAi>();
            vehicle = GetComponent<VehicleController>();
        }

        private void FixedUpdate()
        {
            if (!isActive)
            {
                return;
            }

            vehicle.steerInput = carAi.steerInput;
            vehicle.throttleInput = carAi.motorInput;
            vehicle.brakeInput = carAi.brakeInput;
            vehicle.handbrakeInput = carAi.handbrakeInput;

            // CarAi raises the flag after 5 seconds upside down; the car is set upright with the
            // same heading.
            if (carAi.m_doResetVehicle)
            {
                transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y, 0);
                carAi.m_doResetVehicle = false;
            }
        }
    }
}
