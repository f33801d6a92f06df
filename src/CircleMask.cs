/*
 * Produces a grid that is false inside a fixed circle of radius 5 around the middle of the
 * creator's area and true outside it, with the two values swapped when invert is set. Only the
 * input grid's size is used, not its contents.
 */
using UnityEngine;
using TileWorld;

public class CircleMask : TileWorldCreator, IMaskBehaviour
{
    
    public bool[,] ApplyMask(bool[,] _map, TileWorldCreator _creator)
    {
        bool[,] _opArray = new bool[_map.GetLength(0), _map.GetLength(1)];
        float _circleRadius = 5;


        for (int u = 0; u < _creator.width; u++)
        {
            for (int v = 0; v < _creator.height; v++)
            {
                // Integer division puts the center on a whole cell: width 21 and height 20 give
                // (10, 10), and cell (13, 14), at distance exactly 5, counts as inside.
                Vector2 _circleCenter = new Vector2(_creator.width/2, _creator.height/2);
                Vector2 _curPoint = new Vector2(u, v);

                float _pointDistanceToCenter = Vector2.Distance(_circleCenter, _curPoint);

                if (_pointDistanceToCenter <= _circleRadius)
                {
                    if (_creator.invert == false)
                    {
                        _opArray[u, v] = false;
                    }
                    else
                    {
                        _opArray[u, v] = true;
                    }
                    
                }
                else
                {
                    if (_creator.invert == false)
                    {
                        _opArray[u, v] = true;
                    }
                    else
                    {
                        _opArray[u, v] = false;
                    }
                }

            }
        }

        return _opArray;
    }
}
