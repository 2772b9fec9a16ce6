/*
 * Relays a trigger contact as a message. When a collider tagged colTag enters, it sends message
 * with num to that collider, or to cont if colSend is off, and then optionally destroys itself.
 */
using System;
using UnityEngine;
[Serializable]
public class triggerEnter : MonoBehaviour
{
    public string colTag;
    public GameObject cont;
    public string contTag;
    public string message;
    public int num;
    public bool colSend;
    public bool destroy;

    public triggerEnter()
    {
        contTag = "GameController";
    }

    public virtual void Start()
    {
        // If cont is unassigned, Start looks it up once by contTag.
        if( cont == null && contTag != string.Empty ) cont = GameObject.FindWithTag( contTag );
    }

    public virtual void Update()
    {
    }

    public virtual void OnTriggerEnter( Collider other )
    {
        if( other.collider.CompareTag( colTag ) )
        {
            if( colSend ) other.SendMessage( message, num ); else cont.SendMessage( message, num );
            if( destroy ) Destroy( gameObject );
        }
    }
}
