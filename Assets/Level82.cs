/*
 * Empty handlers for load, start, failure and completion, so calling any of them does nothing.
 */
using System.Diagnostics;
using UnityEngine;
using Debug=UnityEngine.Debug;

public class Level82 : MonoBehaviour {
    
    public void OnLevelLoad () {}
    
    public void OnLevelStart () {}
    
    public void OnLevelFailed () {}
    
    public void OnLevelComplete () {}
}
