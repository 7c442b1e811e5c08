/*
 * Spawns one block prefab at every spawn point each time the wave timer runs out, and shortens the
 * gap between waves as the shared score rises.
 */
using UnityEngine;

public class startblockdowen : MonoBehaviour
{
    public Transform[] spawnPoints;
    public GameObject blockprefab;
    public float timebtweenwave;
    public float timetospawn;

    // Update is called once per frame
    void Update()
    {
        // If timetospawn is left at 0, the first wave spawns on the first frame.
        if(Time.time >= timetospawn)
        {
            spawnblocks();
            // The next wave is scheduled before the interval is updated below, so a new gap
            // applies only after it.
            timetospawn = Time.time + timebtweenwave;
        }
        // Later tests overwrite earlier ones. Below 100 none run and the gap keeps its last value.
        // It is 20 s from 100 and 18 s at 250, falling to 6 s at 1550. For example, cscore 700
        // gives 12 s and 1100 gives 9 s.
        if(MagenetDoteUser.cscore >= 100)
        {
            timebtweenwave = 20f;
        }
        if(MagenetDoteUser.cscore >= 150)
        {
            timebtweenwave = 20f;
        }
        if(MagenetDoteUser.cscore >= 250)
        {
            timebtweenwave = 18f;
        }
        if(MagenetDoteUser.cscore >= 350)
        {
            timebtweenwave = 16f;
        }
        if(MagenetDoteUser.cscore >= 450)
        {
            timebtweenwave = 14f;
        }
        if(MagenetDoteUser.cscore >= 650)
        {
            timebtweenwave = 12f;
        }
        if(MagenetDoteUser.cscore >= 950)
        {
            timebtweenwave = 10f;
        }
        if(MagenetDoteUser.cscore >= 1050)
        {
            timebtweenwave = 9f;
        }
        if(MagenetDoteUser.cscore >= 1150)
        {
            timebtweenwave = 8f;
        }
        if(MagenetDoteUser.cscore >= 1350)
        {
            timebtweenwave = 7f;
        }
        if(MagenetDoteUser.cscore >= 1550)
        {
            timebtweenwave = 6f;
        }
    }

    void spawnblocks()
    {
        // An empty array spawns nothing, and each block is placed with no rotation.
        for (int i = 0; i < spawnPoints.Length; i++)
        {
            Instantiate(blockprefab, spawnPoints[i].position, Quaternion.identity);
        }
    }
}
