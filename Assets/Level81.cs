/*
 * Prints one console message for each level event (load, start, failure, completion), and keeps no
 * state or other effect.
 */
using System.Diagnostics;
using UnityEngine;
using Debug=UnityEngine.Debug;

public class Level81 : MonoBehaviour {
    
    public void OnLevelLoad () {
        print ("Level81 Loaded");
    }
    
    public void OnLevelStart () {
        print ("Level81 Started");
    }
    
    public void OnLevelFailed () {
        print ("Level81 Failed");
    }
    
    public void OnLevelComplete () {
        print ("Level81 Completed");
    }
}
