/*
 * Holds two separate sets of integer codes: thirteen parameter slots numbered 0 to 12, and five
 * shape codes numbered 0 to 4 that reuse the same numbers.
 */
using UnityEngine;

public class ID
{
    /// <summary>
    /// Equals the highest parameter slot plus one.
    /// </summary>
    public const int Count = 13;

    public const int CirclePosX = 0;
    public const int CirclePosY = 1;
    public const int CirclePosZ = 2;

    public const int CircleRotX = 3;
    public const int CircleRotY = 4;
    public const int CircleRotZ = 5;

    public const int CircleRad = 6;

    public const int LineRotX = 7;
    public const int LineRotY = 8;
    public const int LineRotZ = 9;

    public const int LineLength = 10;

    public const int ColorRange = 11;
    public const int ColorOffset = 12;


    /// <summary>
    /// Shape codes, kept apart from the slot indices above even though they share values.
    /// </summary>
    public const int Constant = 0;
    public const int Sine = 1;
    public const int Triangle = 2;
    public const int Sawtooth = 3;
    public const int Square = 4;
}
