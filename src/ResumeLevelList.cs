using UnityEngine;
using System.Collections;

/// <summary>
/// Restores tray items when a level is resumed, from the nearest earlier level that has an entry.
/// </summary>
public class ResumeLevelList : MonoBehaviour {

    public HiddenObjectManager manager;
    public ResumeLevelData[] data;
	// Use this for initialization
	IEnumerator Start () {
        // Waits two seconds before restoring.
        yield return new WaitForSeconds(2);
        setResumeData();
	}

    public void setResumeData()
    {
        // Searches down from the previous level for the first level with data; searching stays
        // true until one is found.
        int level = Constants.Selected_Level - 1;
        int index = -1;
        bool searching = true;
        while (level > 0 && searching)
        {
            for (int i = 0; i < data.Length && searching; i++)
            {
                if (data[i].levelNumber == level)
                {
                    index = i;
                    searching = false;
                }
            }
            if (searching)
            {
                // Moves one level down only when no entry matched; the search ends at level 1, so
                // level 0 entries are never used.
                level--;
            }
        }

        // With no matching entry index stays -1 and nothing is restored.
        if(index>=0)
        for (int i = 0; i < data[index].Items.Length; i++)
        {
            manager.ShowInUIResumeGame(data[index].Items[i]);
        }
    }
}
