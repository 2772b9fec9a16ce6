/*
 * Tracks hit points for a body object and handles its regeneration and death. Damage and Headshot
 * lower hp and set damageStatus to 1, while DamageEnemy sets it to 0. Update regenerates 1 hp per
 * second while hp is below the starting value. At 0 or less, Update spawns the dead prefab at the
 * body's pose, destroys the body and disables the component. WantedSend notifies a tagged
 * controller: on death only when the last hit had status 1, and always on DubstepDamage.
 */
using System;
using UnityEngine;
[Serializable]
public class DamageReceiver : MonoBehaviour
{
    public float hp;
    public bool hpShow;
    public GameObject body;
    public GameObject dead;
    public GameObject DubstepDead;
    public GameObject MissionController;
    public int damageStatus;
    public bool controllerSendMessage;
    public string controllerMessage;
    public float StartHp;
    public float currentTime;
    bool shock;
    public string messageHimself;
    public string contTag;

    public DamageReceiver()
    {
        hp = 100f;
        hpShow = true;
        contTag = "MissionController";
    }

    public virtual void Start()
    {
        // The starting hp is the regeneration ceiling that Update checks.
        StartHp = hp;
    }

    public virtual void Headshot(float d)
    {
        Damage( d );
    }

    public virtual void Damage(float d)
    {
        if( enabled )
        {
            hp -= d;
            damageStatus = 1;
        }
    }

    public virtual void DamageEnemy(float d)
    {
        if( enabled )
        {
            hp -= d;
            damageStatus = 0;
        }
    }

    public virtual void DubstepDamage(float d)
    {
        if( enabled )
        {
            if( DubstepDead != null ) Instantiate( DubstepDead, body.transform.position, body.transform.rotation ); else Instantiate( dead, body.transform.position, body.transform.rotation );
            WantedSend();
            Destroy( body );
        }
    }

    public virtual void Update()
    {
        if( hp < StartHp )
        {
            currentTime += Time.deltaTime;
            // Time accumulates while hurt; for example, after 1.02 s hp goes from 40 to 41 and the
            // counter restarts.
            if( currentTime > 1 )
            {
                hp += 1;
                currentTime = 0;
            }
        }
        if( hp <= 0 )
        {
            Instantiate( dead, body.transform.position, body.transform.rotation );
            if( messageHimself != string.Empty ) SendMessage( messageHimself );
            if( damageStatus == 1 ) WantedSend();
            Destroy( body );
            // Disabling stops Update and makes the damage methods ignore further calls.
            enabled = false;
        }
    }

    public virtual void WantedSend()
    {
        if( controllerSendMessage )
        {
            MissionController = GameObject.FindWithTag( contTag );
            MissionController.SendMessage( controllerMessage, 0, SendMessageOptions.DontRequireReceiver );
        }
    }
}
