/*
 * Names three item effects, in this order: Pulsing, Fade and None.
 */
using UnityEngine;

public enum ItemEffect
{
    Pulsing,
    Fade,
    None
}
