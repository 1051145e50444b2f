using UnityEngine;

/// <summary>
/// The frame callback a pumped action runs on.
/// </summary>
public enum UpdateType
{
	Update
}
