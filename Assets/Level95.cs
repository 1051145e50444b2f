/*
 * Prints one console message for each level event (load, start, failure, completion), and keeps no
 * state or other effect.
 */
using System.Diagnostics;
using UnityEngine;
using Debug=UnityEngine.Debug;

public class Level95 : MonoBehaviour {
    
    public void OnLevelLoad () {
        print ("Level95 Loaded");
    }
    
    public void OnLevelStart () {
        print ("Level95 Started");
    }
    
    public void OnLevelFailed () {
        print ("Level95 Failed");
    }
    
    public void OnLevelComplete () {
        print ("Level95 Completed");
    }
}
