/*
 * Tracks a car's health, lowers it on hard collisions, and turns the loss into effects and a body
 * tint. Awake sets health and a strength divisor from stored settings. OnCollisionEnter subtracts
 * relative impact speed over strength when this car is judged the one hit. FixedUpdate then plays
 * smoke, swaps an AI car for its wreck or passes the player's death to the GameController, and
 * tints the material between red and green.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarHealth : MonoBehaviour
{
    private float damage;
    private float strength = 1f;
    public float carHealth = 100f;
    public ParticleSystem blackSmoke;
    public ParticleSystem whiteSmoke;
    public ParticleSystem expolison;
    public GameObject destroyedCarPrefab;
    public GameObject crashPrefab;
    public GameObject crashtirePopPrefab;
    [SerializeField] private Slider healthBar;
    [SerializeField] private Slider healthBar1;
    [SerializeField] private Slider healthBar2;
    [SerializeField] private Slider armorBar;
    [SerializeField] private Slider armorBar2;
    [SerializeField] private Slider armorBar3;
    public Transform frontPoint;
    public Material mat;
    /// <summary>
    /// This field hides the inherited Object.name, so the checks in Awake compare the value set on
    /// this component, not the GameObject's name.
    /// </summary>
    public string name;

    private float multiplier = 1f;
    private bool explosionBool = true;

    private bool canInstantiate = true;

    private GameController gameController;

    private void Awake()
    {
        // Integer division: a stored 149 gives 2, so strength becomes 1 + 2/300, about 1.0067, and
        // a higher strength divides away more damage.
        var STR = PlayerPrefs.GetInt("STRslider") / 50;
        var ARMOR = PlayerPrefs.GetInt("armorSlider");
        gameController = FindObjectOfType<GameController>();

        // With Enemy set to 6, other cars get strength 1; otherwise their damage is divided by
        // 1.25.
        if (PlayerPrefs.GetInt("Enemy") == 6)
        {
            if (name == "Player")
            {
                carHealth = 127 + ARMOR;
                strength = ((float) STR / 300 + 1);
            }
            else
            {
                carHealth = 127;
                strength = 1f;
            }
        }
        else
        {
            if (name == "Player")
            {
                carHealth = 127 + ARMOR;
                strength = ((float) STR / 300 + 1);
            }
            else
            {
                carHealth = 127;
                strength = 1.25f;
            }
        }

        // Mode 1 multiplies the health found so far by five, so 127 becomes 635.
        if (PlayerPrefs.GetInt("Mode") == 1)
        {
            carHealth = carHealth * 5f;
        }
    }

    // Update is called once per frame
    private void FixedUpdate()
    {
        // canInstantiate makes the white smoke start only once, on the first step with health
        // below 100.
        if (carHealth < 100 && canInstantiate)
        {
            
            whiteSmoke.Play();
            canInstantiate = false;
        }

        // This branch runs on every physics step while health stays at or below zero;
        // explosionBool keeps the player's explosion to a single spawn across those steps.
        if (carHealth <= 0)
        {
            blackSmoke.Play();
            whiteSmoke.Stop();
            // A CarAi component marks an AI car, which is replaced by the destroyed prefab at the
            // same position and rotation.
            if (GetComponent<CarAi>() != null)
            {
                var targetTransform = gameObject.transform;
                var clone = Instantiate(destroyedCarPrefab, targetTransform.position,
                    targetTransform.rotation) as GameObject;

                Destroy(gameObject);
            }
            else
            {

                    if (gameController.lastChance)
                    {
                        gameController.LastChance();
                    }
                    else
                    {
                        if (explosionBool)
                        {
                            Instantiate(expolison, transform.position, Quaternion.identity);
                            explosionBool = false;
                        }
                        gameController.GameOver();
                    }
            }
        }

        if ((Object) mat != null)
        {
            // Red is (255 - 2h)/255 and green is 2h/255: at h 100 that gives about 0.22 red and
            // 0.78 green, and fully green at 127.5.
            mat.SetColor("_Color",
                new Color((255 - carHealth * 2) / 255, (carHealth * 2) / 255, 0));
        }
    }

    private void OnCollisionEnter(Collision target)
    {
        var contactPoint = target.contacts[0];

        // Bumping a wreck makes an AI car look for a new target.
        if (target.gameObject.tag == "DestroyedCar" && GetComponent<CarAi>() != null)
        {
            GetComponent<CarAi>().FindEnemy();
        }

        // This needs a rigidbody on the other collider and a non-kinematic one here; then either
        // body moving faster than 1.5, against anything but a Pack, counts as a crash.
        if ((Object) contactPoint.otherCollider.attachedRigidbody != null &&
            !contactPoint.thisCollider.attachedRigidbody.isKinematic)
        {
            if (contactPoint.otherCollider.attachedRigidbody.velocity.magnitude > 1.5f &&
                target.gameObject.tag != "Pack"
                || contactPoint.thisCollider.attachedRigidbody.velocity.magnitude > 1.5f &&
                target.gameObject.tag != "Pack")
            {
                if (target.gameObject.tag == "DestroyedCar")
                {
                    return;
                }

                var crash = Instantiate(crashPrefab, contactPoint.point, Quaternion.identity) as GameObject;
                Destroy(crash, 1f);

                // The tire-pop effect needs a scaled impact over 15; with strength 1.25 that means
                // a relative speed over 18.75.
                if (target.relativeVelocity.magnitude / strength > 15)
                {
                    var crashtire = Instantiate(crashtirePopPrefab, contactPoint.point, Quaternion.identity) as GameObject;
                    Destroy(crashtire, 1f);
                }

                var playerFrontPosition = frontPoint.position;
                var enemyFrontPosition = target.gameObject.GetComponent<CarHealth>().frontPoint.transform.position;
                //таранит
                var distanceP = Vector3.Distance(contactPoint.point, playerFrontPosition);
                var distanceE = Vector3.Distance(contactPoint.point, enemyFrontPosition);
                //масса
                float massE = contactPoint.otherCollider.attachedRigidbody.mass / 1000;
                float massP = contactPoint.thisCollider.attachedRigidbody.mass / 1000;

                if (massE - massP > 0)
                {
                    multiplier = 1 + (massE - massP);
                }
                else
                {
                    multiplier = 1;
                }

                if (target.relativeVelocity.magnitude > 5)
                {
                    // Impacts over a relative speed of 5 hurt this car when both fronts are within
                    // 0.8 of the contact, as in a head-on hit, or when this car's front is at
                    // least as far from the contact as the other's, so the rammer is spared. For
                    // example, speed 20 with strength 1.25 costs 16 health.
                    if (distanceP < 0.8f && distanceE < 0.8f)
                    {
                        carHealth -= target.relativeVelocity.magnitude / strength;
                    }
                    else
                    {
                        if (distanceP >= distanceE)
                        {
                            carHealth -= target.relativeVelocity.magnitude / strength;
                        }
                    }
                }
            }
        }
    }
}
