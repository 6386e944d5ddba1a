/*
 * Defines alignment choices: four corners, middle top, middle bottom, or none.
 */
using UnityEngine;

namespace SelleLix
{
    public enum Alignment
    {
        None,
        LeftTop,
        RightTop,
        LeftBot,
        RightBot,
        MiddleTop,
        MiddleBot        
    }
}
