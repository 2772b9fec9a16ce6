using UnityEngine;

[System.Serializable]
public class CameraRotation :  MonoBehaviour {
    public  GameObject target;
    public bool FindPlayer;
    public bool CameraRotate;
    private  Vector3 relativePos;
    private  Quaternion  rotation;
    public void Start () {
        bool flag = true;
        if (FindPlayer == flag){
        target = GameObject.FindWithTag("Player");
        }
    }
    public void Update () {
        bool flag = true;
        // When set, the camera overrides any player found in Start, every frame.
        if (this.CameraRotate == flag && Camera.main != null){
        target = Camera.main.gameObject;
        }
        if (target != null){
            relativePos = target.transform.position - transform.position;
            // LookRotation logs a warning and yields identity when the target sits at this
            // position, since relativePos is then zero.
            rotation = Quaternion.LookRotation(relativePos);
            transform.rotation = rotation;
            }
    }
    public void Main () {
    }
}
