/*
 * Prints one console message for each level event (load, start, failure, completion), and keeps no
 * state or other effect.
 */
using System.Diagnostics;
using UnityEngine;
using Debug=UnityEngine.Debug;

public class Level89 : MonoBehaviour {
    
    public void OnLevelLoad () {
        print ("Level89 Loaded");
    }
    
    public void OnLevelStart () {
        print ("Level89 Started");
    }
    
    public void OnLevelFailed () {
        print ("Level89 Failed");
    }
    
    public void OnLevelComplete () {
        print ("Level89 Completed");
    }
}
