/*
 * Makes any AI car entering this trigger pick a new target through FindEnemy.
 */
using UnityEngine;

public class FindEnemytrigger : MonoBehaviour
{
    void OnTriggerEnter(Collider target)
    {
        if (target.gameObject.tag == "Car" && target.GetComponent<CarAi>() != null)
        {
            target.GetComponent<CarAi>().FindEnemy();
        }
    }
}
