using UnityEngine;

/// <summary>
/// Physics layer numbers of the level geometry; layer 8 is the "Pathfinding" ground.
/// </summary>
public static class REGame
{
	public const int CollisionLayer = 9;
	public const int StaticObjectsLayer = 10;
}
