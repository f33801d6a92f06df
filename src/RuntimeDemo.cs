/*
 * Draws an immediate-mode GUI where the user sets grid width, height, cluster size and toggles,
 * then rebuilds a tile world through the assigned creator and optionally scatters objects through
 * the assigned scatterer. On Generate, OnGUI clears previously spawned containers, gives the
 * creator new settings, and calls Generate and then Scatter in the same pass. On every call,
 * progress from both components is combined into one percentage that drives the status box and the
 * bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class RuntimeDemo : MonoBehaviour
{
    public TileWorld.TileWorldCreator creator;
    public TileWorld.TileWorldObjectScatterer scatterer;

    bool merge;
    bool invert;
    bool setStartEndPos;
    bool scatter;

    /// <summary>
    /// Width, height and cluster size are kept as text because GUILayout.TextField edits strings;
    /// they are parsed with int.Parse only on Generate, which throws on non-numeric text.
    /// </summary>
    string x = "20";
    string y = "20";
    string clusterSize = "5";

    float mainProgress;

    string _status = string.Empty;
    /// <summary>
    /// Nine empty labels make the two 3-by-3 selection grids, whose row-major indices
    /// GetSelectedPosition maps to spawn positions.
    /// </summary>
    string[] options = new string[] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };

    int selectedStartPosition;
    /// <summary>
    /// Index 8 is the bottom-right cell, so the end position defaults to bottomRight while the
    /// start defaults to topLeft.
    /// </summary>
    int selectedEndPosition = 8;

    /// <summary>
    /// Divides each component's progress so the sum stays on one 0–100 scale: 1 when only the
    /// creator runs, 2 when scattering also runs.
    /// </summary>
    float divider = 1f;

    void OnGUI()
    {
        merge = GUILayout.Toggle(merge, "merge", "Button", GUILayout.Height(50));
        invert = GUILayout.Toggle(invert, "invert", "Button", GUILayout.Height(50));
        scatter = GUILayout.Toggle(scatter, "scatter objects", "Button", GUILayout.Height(50));

        if (scatter)
        {
            setStartEndPos = GUILayout.Toggle(setStartEndPos, "set start/end position", "Button", GUILayout.Height(50));
        }

        if (setStartEndPos)
        {
            GUILayout.Label("Set start position:");
            selectedStartPosition = GUILayout.SelectionGrid(selectedStartPosition, options, 3, GUILayout.Height(50));
            GUILayout.Label("Set end position:");
            selectedEndPosition = GUILayout.SelectionGrid(selectedEndPosition, options, 3, GUILayout.Height(50));
        }

        GUILayout.Label("x");
        x = GUILayout.TextField(x);
        GUILayout.Label("y");
        y = GUILayout.TextField(y);

        GUILayout.Label("cluster size:");
        clusterSize = GUILayout.TextField(clusterSize);

        if (GUILayout.Button("Generate", GUILayout.Height(100), GUILayout.Width(100)))
        {
            // A click while progress is strictly between 0 and 100 is ignored, and the return also
            // skips the rest of this OnGUI pass.
            if (mainProgress < 100 && mainProgress > 0)
                return;

            // Example: 20 by 20 gives 400 / 3 = 133 objects, using integer division.
            int objectCount = (int.Parse(x) * int.Parse(y)) / 3;

            creator.settings = new TileWorld.TileWorldCreator.Settings(invert, 
                true, 
                false,
                true, 
                1,
                1,
                0.45f,
                5, 
                int.Parse(x), 
                int.Parse(y), 
                -1, 
                objectCount, 
                int.Parse(clusterSize), 
                true);

            _status = "generating";

            // Containers from an earlier run are found by name and destroyed so old objects do not
            // pile up with the new ones.
            GameObject objectsContainer = GameObject.Find("TWC_Objects");
            GameObject startEndContainer = GameObject.Find("TWC_StartEnd");

            if(objectsContainer != null)
                Destroy(objectsContainer);

            if (startEndContainer != null)
                Destroy(startEndContainer);

            creator.Generate(merge);
            // Reset before scattering so a finished earlier run does not count toward the new
            // total.
            scatterer.progress = 0f;

            if (scatter)
            {
                Scatter();
                divider = 2;
            }
            else
            {
                divider = 1;
            }
        }

        GUI.Box(new Rect(Screen.width / 2, 20, 200, 50), _status);

        // Example with scatter on: creator 100 and scatterer 40 give 50 + 20 = 70.
        float creatorProgress = (creator.progress / divider);
        float scattererProgress = (scatterer.progress / divider);
        mainProgress = creatorProgress + scattererProgress;

        if (mainProgress == 100)
            _status = "finish";

        // Bar width is the absolute value of 2p - 20 pixels, e.g. 50% gives 80 and 0% gives 20.
        GUI.Box(new Rect(Screen.width / 2 + 10, 40, Mathf.Abs(mainProgress * 2 - 20), 20), mainProgress + "%");

        GUI.Label(new Rect((Screen.width / 2) - 150, Screen.height - 25, 300, 25), "Middle Mouse = Pan, Mousewheel = Zoom");
    }

    void Scatter()
    {
        scatterer.PlaceRandomObjects(merge, false, false);

        if (setStartEndPos)
        {
            scatterer.PlaceStartEndObjects(GetSelectedPosition(selectedStartPosition), GetSelectedPosition(selectedEndPosition));
        }
    }

    TileWorld.TileWorldObjectScatterer.spawnPosition GetSelectedPosition(int _selectedPositionIndex)
    {
        // Indices outside 0–8 keep this topLeft default.
        TileWorld.TileWorldObjectScatterer.spawnPosition position = TileWorld.TileWorldObjectScatterer.spawnPosition.topLeft;

        switch (_selectedPositionIndex)
        {
            case 0:
                position = TileWorld.TileWorldObjectScatterer.spawnPosition.topLeft;
                break;
            case 1:
                position = TileWorld.TileWorldObjectScatterer.spawnPosition.topCenter;
                break;
            case 2:
                position = TileWorld.TileWorldObjectScatterer.spawnPosition.topRight;
                break;
            case 3:
                position = TileWorld.TileWorldObjectScatterer.spawnPosition.middleLeft;
                break;
            case 4:
                position = TileWorld.TileWorldObjectScatterer.spawnPosition.middleCenter;
                break;
            case 5:
                position = TileWorld.TileWorldObjectScatterer.spawnPosition.middleRight;
                break;
            case 6:
                position = TileWorld.TileWorldObjectScatterer.spawnPosition.bottomLeft;
                break;
            case 7:
                position = TileWorld.TileWorldObjectScatterer.spawnPosition.bottomCenter;
                break;
            case 8:
                position = TileWorld.TileWorldObjectScatterer.spawnPosition.bottomRight;
                break;
        }

        return position;
    }
}
