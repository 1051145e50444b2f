/*
 * Prints one console message for each level event (load, start, failure, completion), and keeps no
 * state or other effect.
 */
using System.Diagnostics;
using UnityEngine;
using Debug=UnityEngine.Debug;

public class Level94 : MonoBehaviour {
    
    public void OnLevelLoad () {
        print ("Level94 Loaded");
    }
    
    public void OnLevelStart () {
        print ("Level94 Started");
    }
    
    public void OnLevelFailed () {
        print ("Level94 Failed");
    }
    
    public void OnLevelComplete () {
        print ("Level94 Completed");
    }
}
