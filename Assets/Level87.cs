/*
 * Prints one console message for each level event (load, start, failure, completion), and keeps no
 * state or other effect.
 */
using System.Diagnostics;
using UnityEngine;
using Debug=UnityEngine.Debug;

public class Level87 : MonoBehaviour {
    
    public void OnLevelLoad () {
        print ("Level87 Loaded");
    }
    
    public void OnLevelStart () {
        print ("Level87 Started");
    }
    
    public void OnLevelFailed () {
        print ("Level87 Failed");
    }
    
    public void OnLevelComplete () {
        print ("Level87 Completed");
    }
}
