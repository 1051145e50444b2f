using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One chapter: its page index, name, levels, illustration (guiLogoRect) and title text
/// (guiTextRect).
/// </summary>
public class ChapterData
{
	public int Index;
	public string Name;
	public List<LevelData> Levels;
	public Rect guiLogoRect;
	public Rect guiTextRect;
	
	public ChapterData(int index, string name, List<LevelData> levels, Rect logoRect, Rect textRect)
	{
		Index = index;
		Name = name;
		// A copy, since BuildZoneLibrary clears and refills one list for every chapter.
		Levels = new List<LevelData>(levels);
		guiLogoRect = logoRect;
		guiTextRect = textRect;
	}
}
