using UnityEngine;

/// <summary>
/// Marks AI cars inside the center trigger through CarAi.centerPos.
/// </summary>
public class CenterScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider car)
    {
        if (car.gameObject.tag == "Car")
        {
            // Assumes every object tagged "Car" has CarAi.
            car.GetComponent<CarAi>().centerPos = true;
        }
    }

    void OnTriggerExit(Collider car)
    {
        if (car.gameObject.tag == "Car")
        {
            car.GetComponent<CarAi>().centerPos = false;
        }
    }
}
