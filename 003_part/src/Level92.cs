using System.Diagnostics;
using UnityEngine;
using Debug=UnityEngine.Debug;

public class Level92 : MonoBehaviour {
    
    public void OnLevelLoad () {
        print ("Level119 Loaded");
    }
    
    public void OnLevelStart () {
        print ("Level119 Started");
    }
    
    public void OnLevelFailed () {
        print ("Level119 Failed");
    }
    
    public void OnLevelComplete () {
        print ("Level119 Completed");
    }
}
