/*
 * Prints a console message on start, failure and completion, while the load handler is empty and
 * no state is kept.
 */
using System.Diagnostics;
using UnityEngine;
using Debug=UnityEngine.Debug;

public class Level9 : MonoBehaviour {
    
    public void OnLevelLoad () {}
    
    public void OnLevelStart () {
        print ("Level9 Started");
    }
    
    public void OnLevelFailed () {
        print ("Level9 Failed");
    }
    
    public void OnLevelComplete () {
        print ("Level9 Completed");
    }
}
