/*
 * Sets each cell by whether CountInnerTerrainBlocks returns 8 for it at radius 1. Those cells
 * become false and all others true, or the reverse when the creator's invert flag is set. The
 * cell's own value matters only through that count, and the result is a fresh grid with the
 * input's dimensions.
 */
using UnityEngine;
using TileWorld;

public class InnerMask : TileWorldCreator, IMaskBehaviour {

    public bool[,] ApplyMask(bool[,] _map, TileWorldCreator _creator)
    {
        bool[,] _opArray = new bool[_map.GetLength(0), _map.GetLength(1)];

        for (int u = 0; u < _map.GetLength(1); u++)
        {
            for (int v = 0; v < _map.GetLength(0); v++)
            {
                int _surroundingFree = TileWorldNeighbourCounter.CountInnerTerrainBlocks(_map, v, u, 1, _creator.invert);

                if (!_creator.invert)
                {
                    if (_surroundingFree == 8)
                    {
                        _opArray[v, u] = false;
                    }
                    else
                    {
                        _opArray[v, u] = true;
                    }
                }
                else
                {
                    if (_surroundingFree == 8)
                    {
                        _opArray[v, u] = true;
                    }
                    else
                    {
                        _opArray[v, u] = false;
                    }
                }
            }
        }

        return _opArray;
    }
}
