// Working replacement for the TileWorld map-generator asset, written from its callers here
// (RuntimeDemo and the four masks): a cellular map generator, its mask hook, a neighbour counter
// and an object scatterer. A map is bool[width, height]: true is a terrain block, false is free.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TileWorld
{
    public interface IMaskBehaviour
    {
        bool[,] ApplyMask(bool[,] map, TileWorldCreator creator);
    }

    public static class TileWorldNeighbourCounter
    {
        /// <summary>
        /// How many cells around (x, y) within the radius, the cell itself left out, are terrain;
        /// with invert, how many are free. Cells off the map are not counted, so a cell on the
        /// map's edge never counts all eight of its neighbours.
        /// </summary>
        public static int CountInnerTerrainBlocks(bool[,] map, int x, int y, int radius, bool invert)
        {
            int count = 0;
            for (int nx = x - radius; nx <= x + radius; nx++)
                for (int ny = y - radius; ny <= y + radius; ny++)
                {
                    if ((nx == x && ny == y) || nx < 0 || ny < 0 || nx >= map.GetLength(0) || ny >= map.GetLength(1)) continue;
                    if (map[nx, ny] != invert) count++;
                }
            return count;
        }
    }

    public class TileWorldCreator : MonoBehaviour
    {
        public Settings settings;
        public int width;
        public int height;
        public bool invert;
        /// <summary>0 while a map is being built, 100 when it stands in the scene.</summary>
        public float progress;
        public bool[,] map;
        GameObject world;

        public class Settings
        {
            public bool invert;
            public float fillChance;
            public int smoothSteps;
            public int width;
            public int height;
            public int seed;
            public int objectCount;
            public int clusterSize;

            /// <summary>The flags and whole numbers between invert and the fill chance, and the last flag, are not used here.</summary>
            public Settings(bool invert, bool flag1, bool flag2, bool flag3, int number1, int number2, float fillChance, int smoothSteps,
                int width, int height, int seed, int objectCount, int clusterSize, bool flag4)
            {
                this.invert = invert;
                this.fillChance = fillChance;
                this.smoothSteps = smoothSteps;
                this.width = width;
                this.height = height;
                this.seed = seed;
                this.objectCount = objectCount;
                this.clusterSize = clusterSize;
            }
        }

        /// <summary>
        /// Fills the map at random with the fill chance (a seed of 0 or more repeats a map), smooths
        /// it (a cell with more than four terrain neighbours becomes terrain, with fewer it becomes
        /// free; outside the map counts as terrain, so caves close at the edge), inverts it if asked, applies every mask on this object in order, and lays it out
        /// under "TWC_World": one tile a terrain cell at (x, y), or with merge one object for the map.
        /// </summary>
        public void Generate(bool merge)
        {
            progress = 0;
            width = settings.width;
            height = settings.height;
            invert = settings.invert;
            if (settings.seed >= 0) Random.InitState(settings.seed);

            map = new bool[width, height];
            for (int x = 0; x < width; x++)
                for (int y = 0; y < height; y++)
                    map[x, y] = Random.value < settings.fillChance;
            for (int step = 0; step < settings.smoothSteps; step++)
            {
                bool[,] smoothed = new bool[width, height];
                for (int x = 0; x < width; x++)
                    for (int y = 0; y < height; y++)
                    {
                        int offMap = 0;
                        for (int nx = x - 1; nx <= x + 1; nx++)
                            for (int ny = y - 1; ny <= y + 1; ny++)
                                if (nx < 0 || ny < 0 || nx >= width || ny >= height) offMap++;
                        int terrain = TileWorldNeighbourCounter.CountInnerTerrainBlocks(map, x, y, 1, false) + offMap;
                        smoothed[x, y] = terrain > 4 || (terrain == 4 && map[x, y]);
                    }
                map = smoothed;
            }
            if (invert)
                for (int x = 0; x < width; x++)
                    for (int y = 0; y < height; y++)
                        map[x, y] = !map[x, y];
            foreach (IMaskBehaviour mask in gameObject.components.OfType<IMaskBehaviour>().ToArray())
                map = mask.ApplyMask(map, this);

            if (world != null) Destroy(world);
            world = new GameObject("TWC_World");
            if (merge)
                Tile("TWC_Merged", new Vector2((width - 1) / 2f, (height - 1) / 2f), new Vector2(width, height), world);
            else
                for (int x = 0; x < width; x++)
                    for (int y = 0; y < height; y++)
                        if (map[x, y]) Tile("tile", new Vector2(x, y), new Vector2(1, 1), world);
            progress = 100;
        }

        internal static GameObject Tile(string name, Vector2 position, Vector2 size, GameObject container)
        {
            GameObject tile = new GameObject(name);
            tile.transform.position = position;
            tile.AddComponent<SpriteRenderer>().size = size;
            tile.transform.parent = container.transform;
            return tile;
        }
    }

    public class TileWorldObjectScatterer : MonoBehaviour
    {
        public enum spawnPosition { topLeft, topCenter, topRight, middleLeft, middleCenter, middleRight, bottomLeft, bottomCenter, bottomRight }

        public TileWorldCreator creator;
        /// <summary>100 once the objects are placed.</summary>
        public float progress;

        /// <summary>
        /// Puts the settings' object count on free cells (terrain cells with onTerrain) under a new
        /// "TWC_Objects", in clusters: from a random cell, up to the cluster size of connected cells.
        /// Objects stand one by one whatever merge says; randomRotation turns each about z.
        /// </summary>
        public void PlaceRandomObjects(bool merge, bool onTerrain, bool randomRotation)
        {
            progress = 0;
            GameObject container = new GameObject("TWC_Objects");
            List<Vector2> open = Cells(onTerrain);
            int placed = 0;
            while (placed < creator.settings.objectCount && open.Count > 0)
            {
                Queue<Vector2> cluster = new Queue<Vector2>();
                cluster.Enqueue(open[Random.Range(0, open.Count)]);
                int inCluster = 0;
                while (cluster.Count > 0 && inCluster < creator.settings.clusterSize && placed < creator.settings.objectCount)
                {
                    Vector2 cell = cluster.Dequeue();
                    if (!open.Remove(cell)) continue;
                    GameObject placedObject = TileWorldCreator.Tile("TWC_Object", cell, new Vector2(1, 1), container);
                    if (randomRotation) placedObject.transform.rotation = Quaternion.Euler(new Vector3(0, 0, Random.Range(0, 360)));
                    inCluster++;
                    placed++;
                    foreach (Vector2 next in new[] { new Vector2(1, 0), new Vector2(-1, 0), new Vector2(0, 1), new Vector2(0, -1) })
                        if (open.Contains(cell + next)) cluster.Enqueue(cell + next);
                }
            }
            progress = 100;
        }

        /// <summary>A start and an end marker under "TWC_StartEnd", each on the free cell nearest the chosen spot.</summary>
        public void PlaceStartEndObjects(spawnPosition start, spawnPosition end)
        {
            GameObject container = new GameObject("TWC_StartEnd");
            List<Vector2> free = Cells(false);
            if (free.Count == 0) return;
            TileWorldCreator.Tile("TWC_Start", Nearest(free, start), new Vector2(1, 1), container);
            TileWorldCreator.Tile("TWC_End", Nearest(free, end), new Vector2(1, 1), container);
        }

        List<Vector2> Cells(bool terrain)
        {
            List<Vector2> cells = new List<Vector2>();
            for (int x = 0; x < creator.width; x++)
                for (int y = 0; y < creator.height; y++)
                    if (creator.map[x, y] == terrain) cells.Add(new Vector2(x, y));
            return cells;
        }

        /// <summary>Top is the highest row, left the first column.</summary>
        Vector2 Nearest(List<Vector2> cells, spawnPosition position)
        {
            int column = (int)position % 3, row = (int)position / 3;
            Vector2 spot = new Vector2(column * (creator.width - 1) / 2f, (2 - row) * (creator.height - 1) / 2f);
            return cells.OrderBy(cell => Vector2.Distance(cell, spot)).First();
        }
    }
}
