/*
 * Counts collected coins and draws a panel showing the total and a 2X label. The panel slides in
 * from the left while the runner's speed exceeds 7.5 and slides back out otherwise.
 */
using System;
using UnityEngine;
[Serializable]
public class money : MonoBehaviour
{
    public int lulz;
    public Texture gui;
    public GUIStyle TextStyle;
    public runner rCont;
    float wight;
    float wight2;
    public AudioSource sound;
    public GuiSize guiS;

    public money()
    {
        TextStyle = new GUIStyle();
        wight = -100;
    }

    public virtual void Start()
    {
        // The font size and panel width come from whatever values guiS holds when this runs.
        TextStyle.fontSize = (int)guiS.fontSize;
        StartMoney();
    }

    public virtual void StartMoney()
    {
        wight = -guiS.windowSize;
    }

    public virtual void GetLulz(int v)
    {
        if( enabled )
        {
            // Above speed 7.5 each pickup counts double, so a 1-coin pickup adds 2.
            if( rCont.speed > 7.5f ) lulz += v * 2; else lulz += v;
            sound.Play();
        }
    }

    public virtual void Update()
    {
        if( rCont.speed > 7.5f )
        {
            // The panel moves windowSize pixels per second, so a full slide takes one second
            // before it clamps at 0 or -windowSize.
            if( wight < 0 ) wight += Time.deltaTime * guiS.windowSize;
            if( wight > 0 ) wight = 0;
        }
        else
        {
            if( wight > -guiS.windowSize ) wight -= Time.deltaTime * guiS.windowSize;
            if( wight < -guiS.windowSize ) wight = -guiS.windowSize;
        }
        wight2 = wight + guiS.windowSize * 1.2f;
    }

    public virtual void OnGUI()
    {
        GUI.DrawTexture( new Rect( wight, 0, guiS.windowSize * 3, guiS.windowSize ), gui );
        GUI.Label( new Rect( wight2 - guiS.windowSize * 1.15f, 0, guiS.windowSize, guiS.windowSize ), "2X", TextStyle );
        GUI.Label( new Rect( wight2, 0, guiS.windowSize, guiS.windowSize ), string.Empty + lulz, TextStyle );
    }
}
