/*
 * Prints one console message for each level event (load, start, failure, completion), and keeps no
 * state or other effect.
 */
using System.Diagnostics;
using UnityEngine;
using Debug=UnityEngine.Debug;

public class Level93 : MonoBehaviour {
    
    public void OnLevelLoad () {
        print ("Level93 Loaded");
    }

    public void OnLevelStart () {
        print ("Level93 Started");
    }
    
    public void OnLevelFailed () {
        print ("Level93 Failed");
    }
    
    public void OnLevelComplete () {
        print ("Level93 Completed");
    }
}
