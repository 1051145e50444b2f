/*
 * Prints one console message for each level event (load, start, failure, completion), and keeps no
 * state or other effect.
 */
using System.Diagnostics;
using UnityEngine;
using Debug=UnityEngine.Debug;

public class Level98 : MonoBehaviour {
    
    public void OnLevelLoad () {
        print ("Level98 Loaded");
    }
    
    public void OnLevelStart () {
        print ("Level98 Started");
    }
    
    public void OnLevelFailed () {
        print ("Level98 Failed");
    }
    
    public void OnLevelComplete () {
        print ("Level98 Completed");
    }
}
