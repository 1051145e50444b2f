/*
 * Holds the fixed settings of one level. The four constructors differ only in whether
 * FirstTimeDisplay and SpeedyTime are given; a value that is left out becomes null or 0.
 */
using UnityEngine;

public class LevelData
{
	public int Index;
	public string Name;
	public CritterEscape.ChallengeTypes Challenge;
	public string FirstTimeDisplay;
    public float SpeedyTime;
	
	public LevelData(int index, string name, CritterEscape.ChallengeTypes challenge)
	{
		Index = index;
		Name = name;
		Challenge = challenge;
		
		FirstTimeDisplay = null;
        SpeedyTime = 0.0f;
	}
	
	public LevelData(int index, string name, CritterEscape.ChallengeTypes challenge, string firstTimeDisplay)
	{
		Index = index;
		Name = name;
		Challenge = challenge;
		
		FirstTimeDisplay = firstTimeDisplay;
        SpeedyTime = 0.0f;
	}

    public LevelData(int index, string name, CritterEscape.ChallengeTypes challenge, string firstTimeDisplay, float speedyTime) {
        Index = index;
        Name = name;
        Challenge = challenge;

        FirstTimeDisplay = firstTimeDisplay;
        SpeedyTime = speedyTime;
    }
	
    /// <summary>
    /// For example, new LevelData(3, name, challenge, 45f) gives FirstTimeDisplay null and
    /// SpeedyTime 45.
    /// </summary>
    public LevelData(int index, string name, CritterEscape.ChallengeTypes challenge, float speedyTime)
	{
		Index = index;
		Name = name;
		Challenge = challenge;
		
		FirstTimeDisplay = null;
        SpeedyTime = speedyTime;
	}
}
