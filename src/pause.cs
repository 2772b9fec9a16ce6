/*
 * Pauses and resumes the game through a GUI driven by the runner's state. While r.game is set and
 * speed is positive, OnGUI shows either a pause button or a menu with Continue, Exit and a sound
 * toggle. Escape also pauses. PauseFunction freezes time and mutes audio, saving the prior volume
 * in cashedAudio, then restores both on resume. The sound toggle works by rewriting cashedAudio
 * before it is restored.
 */
using System;
using UnityEngine;
[Serializable]
public class pause : MonoBehaviour
{
    public bool paused;
    public runner r;
    public GUISkin[] skin;
    public GuiSize guiS;
    public Texture window;
    float cashedAudio;

    public virtual void Start()
    {
        // Menu buttons use skin 0 and the pause button uses skin 1, both scaled from the shared
        // font size.
        skin[ 0 ].button.fontSize = (int)( guiS.fontSize * 1.55f );
        skin[ 1 ].button.fontSize = (int)( guiS.fontSize * 1.2f );
    }

    public virtual void Update()
    {
        // Escape only pauses, and only while the game runs unpaused at positive speed.
        if( r.game && r.speed > 0 && !paused && Input.GetKeyDown( KeyCode.Escape ) )
        {
            paused = true;
            PauseFunction();
        }
    }

    public virtual void OnGUI()
    {
        if( r.game && r.speed > 0 )
            if( paused )
            {
                GUI.skin = skin[ 0 ];
                // Buttons are half the screen height wide and centred horizontally. On a 1920x1080
                // screen, Continue sits at (690, 270) with size 540x270, and Exit sits directly
                // below at y 540.
                if( GUI.Button( new Rect( Screen.width / 2 - Screen.height / 4, Screen.height / 2 - Screen.height / 4, Screen.height / 2, Screen.height / 4 ), "Continue" ) )
                {
                    paused = false;
                    PauseFunction();
                }
                if( GUI.Button( new Rect( Screen.width / 2 - Screen.height / 4, Screen.height / 2, Screen.height / 2, Screen.height / 4 ), "Exit" ) ) Application.Quit();
                // A cached volume of 0 or less shows Sound OFF. Pressing it sets the cached volume
                // to 1, so resuming restores full volume, and it also saves the volume preference.
                if( cashedAudio <= 0 )
                {
                    if( GUI.Button( new Rect( Screen.width / 3, Screen.height * 0.775f, Screen.width / 3, Screen.height / 8 ), "Sound OFF" ) )
                    {
                        cashedAudio = 1;
                        PlayerPrefs.SetFloat( "volume", 1 );
                    }
                }
                else
                {
                    if( GUI.Button( new Rect( Screen.width / 4, Screen.height * 0.775f, Screen.width / 2, Screen.height / 8 ), "Sound ON" ) )
                    {
                        cashedAudio = 0;
                        PlayerPrefs.SetFloat( "volume", 0 );
                    }
                }
            }
            else
            {
                GUI.skin = skin[ 1 ];
                // The backdrop spans x from 0 to windowSize, behind the pause button.
                GUI.DrawTexture( new Rect( guiS.windowSize, guiS.windowSize * 1.05f, -guiS.windowSize, guiS.windowSize ), window );
                if( GUI.Button( new Rect( 0, guiS.windowSize * 1.05f, guiS.windowSize, guiS.windowSize ), "||" ) )
                {
                    paused = true;
                    PauseFunction();
                }
            }
    }

    public virtual void PauseFunction()
    {
        if( paused )
        {
            cashedAudio = AudioListener.volume;
            AudioListener.volume = 0;
            Time.timeScale = 0;
        }
        else
        {
            AudioListener.volume = cashedAudio;
            Time.timeScale = 1;
            paused = false;
        }
    }
}
