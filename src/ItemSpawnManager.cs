/*
 * Spawns a random pack from packs at a random packSpawns point, running a check at most once every
 * intensity seconds of level time.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class ItemSpawnManager : MonoBehaviour
{

    public GameObject[] packs;
    public Transform[] packSpawns;

    float time;
    public int intensity = 10;

    void FixedUpdate()
    {
        float rValue = UnityEngine.Random.value;

        // When a check is due, about one roll in ten spawns a pack, and either result pushes the
        // next check out by intensity seconds.
        if (time < Time.timeSinceLevelLoad)
        {
            if (rValue > .9f)
            {

                int spawnPoint = UnityEngine.Random.Range(0, packSpawns.Length);
                int pack = UnityEngine.Random.Range(0, packs.Length);


                GameObject go = Instantiate(packs[pack], packSpawns[spawnPoint].position, Quaternion.identity) as GameObject;

                time = Time.timeSinceLevelLoad + intensity;

            }
            else
            {

                time = Time.timeSinceLevelLoad + intensity;

            }
        }
    }
}
