/*
 * A coin: when a Player-tagged collider enters its trigger, it adds coins to that object's money
 * component and destroys itself. DragInMagnet tweens it toward a transform over 0.5 s.
 */
using System;
using UnityEngine;
[Serializable]
public class CoinPickup : MonoBehaviour
{
    public int coins;

    public CoinPickup()
    {
        coins = 1;
    }

    public virtual void OnTriggerEnter( Collider other )
    {
        if( other.collider.CompareTag( "Player" ) && other.gameObject != null )
        {
            ( ( money )other.GetComponent( typeof( money ) ) ).GetLulz( coins );
            Destroy( gameObject );
        }
    }

    public virtual void DragInMagnet(Transform v)
    {
        iTween.MoveTo( gameObject, v.position, 0.5f );
    }
}
