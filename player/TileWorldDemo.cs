using TileWorld;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>RuntimeDemo with the map generator and the scatterer it drives, and a camera over the map.</summary>
    static void TileWorldDemo()
    {
        Camera view = Node("Main Camera", null, "MainCamera").AddComponent<Camera>();
        view.transform.position = new Vector3(10, 10, -10);
        view.orthographicSize = 15;
        TileWorldCreator creator = Node("TileWorldCreator").AddComponent<TileWorldCreator>();
        TileWorldObjectScatterer scatterer = Node("TileWorldObjectScatterer").AddComponent<TileWorldObjectScatterer>();
        scatterer.creator = creator;
        RuntimeDemo demo = Node("RuntimeDemo").AddComponent<RuntimeDemo>();
        demo.creator = creator;
        demo.scatterer = scatterer;
    }
}
