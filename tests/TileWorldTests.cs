/*
 * Tests the tile map generator demo end to end, and each of its masks on its own. The
 * whole-generation tests drive the demo scene through Session command strings, then read back the
 * creator's bool map and the objects placed in the engine. Scattered objects sit on false cells,
 * and world tiles count the true ones. The mask tests build each mask through Mask<T> and call
 * ApplyMask directly on hand-made maps. Later writes to Creator().invert change the same creator
 * that is passed to ApplyMask.
 */
using System.Linq;
using TileWorld;
using UnityEngine;
using Xunit;

/// <summary>The map-generator demo and its masks.</summary>
public class TileWorldTests
{
    /// <summary>
    /// The creator is found by its scene object name on every call rather than cached, so it
    /// follows whichever scene the session has loaded.
    /// </summary>
    static TileWorldCreator Creator() => GameObject.Find("TileWorldCreator").GetComponent<TileWorldCreator>();

    /// <summary>
    /// Returns the positions of active objects whose direct parent has the given name; objects at
    /// the root are skipped by the null check.
    /// </summary>
    static Vector3[] Placed(string container) =>
        Engine.ActiveObjects.Where(o => o.transform.parent != null && o.transform.parent.gameObject.name == container).Select(o => o.transform.position).ToArray();

    /// <summary>
    /// Builds a width by height map with every cell set to value; a zero size gives an empty array.
    /// </summary>
    static bool[,] Map(int width, int height, bool value)
    {
        bool[,] map = new bool[width, height];
        for (int x = 0; x < width; x++)
            for (int y = 0; y < height; y++)
                map[x, y] = value;
        return map;
    }

    /// <summary>
    /// True for a cell in the outermost row or column. The map argument only supplies the
    /// dimensions, so it can be the very result being checked.
    /// </summary>
    static bool OnEdge(int x, int y, bool[,] map) => x == 0 || y == 0 || x == map.GetLength(0) - 1 || y == map.GetLength(1) - 1;

    /// <summary>A mask added to the demo's creator, as `add` does, with the creator set to this size and invert.</summary>
    static T Mask<T>(Session session, int width, int height, bool invert) where T : Component
    {
        // Loading the demo first gives a fresh creator to attach T to; the size and invert are set
        // afterwards on that same creator.
        session.Run("load TileWorldDemo", "add TileWorldCreator " + typeof(T).Name);
        TileWorldCreator creator = Creator();
        creator.width = width;
        creator.height = height;
        creator.invert = invert;
        return creator.GetComponent<T>();
    }

    [Fact]
    public void DemoGeneratesAMapScattersObjectsAndFinishes()
    {
        Session session = new Session();
        // "type 1" and "type 2" fill the width and height fields, here 12 by 9 as the map asserts
        // confirm. Five frames let generation and scattering complete before the screen is read.
        string screen = session.Run("load TileWorldDemo", "type 1 12", "type 2 9", "gui scatter objects", "gui Generate", "frames 5", "show", "objects");
        Assert.Contains("box: finish", screen);
        Assert.Contains("box: 100%", screen);
        TileWorldCreator creator = Creator();
        Assert.Equal(12, creator.map.GetLength(0));
        Assert.Equal(9, creator.map.GetLength(1));
        int free = creator.map.Cast<bool>().Count(cell => !cell);
        Vector3[] placed = Placed("TWC_Objects");
        // The 108 cells cap scattering at a third, which is 36, or at the free-cell count if that
        // is lower. For example, 30 free cells give 30 objects.
        Assert.Equal(System.Math.Min(12 * 9 / 3, free), placed.Length);
        // Each object position truncates to a map cell, and that cell must be free.
        Assert.All(placed, p => Assert.False(creator.map[(int)p.x, (int)p.y]));
        Assert.Equal(placed.Length, placed.Distinct().Count());
        // There is one world tile per blocked cell, so 70 free cells out of 108 give 38 tiles. The
        // objects line then reports tiles plus scattered objects.
        Assert.Equal(12 * 9 - free, Placed("TWC_World").Length);
        Assert.Contains((12 * 9 - free + placed.Length) + " objects", screen);

        // A non-numeric width shows up as a FormatException in the session output instead of
        // ending the test.
        string bad = session.Run("type 1 abc", "gui Generate", "frames 1");
        Assert.Contains("FormatException", bad);
        // After a valid width is restored, the finish box is shown again within one frame.
        Assert.Contains("box: finish", session.Run("type 1 12", "frames 1", "show"));
    }

    [Fact]
    public void WithoutScatteringTheMapAloneReachesFinish()
    {
        Session session = new Session();
        // Merging combines the world tiles into one TWC_Merged object. Its position (2.5, 2.5) is
        // the midpoint of cells 0 to 5 on a 6 by 6 map.
        string screen = session.Run("load TileWorldDemo", "type 1 6", "type 2 6", "gui merge", "gui Generate", "frames 2", "show", "objects");
        Assert.Contains("box: finish", screen);
        Assert.Contains("TWC_World/TWC_Merged (2.5, 2.5, 0)", screen);
        Assert.Empty(Placed("TWC_Objects"));
    }

    [Fact]
    public void StartAndEndStandOnTheFreeCellsNearestTheChosenCorners()
    {
        Session session = new Session();
        // Scattering is switched on along with start/end placement, and the two grid clicks choose
        // the corners measured below: (14, 9) for the start and (0, 0) for the end.
        session.Run("load TileWorldDemo", "type 1 15", "type 2 10", "gui scatter objects", "gui set start/end position", "gui grid 1 2", "gui grid 2 6", "gui Generate", "frames 1");
        bool[,] map = Creator().map;
        // Index i walks the 15 by 10 map column by column: i / 10 gives x in 0..14, and i % 10
        // gives y in 0..9.
        Vector2[] free = Enumerable.Range(0, 15 * 10).Select(i => new Vector2(i / 10, i % 10)).Where(c => !map[(int)c.x, (int)c.y]).ToArray();
        Vector3 start = GameObject.Find("TWC_Start").transform.position, end = GameObject.Find("TWC_End").transform.position;
        Assert.False(map[(int)start.x, (int)start.y]);
        // Comparing distances rather than positions accepts any free cell tied for nearest, to
        // three decimals.
        Assert.Equal(free.Min(c => Vector2.Distance(c, new Vector2(14, 9))), Vector2.Distance(start, new Vector2(14, 9)), 3);
        Assert.Equal(free.Min(c => Vector2.Distance(c, new Vector2(0, 0))), Vector2.Distance(end, new Vector2(0, 0)), 3);
    }

    [Fact]
    public void CircleMaskClearsTheCentreOfTheGeneratedMap()
    {
        Session session = new Session();
        session.Run("load TileWorldDemo", "add TileWorldCreator CircleMask", "type 1 25", "type 2 25", "gui Generate", "frames 1");
        bool[,] map = Creator().map;
        for (int x = 0; x < 25; x++)
            for (int y = 0; y < 25; y++)
                Assert.Equal(Vector2.Distance(new Vector2(x, y), new Vector2(12, 12)) > 5, map[x, y]);
    }

    [Fact]
    public void CircleRadiusIsInclusiveAndInvertSwapsIt()
    {
        Session session = new Session();
        CircleMask mask = Mask<CircleMask>(session, 25, 25, false);
        bool[,] result = mask.ApplyMask(Map(25, 25, true), Creator());
        // (17, 12) is exactly 5 from the centre and is cleared, while (18, 12) is 6 away and kept,
        // so the radius is inclusive.
        Assert.False(result[17, 12]);
        Assert.True(result[18, 12]);
        Creator().invert = true;
        result = mask.ApplyMask(Map(25, 25, true), Creator());
        // Invert swaps both results: the inside is kept and the outside cleared.
        Assert.True(result[17, 12]);
        Assert.False(result[18, 12]);
    }

    [Fact]
    public void BorderMaskKeepsSetCellsFillsEnclosedOnesAndInvertedFramesTheMap()
    {
        Session session = new Session();
        BorderMask mask = Mask<BorderMask>(session, 5, 5, false);
        bool[,] map = Map(5, 5, true);
        map[2, 2] = false;
        map[0, 0] = false;
        bool[,] result = mask.ApplyMask(map, Creator());
        // The enclosed free cell (2, 2) is filled, while the free corner (0, 0) on the edge stays
        // free; set cells such as (4, 4) stay set.
        Assert.True(result[2, 2]);
        Assert.False(result[0, 0]);
        Assert.True(result[4, 4]);

        Creator().invert = true;
        // Inverted, an all-free map gains a one-cell frame on its edge and nothing else.
        result = mask.ApplyMask(Map(5, 5, false), Creator());
        for (int x = 0; x < 5; x++)
            for (int y = 0; y < 5; y++)
                Assert.Equal(OnEdge(x, y, result), result[x, y]);
    }

    [Fact]
    public void InnerMaskKeepsOnlyTheOutlineAndInvertedOnlyTheInside()
    {
        Session session = new Session();
        InnerMask mask = Mask<InnerMask>(session, 5, 5, false);
        // All-set input keeps only its outer ring.
        bool[,] result = mask.ApplyMask(Map(5, 5, true), Creator());
        for (int x = 0; x < 5; x++)
            for (int y = 0; y < 5; y++)
                Assert.Equal(OnEdge(x, y, result), result[x, y]);

        Creator().invert = true;
        // Inverted, all-free input gets only its interior set.
        result = mask.ApplyMask(Map(5, 5, false), Creator());
        for (int x = 0; x < 5; x++)
            for (int y = 0; y < 5; y++)
                Assert.Equal(!OnEdge(x, y, result), result[x, y]);
    }

    [Fact]
    public void RandomNoiseClearsOnlyInsideCellsAndInvertedSetsOnlyThem()
    {
        Session session = new Session();
        RandomNoiseMask mask = Mask<RandomNoiseMask>(session, 12, 12, false);
        bool[,] result = mask.ApplyMask(Map(12, 12, true), Creator());
        int cleared = 0;
        for (int x = 0; x < 12; x++)
            for (int y = 0; y < 12; y++)
            {
                // Edge cells must never change; only the 100 interior cells of a 12 by 12 map are
                // counted.
                if (OnEdge(x, y, result)) Assert.True(result[x, y]);
                else if (!result[x, y]) cleared++;
            }
        // The noise is random, so the count is bounded between 10 and 60 of those 100 instead of
        // fixed.
        Assert.InRange(cleared, 10, 60);

        Creator().invert = true;
        result = mask.ApplyMask(Map(12, 12, false), Creator());
        int set = 0;
        for (int x = 0; x < 12; x++)
            for (int y = 0; y < 12; y++)
            {
                if (OnEdge(x, y, result)) Assert.False(result[x, y]);
                else if (result[x, y]) set++;
            }
        Assert.InRange(set, 10, 60);
    }
}
