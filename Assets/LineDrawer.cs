/*
 * Turns a held mouse button or single-touch drag over the layer-8 "Pathfinding" surface into a
 * route for the player. Update samples pointer hits into tPath and commits one snapped point about
 * every 1.75 units of drag. It restarts the GetFinalPath coroutine, which re-searches the whole
 * committed Path segment by segment and waits on the SearchingPath flag that PathComplete and
 * PathError clear. UpdateDrawPath smooths the committed points plus the pointer into the line
 * renderer. Pressing slows time to 0.01, and LateUpdate counts frames before switching the camera
 * and restoring time. Chapter 5 keeps point heights; every other chapter flattens them to y = 1.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AstarClasses;

public class LineDrawer : MonoBehaviour {
     /// <summary>
     /// Created in Awake from a resource prefab; it carries the line renderer and is what the
     /// camera follows while drawing.
     /// </summary>
     [HideInInspector]
	public Transform CamTarget;
	public bool isDrawing = false;
	/// <summary>
	/// Both add up pointer travel between hits: adp resets at 0.3 to store a raw sample, adl resets
	/// at 1.75 to snap and commit a point.
	/// </summary>
	float adp = 0.0f; // 3D distance path
	float adl = 0.0f; // 3D distance lock
	
	/// <summary>
	/// Compared with a squared distance in GetFinalPath, so a candidate point is committed only
	/// when it lies at least sqrt(3), about 1.73 units, from the last Path point.
	/// </summary>
	float lockThreshold = 3f;
	
	/// <summary>
	/// Counted in frames in LateUpdate, not in seconds, so the 0.01 time scale does not stretch
	/// them.
	/// </summary>
	int HoldTimerFast = 0;
	int HoldTimerSlow = 0;
	
	LineRenderer lineRenderer = null;
	/// <summary>
	/// Path is the committed, searched route the player follows; tPath holds raw samples until one
	/// is committed.
	/// </summary>
	public List<Vector3> Path = new List<Vector3>();
	List<Vector3> tPath = new List<Vector3>();
	List<Vector3> vPath = new List<Vector3>();

	/// <summary>
	/// Awake moves this to the start point, so the first drag distance is measured from there.
	/// </summary>
	Vector3 lastPos = Vector3.one * float.MaxValue;
	
	Seeker PathSeeker = null;
	IEnumerable<Vector3> CalculatedPath = null;
	/// <summary>
	/// Handshake with the seeker: set true before each search, and GetFinalPath yields every frame
	/// until PathComplete or PathError sets it false.
	/// </summary>
	bool SearchingPath = false;
	bool SearchFailed = false;
	List<GameObject> DebugCubes = new List<GameObject>();
	
	private Camera thisCamera;
	
	void Awake () {
		thisCamera = Camera.main;

        // Awake needs an object tagged "StartPoint" in the scene, because its transform is read
        // right after the lookup.
        CamTarget = ((GameObject)Instantiate(Resources.Load("Effects/TargetPrefab") as GameObject)).transform;
		CamTarget.renderer.enabled = false;
		lineRenderer = CamTarget.gameObject.AddComponent<LineRenderer>();
        lineRenderer.material = (Resources.Load("Effects/LineDrawSolidMat") as Material);
		lineRenderer.SetWidth(0.5f,0.7f);
		
		GameObject startPoint = GameObject.FindGameObjectWithTag("StartPoint");
		
		lastPos = startPoint.transform.position + Vector3.up;
		
		CamTarget.position = startPoint.transform.position + Vector3.up;
		CamTarget.rotation = startPoint.transform.rotation;
		Camera.mainCamera.GetComponent<CameraController>().SetTarget(CamTarget);
		
		PathSeeker = gameObject.AddComponent<Seeker>();
		PathSeeker.removeFirst = true;
	}
	 
	void LateUpdate () {
		// Eight frames after a press the camera switches to draw mode and follows CamTarget.
		if (HoldTimerSlow > 0) {
			HoldTimerSlow--;
			if (HoldTimerSlow == 0) {
				CritterEscape.CameraController.IsDrawMode = true;
				CritterEscape.CameraController.SetTarget(CamTarget);
				CritterEscape.CameraController.DynamicCameraSpeed = 80f;
			}
		}
		
		// Two frames after a release the game's normal time scale returns.
		if (HoldTimerFast > 0) {
			HoldTimerFast--;
			if (HoldTimerFast == 0) {
				Time.timeScale = CritterEscape.GameTimeScale;
			}
		}
	}
	
	void Update () {
		if (CritterEscape.Player == null) { return; }
		if (CritterEscape.Player.HasDied) { return; }
		if (CritterEscape.ModalScreenIsActive) { return; }
		if (CritterEscape.GameplayActive == false) { return; }
		if (Input.touchCount >= 2) { return; }
		if (CritterEscape.LevelFadeAlpha > 0f) { return; }
		
		if (CritterEscape.CurrentChapter > 0) {
			// Mouse y is flipped because mousePosition counts from the bottom of the screen while
			// the pause rect counts from the top; presses on the pause button start no stroke.
			Rect PauseScreenRect = HUD.Pause.ScreenPosition;
			if (PauseScreenRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
				return;
		}
		if (CritterEscape.CurrentChapter == 0) {
			Rect PauseScreenRect = PrologueHUD.Pause.ScreenPosition;
			if (PauseScreenRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
				return;
		}

		if (Input.touchCount < 2) {
			if (Input.GetMouseButtonDown(0)) {
				// A search still running for the last route would write it over the new one.
				StopAllCoroutines();
				tPath.Clear();
				vPath.Clear();
				Path.Clear();
				// The stroke starts from the player's own position, and setting the destination
				// there halts the player.
				Path.Add(CritterEscape.Player.CachedTransform.position);
				if (CritterEscape.Player != null) {
					CritterEscape.Player.OnLastNode = false;
					CritterEscape.Player.SetDestination(CritterEscape.Player.CachedTransform.position);
				}
				
				// Time nearly stops while drawing; clearing HoldTimerFast cancels a time restore
				// still pending from the last release.
				Time.timeScale = 0.01f;
				HoldTimerSlow = 8;
				HoldTimerFast = 0;
				isDrawing = true;
				adp = 0.0f;
				adl = 0.0f;
				CamTarget.renderer.enabled = true;

                AstarPath.LastValidNode = null;
			}
			if (Input.GetMouseButton(0) == true && isDrawing == true) {
				Ray ray = thisCamera.ScreenPointToRay(Input.mousePosition);
				int mask = 1 << 8;
				RaycastHit hit;
				
				// Range 150 on layer 8 only, and the hit object must also be named "Pathfinding".
				if (Physics.Raycast(ray, out hit, 150f, mask)) {
					if (hit.collider.gameObject.name == "Pathfinding") {
						Vector3 point = hit.point;
						point.y += 0.1f;
						if (Path == null) { Path = new List<Vector3>(); }
						
						// Example: the pointer moves 0.2 per frame, so a raw sample is stored
						// every second frame (0.4 ≥ 0.3) and on the ninth frame adl reaches 1.8
						// and a snapped point is committed instead.
						float d = Vector3.Distance(lastPos, point);
						adp += d;
						adl += d;
						if (adl >= 1.75f) {
							adl = 0f;
							Vector3 p = GetPointOnPath(point);
							if (CritterEscape.CurrentChapter != 5) { p.y = 1f; }
							tPath.Add(p);
							// Restarting drops the running search; GetFinalPath(false) commits the
							// newest tPath point if it is far enough away, then re-searches every
							// segment.
							StopAllCoroutines();
							StartCoroutine("GetFinalPath",false);
						} else {
							if (adp >= 0.3f) {
								adp = 0.0f;
								if (CritterEscape.CurrentChapter != 5) {
									tPath.Add(new Vector3(point.x,1f,point.z));
								} else {
									tPath.Add(new Vector3(point.x,point.y,point.z));
								}
							}
						}
						lastPos = point;

						UpdateDrawPath();
					}
				}
			} else {
				adp = 0.0f;
				adl = 0.0f;
				// This branch runs on each frame without the button; isDrawing makes it act only
				// once, on the release that ends a stroke.
				if (isDrawing) {
					Vector3 p = GetPointOnPath(lastPos);
					if (CritterEscape.CurrentChapter != 5) { p.y = 1f; }
					tPath.Add(p);
					StopAllCoroutines();
					// The final pass also thins Path by distance.
					StartCoroutine("GetFinalPath",true);
										
					isDrawing = false;
					HoldTimerFast = 2;
					HoldTimerSlow = 0;
					if (CritterEscape.Player != null) {
						// The coroutine runs only until its first yield, so Path may still hold
						// the points from before the search here; it is replaced when the searches
						// finish.
						CritterEscape.Player.CurrentLinePathIndex = 0;
						if (Path.Count > 0) {
							CritterEscape.Player.SetDestination(Path[0]);
						}
					}
					CritterEscape.CameraController.IsDrawMode = false;
					CritterEscape.CameraController.SetTarget(CritterEscape.Player.CachedTransform);
					CritterEscape.CameraController.DynamicCameraSpeed = 2f;
				}
			}
		} else {
			if (isDrawing) {
				isDrawing = false;
				Path.Clear();
			}
		}
	}
	
	void MakeDebugCubes(List<Vector3> path) {
		foreach (GameObject go in DebugCubes) {
			Destroy(go);
		}
		DebugCubes.Clear();
		foreach (Vector3 v in path) {
			GameObject go = GameObject.CreatePrimitive(PrimitiveType.Cube);
			go.transform.position = v;
			DebugCubes.Add(go);
		}
	}
	/// <summary>
	/// For each point after the first, four downward rays start 5 units up and 1 unit off along ±x
	/// and ±z; if any misses layer 8, the point moves to its nearest A* node.
	/// </summary>
	void RemoveInvalidWaypoints() {
		int mask = 1 << 8;
		for (int i = 1; i < Path.Count; i++) {
			if (!Physics.Raycast(Path[i] + (Vector3.up * 5f) + (Vector3.right * 1f),Vector3.down,10f,mask) ||
				!Physics.Raycast(Path[i] + (Vector3.up * 5f) - (Vector3.right * 1f),Vector3.down,10f,mask) ||
				!Physics.Raycast(Path[i] + (Vector3.up * 5f) + (Vector3.back * 1f),Vector3.down,10f,mask) ||
				!Physics.Raycast(Path[i] + (Vector3.up * 5f) - (Vector3.back * 1f),Vector3.down,10f,mask)
				) {
				Int3 intpos = AstarPath.ToLocal(Path[i]);
				Node node = AstarPath.GetNode(intpos);
				Path[i] = AstarPath.GetNearest(node, true).vectorPos;
			}
		}
	}
	
	/// <summary>
	/// Snaps to the nearest A* node when any of the four probes hits layer 8; when all miss,
	/// returns the point unchanged.
	/// </summary>
	Vector3 GetPointOnPath(Vector3 point) {
		int mask = 1 << 8;
		if (Physics.Raycast(point + (Vector3.up * 5f) + (Vector3.right * 1f),Vector3.down,10f,mask) ||
			Physics.Raycast(point + (Vector3.up * 5f) - (Vector3.right * 1f),Vector3.down,10f,mask) ||
			Physics.Raycast(point + (Vector3.up * 5f) + (Vector3.back * 1f),Vector3.down,10f,mask) ||
			Physics.Raycast(point + (Vector3.up * 5f) - (Vector3.back * 1f),Vector3.down,10f,mask)
			) {
			Int3 intpos = AstarPath.ToLocal(point);
			Node node = AstarPath.GetNode(intpos);
			return AstarPath.GetNearest(node, true).vectorPos;
		} else {
			return point;
		}
	}
	
	IEnumerator GetFinalPath (bool isFinal) {
		if (tPath.Count > 0) {
			// Example: last Path point (0,1,0), candidate (1,1,1), squared distance 2 < 3, so
			// nothing is committed and tPath keeps its samples.
			if (Path.Count == 0 || (tPath[tPath.Count - 1] - Path[Path.Count - 1]).sqrMagnitude >= lockThreshold) {
				Path.Add(tPath[tPath.Count - 1]);
				tPath.Clear();
			}
		}

        List<Vector3> newPath = new List<Vector3>();
		
		// CheckLineOfSight returns true when something blocks the straight line, so a search runs
		// only for blocked segments; a clear segment adds just its end point.
		if (Path.Count > 0) {
			for (int i = 0; i < Path.Count; i++) {
				SearchingPath = true;
				SearchFailed = false;
				if (i == 0) {
					if (CheckLineOfSight(CritterEscape.Player.CachedTransform.position,Path[0])) {
						PathSeeker.StartPath(CritterEscape.Player.CachedTransform.position, Path[0]);
					} else {
						SearchingPath = false;
						SearchFailed = true;
						newPath.Add(Path[0]);
					}
				} else {
					if (CheckLineOfSight(Path[i-1],Path[i])) {
						PathSeeker.StartPath(Path[i-1],Path[i]);
					} else {
						SearchingPath = false;
						SearchFailed = true;
						newPath.Add(Path[i]);
					}
				}
				// Frame-by-frame wait for PathComplete or PathError.
				while (SearchingPath) { yield return null; }
				if (SearchFailed == false) {
					newPath.AddRange(CalculatedPath);
				}
			}
			Path.Clear();
			
			if (CritterEscape.CurrentChapter != 5) {
				foreach (Vector3 v in newPath) {
					Path.Add(new Vector3(v.x,1f,v.z));
				}
			} else {
				foreach (Vector3 v in newPath) {
					Path.Add(new Vector3(v.x,v.y,v.z));
				}
			}
			// From index 1 up to Count-3, a point within 4 units of its predecessor is removed
			// (i-- re-checks the same index), and a gap over 16 units cuts off that point and all
			// after it. Example: gaps 3 then 20 drop the first point, then truncate at the next.
			if (Path.Count > 3) {
				for (int i = 1; i < Path.Count - 2; i++) {
					float d = (Path[i-1] - Path[i]).sqrMagnitude;
					if (d < 4f * 4f) {
						Path.RemoveAt(i--);
					}
					if (d > 16f * 16f) {
						Path.RemoveRange(i, Path.Count - i);
						break;
					}
				}
			}
			
			// The search's last point is appended again so the route still ends there after
			// truncation.
			if (newPath.Count == 0) {
				// No segment gave a point, so there is no last point to end on.
			} else if (CritterEscape.CurrentChapter != 5) {
				Path.Add(new Vector3(newPath[newPath.Count - 1].x,1f,newPath[newPath.Count - 1].z));
			} else {
				Path.Add(new Vector3(newPath[newPath.Count - 1].x,newPath[newPath.Count - 1].y,newPath[newPath.Count - 1].z));
			}
		}
		// On release, points within 5 units of their predecessor are removed, except the last;
		// Path is then replaced by a new list.
		if (isFinal) {
			List<Vector3> cPath = new List<Vector3>();
			for (int i = 0; i < Path.Count; i++) {
				cPath.Add(Path[i]);
			}
			if (cPath.Count > 3) {
				for (int i = 1; i < cPath.Count - 1; i++) {
					if ((cPath[i-1] - cPath[i]).sqrMagnitude < 5 * 5) {
						cPath.RemoveAt(i--);
					} 
				}
			}
			Path = cPath.ToList<Vector3>();
		}
		yield return null;
	}
	
	/// <summary>
	/// Resamples a polyline at fixed spacing and logs the before and after. currPos carries over
	/// between segments. Example: spacing 2 from (0,0,0) to (5,0,0) adds x = 2 and 4, stops when 1
	/// unit is left, then appends the end point. Fewer than two input points give an empty list.
	/// </summary>
	static List<Vector3> RebuildCurve(List<Vector3> points, float distanceSpacing) {
		string log = "Rebuilding curve of " + points.Count + " points with spacing of " + distanceSpacing + "\n\n  Original Path:\n\n";
		foreach (Vector3 v in points) {
			log += "[" + Mathf.Round(v.x).ToString() + "," + Mathf.Round(v.y).ToString() + "," + Mathf.Round(v.z).ToString() + "], ";
		}
		log += "\n\n       Distances:\n\n";
		for (int i = 1; i < points.Count; i++) {
			log += "[" + (Mathf.Round(Vector3.Distance(points[i], points[i-1]) * 100f) * 0.01f).ToString() + "], ";
		}
		log += "\n\n  New Path:\n\n";
		
		List<Vector3> newPoints = new List<Vector3>();
		if (points.Count > 1) {
			newPoints.Add(points[0]);
			Vector3 currPos = points[0];
		    for(int i=1; i<points.Count; i++) {
				Vector3 dirVect = (points[i] - points[i-1]).normalized;
		       	while (Vector3.Distance(points[i],currPos) > distanceSpacing && dirVect != Vector3.zero){
					currPos += (dirVect * distanceSpacing);
					newPoints.Add(currPos);
		        }
		    }
			newPoints.Add(points[points.Count - 1]);
			
			foreach (Vector3 v in newPoints) {
				log += "[" + Mathf.Round(v.x).ToString() + "," + Mathf.Round(v.y).ToString() + "," + Mathf.Round(v.z).ToString() + "], ";
			}
			log += "\n\n       Distances:\n\n";
			for (int i = 1; i < newPoints.Count; i++) {
				log += "[" + (Mathf.Round(Vector3.Distance(newPoints[i], newPoints[i-1]) * 100f) * 0.01f).ToString() + "], ";
			}
			Debug.Log(log + "\n\n\n");
		}
		
		return newPoints;
	}
	
	/// <summary>
	/// Drops Path's last point and any point within 4 units of the pointer. When more than two
	/// points remain, it also removes points within 5 units of their predecessor. It then appends
	/// the pointer, smooths with Catmull-Rom, draws the result and moves CamTarget onto the
	/// pointer.
	/// </summary>
	void UpdateDrawPath() {
        List<Vector3> newPoints = new List<Vector3>();
				
		for (int i = 0; i < Path.Count - 1; i++) {
			newPoints.Add(Path[i]);
		}
		
		if (newPoints.Count > 1) {
			if ((newPoints[newPoints.Count - 1] - lastPos).sqrMagnitude < 4f * 4f) {
				newPoints.RemoveAt(newPoints.Count - 1);
			}
		}
		
		if (newPoints.Count > 2) {
			for (int i = 1; i < newPoints.Count; i++) {
				if ((newPoints[i-1] - newPoints[i]).sqrMagnitude < 5 * 5) {
					newPoints.RemoveAt(i--);
				}
			}			
		}
		
		newPoints.Add(lastPos);
		
		newPoints = AstarProcess.PostProcessSplines.CatmullRom(newPoints.ToArray(),3).ToList<Vector3>();
		
		UpdatePath(newPoints,false);
		if (newPoints.Count > 0) {
			if (CritterEscape.CurrentChapter != 5) {
				CamTarget.transform.position = new Vector3(lastPos.x,1.1f,lastPos.z);
			} else {
				CamTarget.transform.position = new Vector3(lastPos.x,lastPos.y + 1.1f,lastPos.z);
			}
		}
	}
	
	/// <summary>
	/// Draws the committed Path from the player's current position, smoothed, and moves CamTarget
	/// onto the route's end.
	/// </summary>
	public void UpdateCritterPath() {
		List<Vector3> newPoints = new List<Vector3>();
		for (int i = 0; i < Path.Count; i++) {
			newPoints.Add(Path[i]);
		}
		
		newPoints.Insert(0,CritterEscape.Player.CachedTransform.position);
		
		UpdatePath(newPoints,true);
		if (CritterEscape.CurrentChapter != 5) {
			CamTarget.transform.position = new Vector3(newPoints[newPoints.Count - 1].x,1.1f,newPoints[newPoints.Count - 1].z);
		} else {
			CamTarget.transform.position = new Vector3(newPoints[newPoints.Count - 1].x,newPoints[newPoints.Count - 1].y + 1.1f,newPoints[newPoints.Count - 1].z);
		}
	}
	
	public void UpdatePath(List<Vector3> path) {
		UpdatePath(path,false);
	}
	
	/// <summary>
	/// Fewer than two points hide the line; in chapter 5 each vertex is drawn one unit above its
	/// point.
	/// </summary>
	public void UpdatePath(List<Vector3> path, bool smooth) {
		if (path.Count > 1) {
			if (smooth) {
				path = AstarProcess.PostProcessSplines.CatmullRom(path.ToArray(),3).ToList<Vector3>();
			}
			lineRenderer.renderer.enabled = true;
			lineRenderer.SetVertexCount(path.Count);
			if (CritterEscape.CurrentChapter != 5) {
				for (int i = 0; i < path.Count; i++) {
					lineRenderer.SetPosition(i, path[i]);
				}
			} else {
				for (int i = 0; i < path.Count; i++) {
					lineRenderer.SetPosition(i,new Vector3(path[i].x,path[i].y + 1f,path[i].z));
				}
			}
		} else {
			lineRenderer.renderer.enabled = false;
			lineRenderer.SetVertexCount(0);
		}
	}
	
	/// <summary>
	/// Clearing SearchingPath lets the wait loop in GetFinalPath read CalculatedPath on its next
	/// frame.
	/// </summary>
	public void PathComplete(Vector3[] newPoints) {
		SearchingPath = false;
		CalculatedPath = newPoints.AsEnumerable<Vector3>();
	}
	
	public void PathError() {
		SearchingPath = false;
		SearchFailed = true;
	}
	
	/// <summary>
	/// Returns true when the collision or static-objects layer lies between the two points.
	/// </summary>
	public bool CheckLineOfSight(Vector3 from, Vector3 to) 
	{
		int mask =  1 << REGame.CollisionLayer;
		mask    |= 1 << REGame.StaticObjectsLayer;
		return Physics.Linecast (from, to, mask);
	}
	
	/// <summary>
	/// offset is forward turned 90° in the xz plane, mapping (x,z) to (-z,x). Two lines start one
	/// unit behind the player at half collider height, shifted left and right by half the collider
	/// width; either one being blocked returns true.
	/// </summary>
	public bool CheckLineOfSightFromPlayer(Vector3 to) 	{
		Vector3 offset = CritterEscape.Player.CachedTransform.forward;
		float xoff = offset.x;
		offset.x = -offset.z;
		if (CritterEscape.CurrentChapter != 5) {
			offset.y = 0f;
		}
		offset.z = xoff;

		Vector3 origin = CritterEscape.Player.CachedTransform.position + CritterEscape.Player.CachedTransform.forward * -1f;
		origin.y += CritterEscape.Player.CachedCollider.bounds.size.y * 0.5f;
		Vector3 originLeft = origin + offset * CritterEscape.Player.CachedCollider.bounds.size.x * 0.5f;
		Vector3 originRight = origin - offset * CritterEscape.Player.CachedCollider.bounds.size.x * 0.5f;

		int mask =  1 << REGame.CollisionLayer;
		mask    |= 1 << REGame.StaticObjectsLayer;

		if (Physics.Linecast (originRight, to, mask) || Physics.Linecast (originLeft, to, mask)){
			return true;
		}

		return false;
	}
}
