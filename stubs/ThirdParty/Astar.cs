// Stand-in for the members of the A* Pathfinding Project 2.x that LineDrawer calls, written here from that caller:
// every point is walkable, so the nearest node is the point itself and a path is the straight segment;
// CatmullRom really interpolates.
using System.Collections.Generic;
using UnityEngine;

public class Seeker : MonoBehaviour
{
	public bool removeFirst;
	/// <summary>Answers the owner with PathComplete(the straight path), as a search does.</summary>
	public void StartPath(Vector3 start, Vector3 end)
	{
		Vector3[] path = removeFirst ? new[] { end } : new[] { start, end };
		SendMessage("PathComplete", path, SendMessageOptions.DontRequireReceiver);
	}
}

public class AstarPath : MonoBehaviour
{
	public static AstarClasses.Node LastValidNode;
	public static AstarClasses.Int3 ToLocal(Vector3 pos) { return new AstarClasses.Int3(pos); }
	public static AstarClasses.Node GetNode(AstarClasses.Int3 pos) { return new AstarClasses.Node { vectorPos = pos.ToVector3() }; }
	public static AstarClasses.Node GetNearest(AstarClasses.Node startNode, bool walkable) { return startNode; }
}

namespace AstarClasses
{
	/// <summary>A position in thousandths of a unit.</summary>
	public struct Int3
	{
		public int x, y, z;
		public Int3(Vector3 v) { x = (int)System.Math.Round(v.x * 1000f); y = (int)System.Math.Round(v.y * 1000f); z = (int)System.Math.Round(v.z * 1000f); }
		internal Vector3 ToVector3() { return new Vector3(x / 1000f, y / 1000f, z / 1000f); }
	}
	public class Node { public Vector3 vectorPos; }
}

namespace AstarProcess
{
	public class PostProcessSplines
	{
		/// <summary>A Catmull-Rom spline through the points, with the given number of steps between two of them.</summary>
		public static Vector3[] CatmullRom(Vector3[] path, int subdivisions)
		{
			if (path == null || path.Length < 2 || subdivisions < 1) return path;
			List<Vector3> result = new List<Vector3>();
			for (int i = 0; i < path.Length - 1; i++)
			{
				Vector3 p0 = path[i == 0 ? 0 : i - 1], p1 = path[i], p2 = path[i + 1], p3 = path[i + 2 < path.Length ? i + 2 : i + 1];
				for (int s = 0; s < subdivisions; s++)
				{
					float t = (float)s / subdivisions, t2 = t * t, t3 = t2 * t;
					result.Add((p1 * 2f + (p2 - p0) * t + (p0 * 2f - p1 * 5f + p2 * 4f - p3) * t2 + (p1 * 3f - p0 - p2 * 3f + p3) * t3) * 0.5f);
				}
			}
			result.Add(path[path.Length - 1]);
			return result.ToArray();
		}
	}
}
