/*
 * Builds a new grid the size of the input, setting each cell from the count
 * CountInnerTerrainBlocks returns for it at radius 1 and from the creator's invert flag.
 */
using UnityEngine;
using TileWorld;

public class BorderMask : TileWorldCreator, IMaskBehaviour
{
    public bool[,] ApplyMask(bool[,] _map, TileWorldCreator _creator)
    {
        bool[,] _opArray = new bool[_map.GetLength(0), _map.GetLength(1)];

        for (int u = 0; u < _map.GetLength(1); u++)
        {
            for (int v = 0; v < _map.GetLength(0); v++)
            {
                int _surroundingFree = TileWorldNeighbourCounter.CountInnerTerrainBlocks(_map, v, u, 1, _creator.invert);

                // Without invert a cell is true if it was already true or its count is 8, so this
                // pass can only add true cells. With invert the cell's own value is ignored, and
                // only a count of 8 gives false.
                if (!_creator.invert)
                {
                    if (_surroundingFree == 8 || _map[v, u] == true)
                    {
                        _opArray[v, u] = true;
                    }
                    else
                    {
                        _opArray[v, u] = false;
                    }
                }
                else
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
            }
        }

        return _opArray;
    }
}
