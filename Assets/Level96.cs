/*
 * Prints one console message for each level event (load, start, failure, completion), and keeps no
 * state or other effect.
 */
using System.Diagnostics;
using UnityEngine;
using Debug=UnityEngine.Debug;

public class Level96 : MonoBehaviour {
    
    public void OnLevelLoad () {
        print ("Level96 Loaded");
    }
    
    public void OnLevelStart () {
        print ("Level96 Started");
    }
    
    public void OnLevelFailed () {
        print ("Level96 Failed");
    }
    
    public void OnLevelComplete () {
        print ("Level96 Completed");
    }
}
