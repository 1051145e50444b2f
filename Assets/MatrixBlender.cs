using UnityEngine;
using System.Collections;

/// <summary>
/// Camera matrix blender 
/// See http://docs.unity3d.com/Documentation/ScriptReference/Camera-projectionMatrix.html
/// </summary>
[RequireComponent (typeof (Camera))]
public class MatrixBlender : MonoBehaviour {	
	/// <summary>
	/// Blends all 16 elements separately. With inverse set, SmoothStep eases in and out instead of
	/// a linear blend; both clamp time to 0..1.
	/// </summary>
	public static Matrix4x4 MatrixLerp(Matrix4x4 src, Matrix4x4 dest,float time, float duration, bool inverse) {
		Matrix4x4 ret = new Matrix4x4();
		for(int i = 0; i < 16; i++){
			if (inverse) { 
				ret[i] = Mathf.SmoothStep(src[i], dest[i], time);
			} else {
				ret[i] = Mathf.Lerp(src[i], dest[i], time);
			}
		}
		return ret;
	}
		
	// MatrixLerp 4x4 matrixes
	IEnumerator LerpFromTo(Matrix4x4 src, Matrix4x4 dest, float duration, bool inverse) {
		// Real time is unaffected by Time.timeScale, so the blend keeps its speed in slow motion.
		float startTime = Time.realtimeSinceStartup;
		while ((Time.realtimeSinceStartup - startTime) < duration) {
			camera.projectionMatrix = MatrixLerp(src, dest, (Time.realtimeSinceStartup - startTime)/duration, duration, inverse);
			yield return 1;      
		}             
		// assure we are at dest as desired when loop ends      
		camera.projectionMatrix = dest;
	}
	
	/// <summary>
	/// Applies the target camera intrinsic matrix to the camera.
	/// <para> Blends from current to target over specified duration. </para>
	/// </summary>
	public Coroutine BlendToMatrix(Matrix4x4 targetMatrix, float duration) {
		// A new blend cancels the running one and starts from the current, partly blended matrix.
		StopAllCoroutines();
		return StartCoroutine(LerpFromTo(camera.projectionMatrix, targetMatrix, duration, false));
	}

	/// <summary>
	/// Applies the target camera intrinsic matrix to the camera.
	/// <para> Blends from current to target over specified duration. </para>
	/// </summary>
	public Coroutine BlendToMatrix(Matrix4x4 targetMatrix, float duration, bool inverse) {
		StopAllCoroutines();
		return StartCoroutine(LerpFromTo(camera.projectionMatrix, targetMatrix, duration, inverse));
	}
}
