/*
 * Prints one console message for each level event (load, start, failure, completion), and keeps no
 * state or other effect.
 */
using System.Diagnostics;
using UnityEngine;
using Debug=UnityEngine.Debug;

public class Level97 : MonoBehaviour {
    
    public void OnLevelLoad () {
        print ("Level97 Loaded");
    }
    
    public void OnLevelStart () {
        print ("Level97 Started");
    }
    
    public void OnLevelFailed () {
        print ("Level97 Failed");
    }
    
    public void OnLevelComplete () {
        print ("Level97 Completed");
    }
}
