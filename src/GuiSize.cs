/*
 * Picks a GUI font size from the screen's longer side (width in landscape, otherwise height) and
 * sets windowSize to 2.5 times it, so a font size of 40 gives 100.
 */
using System;
using UnityEngine;
[Serializable]
public class GuiSize : MonoBehaviour
{
    public float fontSize;
    public float windowSize;
    bool horizontal;

    public virtual void Start()
    {
        if( Screen.width > Screen.height ) horizontal = true;
        if( horizontal )
        {
            // Above 1300 pixels the dpi decides: over 300 gives 60 and under 300 gives 50. At
            // exactly 300 dpi, fontSize keeps its current value.
            if( Screen.width > 1300 ) if( Screen.dpi > 300 ) fontSize = 60; else if( Screen.dpi < 300 ) fontSize = 50;
            if( Screen.width > 1000 && Screen.width <= 1300 ) fontSize = 50;
            if( Screen.width > 600 && Screen.width <= 1000 ) fontSize = 40;
            if( Screen.width > 0 && Screen.width <= 600 ) fontSize = 20;
        }
        else
        {
            if( Screen.height > 1300 ) if( Screen.dpi > 300 ) fontSize = 60; else if( Screen.dpi < 300 ) fontSize = 50;
            if( Screen.height > 1000 && Screen.height <= 1300 ) fontSize = 50;
            if( Screen.height > 600 && Screen.height <= 1000 ) fontSize = 40;
            if( Screen.height > 0 && Screen.height <= 600 ) fontSize = 20;
        }
        windowSize = fontSize * 2.5f;
    }
}
