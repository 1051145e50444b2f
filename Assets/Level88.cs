/*
 * Prints one console message for each level event (load, start, failure, completion), and keeps no
 * state or other effect.
 */
using System.Diagnostics;
using UnityEngine;
using Debug=UnityEngine.Debug;

public class Level88 : MonoBehaviour {
    
    public void OnLevelLoad () {
        print ("Level88 Loaded");
    }
    
    public void OnLevelStart () {
        print ("Level88 Started");
    }
    
    public void OnLevelFailed () {
        print ("Level88 Failed");
    }
    
    public void OnLevelComplete () {
        print ("Level88 Completed");
    }
}
