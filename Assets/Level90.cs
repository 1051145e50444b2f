/*
 * Prints one console message for each level event (load, start, failure, completion), and keeps no
 * state or other effect.
 */
using System.Diagnostics;
using UnityEngine;
using Debug=UnityEngine.Debug;

public class Level90 : MonoBehaviour {
    
    public void OnLevelLoad () {
        print ("Level90 Loaded");
    }
    
    public void OnLevelStart () {
        print ("Level90 Started");
    }
    
    public void OnLevelFailed () {
        print ("Level90 Failed");
    }
    
    public void OnLevelComplete () {
        print ("Level90 Completed");
    }
}
