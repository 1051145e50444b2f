/*
 * Prints one console message for each level event (load, start, failure, completion), and keeps no
 * state or other effect.
 */
using System.Diagnostics;
using UnityEngine;
using Debug=UnityEngine.Debug;

public class Level99 : MonoBehaviour {
    
    public void OnLevelLoad () {
        print ("Level99 Loaded");
    }
    
    public void OnLevelStart () {
        print ("Level99 Started");
    }
    
    public void OnLevelFailed () {
        print ("Level99 Failed");
    }
    
    public void OnLevelComplete () {
        print ("Level99 Completed");
    }
}
