using UnityEngine;

/// <summary>
/// A caged or rescued critter; traps tell it from an enemy by this component.
/// </summary>
public class NPC_RescuedCritter : CECharacter
{
}
