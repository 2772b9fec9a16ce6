/*
 * Moves the camera between its starting local pose and an alternate local pose (pos, rot) using
 * iTween tweens. Start records the starting local position and Euler angles. CamPos(false) tweens
 * to the alternate pose in 0.3 s and arms a 3.5 s timer; Update counts the timer down and then
 * glides the camera back over 2 s. CamPos(true) returns at once and clears the timer, and right is
 * true whenever the start pose is the target.
 */
using System;
using UnityEngine;
[Serializable]
public class CameraRotate : MonoBehaviour
{
    public Vector3 pos;
    public Vector3 rot;
    Vector3 startPos;
    Vector3 startRot;
    float currentTime;
    public bool right;

    public CameraRotate()
    {
        right = true;
    }

    public virtual void Start()
    {
        startPos = transform.localPosition;
        startRot = transform.localEulerAngles;
    }

    public virtual void Update()
    {
        if( currentTime > 0 ) currentTime -= Time.deltaTime;
        // Only a timer that drops below zero triggers the return, so the 2 s glide runs once per
        // CamPos(false).
        if( currentTime < 0 )
        {
            currentTime = 0;
            right = true;
            iTween.MoveTo( gameObject, iTween.Hash( "position", startPos, "islocal", true, "time", 2 ) );
            iTween.RotateTo( gameObject, iTween.Hash( "rotation", startRot, "islocal", true, "time", 2 ) );
        }
    }

    public virtual void CamPos(bool r)
    {
        if( r )
        {
            iTween.MoveTo( gameObject, iTween.Hash( "position", startPos, "islocal", true, "time", 0.3f ) );
            iTween.RotateTo( gameObject, iTween.Hash( "rotation", startRot, "islocal", true, "time", 0.3f ) );
            currentTime = 0;
            right = true;
        }
        else
        {
            iTween.MoveTo( gameObject, iTween.Hash( "position", pos, "islocal", true, "time", 0.3f ) );
            iTween.RotateTo( gameObject, iTween.Hash( "rotation", rot, "islocal", true, "time", 0.3f ) );
            currentTime = 3.5f;
            right = false;
        }
    }
}
