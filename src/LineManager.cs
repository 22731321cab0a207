using System;

/// <summary>
/// The lanes of the road (x of each) and the lane the player's car is in.
/// </summary>
[Serializable]
public class LineManager
{
    [Serializable]
    public class Line
    {
        public float X;
    }

    public Line[] MyLine;
    public int CurrentLine;
}
