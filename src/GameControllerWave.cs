/*
 * Spawns the hazard prefab in endless waves after startWait: each wave places hazardCount copies
 * spawnWait apart, then waits waveWait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class GameControllerWave : MonoBehaviour

{


    public GameObject hazard;
    public Vector3 spawnValues;
    public int hazardCount;
    public float spawnWait;
    public float startWait;
    public float waveWait;

    void Start()
    {



        StartCoroutine(SpawnWaves());
    }

    IEnumerator SpawnWaves()
    {

        yield return new WaitForSeconds(startWait);

        while (true)
        {
            for (int i = 0; i < hazardCount; i++)
            {
                // X is random between -spawnValues.x and spawnValues.x; y and z are fixed, so with
                // x=6 the copies land along a line from -6 to 6.
                Vector3 spawnPosition = new Vector3(Random.Range(-spawnValues.x, spawnValues.x), spawnValues.y, spawnValues.z);


                Quaternion spawnRotation = Quaternion.identity;
                Instantiate(hazard, spawnPosition, spawnRotation);
                yield return new WaitForSeconds(spawnWait);

            }
            yield return new WaitForSeconds(waveWait);

        }
    }



}
