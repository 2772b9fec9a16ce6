/*
 * Holds lamp timing settings and, at Start, stores the Player-tagged object in Anon.
 */
using System;
using UnityEngine;
[Serializable]
public class Lamps : MonoBehaviour
{
    public float[] lampTime;
    public float anonDistance;
    public float[] randomDifference;
    public GameObject Anon;

    public virtual void Start()
    {
        Anon = GameObject.FindWithTag( "Player" );
    }
}
