/*
 * Spins the object around the world up axis at 60 degrees per second.
 */
using System;
using UnityEngine;
[Serializable]
public class rotateAround : MonoBehaviour
{
    public virtual void Update()
    {
        transform.RotateAround( transform.position, Vector3.up, 60 * Time.deltaTime );
    }
}
