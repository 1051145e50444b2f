/*
 * Prints one console message for each level event (load, start, failure, completion), and keeps no
 * state or other effect.
 */
using System.Diagnostics;
using UnityEngine;
using Debug=UnityEngine.Debug;

public class Level92 : MonoBehaviour {
    
    public void OnLevelLoad () {
        print ("Level92 Loaded");
    }
    
    public void OnLevelStart () {
        print ("Level92 Started");
    }
    
    public void OnLevelFailed () {
        print ("Level92 Failed");
    }
    
    public void OnLevelComplete () {
        print ("Level92 Completed");
    }
}
