/*
 * Prints one console message for each level event (load, start, failure, completion), and keeps no
 * state or other effect.
 */
using System.Diagnostics;
using UnityEngine;
using Debug=UnityEngine.Debug;

public class Level80 : MonoBehaviour {
    
    public void OnLevelLoad () {
        print ("Level80 Loaded");
    }
    
    public void OnLevelStart () {
        print ("Level80 Started");
    }
    
    public void OnLevelFailed () {
        print ("Level80 Failed");
    }
    
    public void OnLevelComplete () {
        print ("Level80 Completed");
    }
}
