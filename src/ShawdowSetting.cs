/*
 * Sets this light's shadows from the saved Shadow preference: 0 or unset gives none, and 1 gives
 * hard shadows.
 */
using System;
using UnityEngine;
[Serializable]
public class ShawdowSetting : MonoBehaviour
{
    public virtual void Start()
    {
        if( PlayerPrefs.GetInt( "Shadow" ) == 0 ) light.shadows = LightShadows.None; else if( PlayerPrefs.GetInt( "Shadow" ) == 1 ) light.shadows = LightShadows.Hard;
    }
}
