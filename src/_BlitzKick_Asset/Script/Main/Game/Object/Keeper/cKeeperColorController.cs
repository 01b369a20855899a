/*
 * Chooses keeper colors for a run. ResetKeeperColor shuffles the color values and sets how many
 * are in play. GetRandomColor draws only from that leading slice, and IncreaseColorCount widens it
 * up to the maximum. An index past the end reads as NONE.
 */
using UnityEngine;

public class cKeeperColorController
{
    private cKeeperManager _keeperManager;
    private eCOLOR_TYPE[] _colorTypeArray;
    private eCOLOR_TYPE[] _colorAssignArray;
    private int _colorCount = 1, _colorMaxCount = 1;
    
    //  -----------------------------------------------

    public cKeeperColorController( cKeeperManager inKeeperManager )
    {
        _keeperManager = inKeeperManager;

        if (_colorTypeArray == null)
        {
            _colorTypeArray = new eCOLOR_TYPE[(int)eCOLOR_TYPE.MAX];
        }

        if (_colorAssignArray == null)
        {
            _colorAssignArray = new eCOLOR_TYPE[(int)eCOLOR_TYPE.MAX];
        }

        for (eCOLOR_TYPE iter = eCOLOR_TYPE.COLOR_RED; iter < eCOLOR_TYPE.MAX; ++iter)
        {
            _colorTypeArray[(int)iter] = iter;
        }
    }

    //  -----------------------------------------------
    
    public void ResetKeeperColor( int inColorMinCount, int inColorMaxCount )
    {
        _colorCount = inColorMinCount;
        _colorMaxCount = inColorMaxCount;

        // Seeds Unity's shared random generator from the current ticks cast to int, so each reset
        // gives a different order.
        Random.InitState((int)System.DateTime.Now.Ticks);

        for (int i = 0; i < _colorAssignArray.Length; ++i)
        {            
            // Draws a value from 0 to MAX-1. If an earlier slot already holds it, i steps back so
            // the slot is redrawn, and the array ends as a shuffle of every value. For three
            // slots, the draws 2, 2, 0, 1 give 2, 0, 1.
            _colorAssignArray[i] = (eCOLOR_TYPE)Random.Range(0, (int)eCOLOR_TYPE.MAX);
            
            for (int j = 0; j < i; ++j)
            {                
                if (_colorAssignArray[i] == _colorAssignArray[j])
                {                    
                    i--;
                    break;
                }
            }
        }        
    }

    public eCOLOR_TYPE GetRandomColor()
    {
        // The upper bound is exclusive, so a count of 2 yields slot 0 or 1.
        int randomIndex = Random.Range(0, _colorCount);

        return _colorAssignArray[randomIndex];
    }

    public eCOLOR_TYPE GetIndexToKeeperColor( int inIndex )
    {
        if (inIndex >= _colorAssignArray.Length)
        {
            return eCOLOR_TYPE.NONE;
        }

        return _colorAssignArray[inIndex];
    }
    
    public void IncreaseColorCount()
    {
        _colorCount += 1;
        if (_colorCount > _colorMaxCount)
        {
            _colorCount = _colorMaxCount;
        }
    }

    public int GetColorCount()
    {
        return _colorCount;
    }

    public void Destroy()
    {
        _keeperManager = null;

        _colorTypeArray = null;
        _colorAssignArray = null;
    }
}
