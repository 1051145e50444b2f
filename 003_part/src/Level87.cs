using System.Diagnostics;
using UnityEngine;
using Debug=UnityEngine.Debug;

public class Level87 : MonoBehaviour {
    
    public void OnLevelLoad () {
        print ("Level118 Loaded");
    }
    
    public void OnLevelStart () {
        print ("Level118 Started");
    }
    
    public void OnLevelFailed () {
        print ("Level118 Failed");
    }
    
    public void OnLevelComplete () {
        print ("Level118 Completed");
    }
}
