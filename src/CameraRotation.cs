/*
 * Turns this object each frame to face its target, which can be the Player-tagged object found
 * once in Start or the main camera.
 */
using UnityEngine;

[System.Serializable]
public class CameraRotation :  MonoBehaviour {
    public  GameObject target;
    public bool FindPlayer;
    public bool CameraRotate;
    private  Vector3 relativePos;
    private  Quaternion  rotation;
    public void Start () {
        if (FindPlayer){
        target = GameObject.FindWithTag("Player");
        }
    }
    public void Update () {
        if (CameraRotate && Camera.main != null){
        // Reassigned every frame, so the main camera overrides the Player target while
        // CameraRotate is on.
        target = Camera.main.gameObject;
        }
        if (target != null){
            relativePos = target.transform.position - transform.position;
            rotation = Quaternion.LookRotation(relativePos);
            transform.rotation = rotation;
            }
    }
    public void Main () {
    }
}
