using System;
using UnityEngine;
[Serializable]
public class GameTimeGroup
{
    public string name;
    public Material sky;
    public Color c;
}

[Serializable]
public class GameTime : MonoBehaviour
{
    public Texture logoBlack;
    public GameTimeGroup[] gameTimeGroup;
    public int hour;
    public int num;
    public int customNum;
    public runner runner;

    public GameTime()
    {
        customNum = -1;
    }

    public virtual void Start()
    {
        // A customNum of 0 or less (the default is -1) picks the slot from the local clock: 6–9
        // gives 1, 9–18 gives 2, 18–22 gives 3, and the rest gives 4.
        if( customNum <= 0 )
        {
            hour = DateTime.Now.Hour;
            if( hour >= 6 && hour < 9 ) num = 1; else if( hour >= 9 && hour < 18 ) num = 2; else if( hour >= 18 && hour < 22 ) num = 3; else if( hour >= 22 || hour < 6 ) num = 4;
        }
        else num = customNum;
        // num is 1-based, so gameTimeGroup needs at least num entries.
        RenderSettings.fogColor = gameTimeGroup[ num - 1 ].c;
        RenderSettings.skybox = gameTimeGroup[ num - 1 ].sky;
        Debug.Log( gameTimeGroup[ num - 1 ].name );
        // The two daytime slots switch the runner to the black logo.
        if( num == 1 || num == 2 ) runner.logo = logoBlack;
    }
}
