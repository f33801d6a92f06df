/*
 * Cuts random holes into cells whose radius-1 count is 8. A first pass marks those cells with the
 * same rule InnerMask uses. A second pass draws a random number per cell, so roughly 30 percent of
 * the marked cells flip. The result is a new grid sized by the creator's width and height.
 */
using UnityEngine;
using TileWorld;

public class RandomNoiseMask : TileWorldCreator, IMaskBehaviour {

    public bool[,] ApplyMask(bool[,] _map, TileWorldCreator _creator)
    {
        bool[,] _coverArray = new bool[_map.GetLength(0), _map.GetLength(1)];
        //get surrounding blocks to apply the noise only if the neighbors form a contigues surfaces
        for (int u = 0; u < _map.GetLength(1); u++)
        {
            for (int v = 0; v < _map.GetLength(0); v++)
            {
                int _surroundingFree = TileWorldNeighbourCounter.CountInnerTerrainBlocks(_map, v, u, 1, _creator.invert);

                if (!_creator.invert)
                {
                    if (_surroundingFree == 8)
                    {
                        _coverArray[v, u] = false;
                    }
                    else
                    {
                        _coverArray[v, u] = true;
                    }
                }
                else
                {
                    if (_surroundingFree == 8)
                    {
                        _coverArray[v, u] = true;
                    }
                    else
                    {
                        _coverArray[v, u] = false;
                    }
                }
            }
        }
        bool[,] _opArray = new bool[_creator.width, _creator.height];

        //a random noise 
        for (int u = 0; u < _map.GetLength(1); u++)
        {
            for (int v = 0; v < _map.GetLength(0); v++)
            {
                float _noise = Random.Range(0.0f, 1.0f);

                // Without invert every cell starts true, and a marked cell (cover false) turns
                // false only when its draw is below 0.3. A draw of 0.12 on a marked cell gives
                // false, a draw of 0.5 leaves it true, and unmarked cells stay true whatever the
                // draw.
                if (!_creator.invert)
                {
                    _opArray[v, u] = true;
                }

                if (_noise < 0.3f)
                {
                    if (!_creator.invert)
                    {
                        if (_coverArray[v, u] == false)
                        {
                            _opArray[v, u] = false;
                        }
                    }
                    else
                    {
                        // With invert, cells start false, and only cells whose cover is true
                        // become true on a draw below 0.3.
                        if (_coverArray[v, u] == true)
                        {
                            _opArray[v, u] = true;
                        }
                    }
                }
            }
        }

        return _opArray;
    }
}
