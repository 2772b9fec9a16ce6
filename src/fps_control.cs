/*
 * Moves the object along the world x and z axes by a fixed step on each physics update. Only the
 * sign of the Horizontal and Vertical input axes matters.
 */
using System;
using UnityEngine;
[Serializable]
public class fps_control : MonoBehaviour
{
    public float speed;
    public float[] PlayerPos;
    public float horizontal;
    public float vertical;

    public virtual void Start()
    {
    }

    public virtual void FixedUpdate()
    {
        // PlayerPos needs at least two elements. Index 0 holds x and index 1 holds z, both read
        // before any move this step.
        PlayerPos[ 0 ] = gameObject.transform.position.x;
        PlayerPos[ 1 ] = gameObject.transform.position.z;
        horizontal = Input.GetAxis( "Horizontal" );
        vertical = Input.GetAxis( "Vertical" );
        // Axis magnitude is ignored, so with speed 0.1 and 50 physics steps per second the object
        // moves 5 units per second on each pressed axis.
        if( horizontal > 0 )
        {
            Vector3 rightPosition = gameObject.transform.position;
            rightPosition.x = PlayerPos[ 0 ] + speed;
            gameObject.transform.position = rightPosition;
        }
        if( horizontal < 0 )
        {
            Vector3 leftPosition = gameObject.transform.position;
            leftPosition.x = PlayerPos[ 0 ] - speed;
            gameObject.transform.position = leftPosition;
        }
        if( vertical > 0 )
        {
            Vector3 forwardPosition = gameObject.transform.position;
            forwardPosition.z = PlayerPos[ 1 ] + speed;
            gameObject.transform.position = forwardPosition;
        }
        if( vertical < 0 )
        {
            Vector3 backPosition = gameObject.transform.position;
            backPosition.z = PlayerPos[ 1 ] - speed;
            gameObject.transform.position = backPosition;
        }
    }
}
