using System.Diagnostics;
using UnityEngine;
using Debug=UnityEngine.Debug;

public class Level99 : MonoBehaviour {
    
    public void OnLevelLoad () {
        print ("Level117 Loaded");
    }
    
    public void OnLevelStart () {
        print ("Level117 Started");
    }
    
    public void OnLevelFailed () {
        print ("Level117 Failed");
    }
    
    public void OnLevelComplete () {
        print ("Level117 Completed");
    }
}
