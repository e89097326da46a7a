/*
 * Spawns traffic cars or coins in waves at this object's position from one coroutine started in
 * Start. After startWait seconds it spawns countPerWave objects, waiting spawnWait divided by
 * PlayerMover.speed between each, then waits waveWait before the next wave. It stops once
 * PlayerMover.crashed is set. Sprites come from GameConstructor.Instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Instantiator : MonoBehaviour
{
    public GameObject coinPrefab;
    public GameObject trafficCarPrefab;
    public TypeMoverObject typeMoverObject = TypeMoverObject.TrafficCar;

    public float startWait = 2;
    public float spawnWait = 3;
    public float waveWait = 4;
    public float countPerWave = 5;

    void Start()
    {
        StartCoroutine(SpawnWaves());
    }

    IEnumerator SpawnWaves()
    {
        yield return new WaitForSeconds(startWait);

        while (!PlayerMover.crashed)
        {
            for (int i = 0; i < countPerWave; i++)
            {
                // Checked inside the wave too, so a crash partway through a wave stops spawning at
                // once.
                if (PlayerMover.crashed) break;
                if (typeMoverObject == TypeMoverObject.TrafficCar)
                {
                    GameObject carTraffic = Instantiate(trafficCarPrefab, transform.position, Quaternion.identity);
                    carTraffic.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
                    carTraffic.GetComponent<SpriteRenderer>().sprite = CyneVik.GameConstructor.GameConstructor.Instance.trafficCars[Random.Range(0, CyneVik.GameConstructor.GameConstructor.Instance.trafficCars.Length)];
                    // A collider is added only when the prefab has none. The added box is shrunk
                    // by 0.5 by 0.7 from its auto-fitted size and made a trigger.
                    if (!carTraffic.GetComponent<BoxCollider2D>())
                    {
                        BoxCollider2D newCollider = carTraffic.AddComponent<BoxCollider2D>();
                        newCollider.size = new Vector2(newCollider.size.x - 0.5f, newCollider.size.y - 0.7f);
                        newCollider.isTrigger = true;
                    }
                }
                else
                {
                    GameObject coin = Instantiate(coinPrefab, transform.position, Quaternion.identity);
                    coin.GetComponent<SpriteRenderer>().sprite = CyneVik.GameConstructor.GameConstructor.Instance.coinSprite;
                    if (!coin.GetComponent<CircleCollider2D>())
                    {
                        CircleCollider2D newCollider = coin.AddComponent<CircleCollider2D>();
                        newCollider.isTrigger = true;
                        newCollider.radius = 0.645f;
                    }
                }
                // Higher speed shortens the gap: spawnWait 3 at speed 2 waits 1.5 seconds.
                yield return new WaitForSeconds(spawnWait / PlayerMover.speed);
            }

            yield return new WaitForSeconds(waveWait);
        }
    }
}
