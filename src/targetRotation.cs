/*
 * Turns the object to face target each frame, either with an iTween look tween lasting 1 s or by
 * snapping to the direction vector. Nothing happens without a target.
 */
using System;
using UnityEngine;
[Serializable]
public class targetRotation : MonoBehaviour
{
    public Transform target;
    public bool smoothRotation;

    public targetRotation()
    {
        smoothRotation = true;
    }

    public virtual void Update()
    {
        if( target != null )
            if( smoothRotation ) iTween.LookTo( gameObject, target.transform.position, 1 ); else
            {
                Vector3 dir = target.position - transform.position;
                Quaternion dirQ = Quaternion.LookRotation( dir );
                transform.rotation = dirQ;
            }
    }
}
