/*
 * Prints one console message for each level event (load, start, failure, completion), and keeps no
 * state or other effect.
 */
using System.Diagnostics;
using UnityEngine;
using Debug=UnityEngine.Debug;

public class Level91 : MonoBehaviour {
    
    public void OnLevelLoad () {
        print ("Level91 Loaded");
    }
    
    public void OnLevelStart () {
        print ("Level91 Started");
    }
    
    public void OnLevelFailed () {
        print ("Level91 Failed");
    }
    
    public void OnLevelComplete () {
        print ("Level91 Completed");
    }
}
