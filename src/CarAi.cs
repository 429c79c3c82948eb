/*
 * Steers an AI car at a target object, turning the target's angle and side into steer and throttle
 * goals that the inputs ease toward. FindEnemy picks another Car-tagged object or the Player, with
 * odds set by the stored difficulty. The target is also re-picked after five seconds close to it,
 * and one second after Start aims the car at the Center object. A car upside down for five seconds
 * is flagged for reset, and one stuck slow for five seconds is moved across the origin, one car at
 * a time through the GameController's shared respawn flag.
 */
using EVP;
using UnityEngine;

public class CarAi : MonoBehaviour
{
    public VehicleController target;

    public float steerInput;
    public float motorInput;
    public float brakeInput;
    public float gearInput;
    public float handbrakeInput;
    public bool backToCenter;

    public bool m_doResetVehicle;

    private float steerInterval = 2.0f;
    private float steerIntervalMargin = 2.0f;
    private float steerSpeed = 4.0f;
    private float steerStraightRandom = 0.4f;

    private float throttleInterval = 2.0f;
    private float throttleIntervalMargin = 1.0f;
    private float throttleSpeed = 3.0f;
    private float throttleForwardRandom = 0.8f;
    private float throttleReverseRandom = 0.60f;

    private float m_targetSteer;
    private float m_nextSteerTime;

    private float m_targetThrottle = 1f;
    private float m_targetBrake;
    private float m_targetGear;
    private float m_nextThrottleTime;

    private AiCarInput carInput;
    private GameObject[] cars;

    [SerializeField] private GameObject enemy;
    private GameObject player;
    private GameObject center;
    public bool centerPos;

    private Vector3 enemyPos;

    private int carsnum;
    private Rigidbody myRigidbody;

    private float findtime;
    private float upTime;

    private GameController gameController;

    private int diff;
    private int mode;

    /// <summary>
    /// Deadline for the respawn check; it starts at one second so the first check can fire shortly
    /// after load.
    /// </summary>
    private float time = 1f;

    private void Awake()
    {
        if (PlayerPrefs.GetInt("Mode") == 0)
        {
            mode = 0;
        }
        else
        {
            mode = 1;
        }

        if (PlayerPrefs.GetInt("Diff", 1) == 1)
        {
            diff = 1;
        }
        else if (PlayerPrefs.GetInt("Diff", 1) == 2)
        {
            diff = 2;
        }
        else if (PlayerPrefs.GetInt("Diff", 1) == 3)
        {
            diff = 3;
        }

        cars = GameObject.FindGameObjectsWithTag("Car");
        target = GetComponent<VehicleController>();
        gameController = FindObjectOfType<GameController>();
    }

    // Start is called before the first frame update
    private void Start()
    {
        carInput = GetComponent<AiCarInput>();
        player = GameObject.FindGameObjectWithTag("Player");
        myRigidbody = GetComponent<Rigidbody>();
        center = GameObject.FindGameObjectWithTag("Center");
        SetCenterForEnemy();
    }

    // Update is called once per frame
    private void Update()
    {
        if (enemy == null && cars.Length != 0)
        {
            FindEnemy();
        }

        var myPos = transform.position;

        enemyPos = enemy.transform.position;

        var zPos = transform.position;
        var LPos = enemy.transform.position;
        var toOther = LPos - zPos;
        var forward = transform.transform.forward;
        var right = transform.transform.right;
        // The angle runs from 0 to 180 degrees, so over 90 means the target is behind; the dot of
        // right with the direction is near 1 for a target on the right and near -1 on the left,
        // and becomes the steer goal.
        var ret = Vector3.Angle(forward, toOther);
        var sideOfPlayer = Vector3.Dot(right.normalized, toOther.normalized);
        var distance1 = Vector3.Distance(enemyPos, myPos);
        // findtime keeps moving five seconds ahead while the target is 5 units away or more, so a
        // new target is picked only after five unbroken seconds close to the current one.
        if (distance1 < 5)
        {
            if (findtime < Time.timeSinceLevelLoad)
            {
                FindEnemy();
            }
        }
        else
        {
            findtime = Time.timeSinceLevelLoad + 5;
        }

        if (mode == 0)
        {
            // In mode 0 a fast car whose target is behind it (angle over 90°) turns hard at low
            // throttle; otherwise it drives at full throttle and steers by the side dot product
            // (-1..1).
            if (myRigidbody.velocity.magnitude > 5 && ret > 90)
            {
                m_targetSteer = -1;
                m_targetThrottle = 0.2f;
            }
            else
            {
                handbrakeInput = 0;
                m_targetThrottle = 1;
                m_targetSteer = sideOfPlayer;
            }
        }
        else
        {
            // Mode 1 turns back whenever the target is behind, whatever the speed, and at lower
            // throttle.
            if (ret > 90)
            {
                m_targetSteer = -1;
                m_targetThrottle = 0.1f;
            }
            else
            {
                handbrakeInput = 0;
                m_targetThrottle = 1;
                m_targetSteer = sideOfPlayer;
            }
        }

        // Steering easing and the flip check below run only once Time.time passes
        // m_nextThrottleTime.
        if (Time.time > m_nextThrottleTime)
        {
            var throttleForward = throttleForwardRandom;

            var currentSpeed = GetComponent<Rigidbody>().velocity.magnitude;

            // A car at rest with no brake and not already in reverse, more than a second after
            // load, picks a new gear and throttle.
            if (currentSpeed < 0.1f && m_targetBrake < 0.001f && m_targetGear != -1 &&
                Time.timeSinceLevelLoad > 1f)
            {
                throttleForward = 0.0f;
                if (Random.value < throttleForward)
                {
                    m_targetGear = 1;
                    m_targetThrottle = 1;
                    m_targetBrake = 0;
                }
                else
                {
                    m_targetGear = -1;
                    m_targetBrake = 0;
                    m_targetThrottle = -1;
                }

                // The next decision comes 2 s later, plus or minus a random 1 s, so between 1 and
                // 3 s.
                m_nextThrottleTime = Time.time + throttleInterval +
                                     Random.Range(-throttleIntervalMargin, throttleIntervalMargin);
            }

            // MoveTowards caps each frame's change: at 4 per second and 60 fps, steer moves about
            // 0.067 per frame, so going from -1 to 1 takes half a second.
            steerInput = Mathf.MoveTowards(steerInput, m_targetSteer, steerSpeed * Time.deltaTime);
            motorInput = Mathf.MoveTowards(motorInput, m_targetThrottle, throttleSpeed * Time.deltaTime);

            brakeInput = m_targetBrake;
            gearInput = m_targetGear;

            handbrakeInput = handbrakeInput;

            // A negative dot of the car's up with world up means it is upside down; upTime records
            // when that began and is cleared once the car is upright.
            var dot = Vector3.Dot(transform.up, Vector3.up);
            if (dot < 0 && upTime == 0)
            {
                upTime = Time.time;
            }

            if (dot >= 0)
            {
                upTime = 0;
            }

            // After five seconds upside down, the car is stopped, flagged for reset, and the timer
            // restarts.
            if (dot < 0 && Time.time - upTime > 5)
            {
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
                m_doResetVehicle = true;
                upTime = 0;
            }
        }

        //отправка назад
        if (myRigidbody.velocity.magnitude < 2 && m_targetSteer <= 0 &&
            gameController.respawn == false && carInput.isActive == true)
        {
            // respawn is set before the move, so other cars sharing the GameController skip this
            // block until ResetRespawn clears it a second later.
            if (time < Time.timeSinceLevelLoad)
            {
                gameController.respawn = true;
                Vector3 localRotation = transform.localEulerAngles;
                Vector3 pos = myRigidbody.position;
                // Negating x and z mirrors the car across the vertical axis through the origin:
                // (10, 0, -4) becomes (-10, 0, 4). The car is also lifted 1.6 up and its heading
                // turned 180 degrees.
                var localPosition = new Vector3(-pos.x, pos.y, -pos.z);
                myRigidbody.MoveRotation(Quaternion.Euler(0, localRotation.y - 180, 0));
                myRigidbody.MovePosition(localPosition + Vector3.up * 1.6f);
                myRigidbody.velocity = Vector3.zero;
                myRigidbody.angularVelocity = Vector3.zero;
                FindEnemy();
                Invoke(nameof(ResetRespawn), 1);
            }
        }
        else
        {
            time = Time.timeSinceLevelLoad + 5;
        }
    }

    /// <summary>
    /// Refreshes the Car list and draws an index from 0 up to the number of cars plus an extra 1, 4
    /// or 6 by difficulty; any index past the list selects the Player. With 3 cars the Player is
    /// picked 1 in 4 times on diff 1, 4 in 7 on diff 2 and 6 in 9 on diff 3. If the draw lands on
    /// this car, it draws again.
    /// </summary>
    public void FindEnemy()
    {
        if (diff == 1)
        {
            cars = GameObject.FindGameObjectsWithTag("Car");
            var randomEnemy = Random.Range(0, cars.Length + 1);
            if (randomEnemy < cars.Length)
            {
                enemy = cars[randomEnemy];
            }
            else
            {
                enemy = player;
            }

            if (enemy == gameObject)
            {
                FindEnemy();
            }
        }
        else if (diff == 2)
        {
            cars = GameObject.FindGameObjectsWithTag("Car");
            var randomEnemy = Random.Range(0, cars.Length + 4);

            if (randomEnemy < cars.Length)
            {
                enemy = cars[randomEnemy];
            }
            else
            {
                enemy = player;
            }

            if (enemy == gameObject)
            {
                FindEnemy();
            }
        }
        else if (diff == 3)
        {
            cars = GameObject.FindGameObjectsWithTag("Car");
            var randomEnemy = Random.Range(0, cars.Length + 6);

            if (randomEnemy < cars.Length)
            {
                enemy = cars[randomEnemy];
            }
            else
            {
                enemy = player;
            }

            if (enemy == gameObject)
            {
                FindEnemy();
            }
        }
    }

    /// <summary>
    /// Random.Range with int bounds excludes the top, so this is a coin flip between keeping the
    /// target and aiming at the Pack-tagged object.
    /// </summary>
    public void WhoCanGrabPack()
    {
        var randomEnemy = Random.Range(0, 2);
        if (randomEnemy == 1)
        {
            FindPacks();
        }
    }

    private void FindPacks()
    {
        var packs = GameObject.FindGameObjectWithTag("Pack");
        enemy = packs;
    }

    public void SetCenterForEnemy()
    {
        enemy = center;
        Invoke(nameof(FindEnemy), 1);
    }

    /// <summary>
    /// Called by Invoke one second after a respawn, so the next car may respawn.
    /// </summary>
    private void ResetRespawn()
    {
        gameController.respawn = false;
    }
}
