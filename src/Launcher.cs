/*
 * Unity component that drives start-up. Awake reports the launch and starts crash reporting when
 * logging is off. Start prepares the screen, cache, directories and UI, then enters the first
 * LaunchState. Update runs that state machine each frame.
 */
using UnityEngine;
using CrasheyeLib;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

public class Launcher : MonoBehaviour
{
    LaunchState state;
    
    void Awake () 
    {   
        Statistics.Launch();

        CApplication.HideSplash();

        if(!CApplication.EnableLog())
        {
            BuglyUnity.Instance.InitBuglySDK();
        }
    }

	void Start () 
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        Caching.CleanCache();

        CDirectory.Init();

        ClauncherWindow.CreateLauncherUI();

        StartLaunch();
	}
    
    void StartLaunch()
    {
        state = LaunchState.Create();
	    state.Enter();
    }

    LaunchState  s; 
    void Update() 
    {
        if (state == null) 
        {
            return;
        }

        // A paused state neither updates nor transitions.
        if (state.pause)
        {
            return;
        }

        // When a next state is returned, the current state exits before the next one enters. The
        // new state's Update first runs on the following frame.
        if ((s = state.CheckTransition()) != null) 
        {
            state.Exit();
            s.Enter();
            state = s;
        } 
		else 
		{
            state.Update();
        }
    }
    
    void OnDestroy() 
    {    
        if (state != null) 
        {
            state.Exit();   
        }
    }
}
