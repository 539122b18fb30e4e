using System;

namespace AutoIP
{
    /// <summary>
    /// 边框位置，可组合
    /// </summary>
    [Flags]
    public enum PositionEnum
    {
        None = 0,
        Left = 1,
        Top = 2,
        Right = 4,
        Bottom = 8
    }
}
