/*
 * When a Player-tagged collider enters the trigger, the chest plays its chest animation, shows the
 * reward coins and plays its sound. When that collider leaves, it plays chestClouse, hides the
 * coins and replays the sound.
 */
using System;
using UnityEngine;
[Serializable]
public class chest : MonoBehaviour
{
    public GameObject RewardCoins;
    public AudioClip sound;

    public virtual void OnTriggerEnter( Collider other )
    {
        if( other.collider.CompareTag( "Player" ) )
        {
            animation.Play( "chest" );
            RewardCoins.SetActive( true );
            audio.Play();
        }
    }

    public virtual void OnTriggerExit( Collider other )
    {
        if( other.collider.CompareTag( "Player" ) )
        {
            animation.Play( "chestClouse" );
            RewardCoins.SetActive( false );
            audio.Play();
        }
    }
}
