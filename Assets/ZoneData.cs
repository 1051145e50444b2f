using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One zone of the level library: its chapters in page order and its background region.
/// </summary>
public class ZoneData
{
	public int Index;
	public string Name;
	public List<ChapterData> Chapters;
	public Rect guiRect;
	
	public ZoneData(int index, string name, List<ChapterData> chapters, Rect rect)
	{
		Index = index;
		Name = name;
		Chapters = chapters;
		guiRect = rect;
	}
}
