/*
 * Prints one console message for each level event (load, start, failure, completion), and keeps no
 * state or other effect.
 */
using System.Diagnostics;
using UnityEngine;
using Debug=UnityEngine.Debug;

public class Level85 : MonoBehaviour {
    
    public void OnLevelLoad () {
        print ("Level85 Loaded");
    }
    
    public void OnLevelStart () {
        print ("Level85 Started");
    }
    
    public void OnLevelFailed () {
        print ("Level85 Failed");
    }
    
    public void OnLevelComplete () {
        print ("Level85 Completed");
    }
}
