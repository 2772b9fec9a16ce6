/*
 * Spawns one coin prefab a unit above this object each frame until lulzNumber reaches zero, so a
 * value of 5 yields five coins over five frames.
 */
using System;
using UnityEngine;
[Serializable]
public class instanteMoney : MonoBehaviour
{
    public GameObject CoinPrefab;
    public int lulzNumber;

    public virtual void Update()
    {
        if( lulzNumber > 0 )
        {
            Instantiate( CoinPrefab, new Vector3( transform.position.x, transform.position.y + 1, transform.position.z ), Quaternion.identity );
            lulzNumber--;
        }
    }
}
