namespace ObroVel
{
    /// <summary>
    /// 按键命令: a click or a long press (LClick) of one of the camera's keys.
    /// </summary>
    public enum ButtonCommandType
    {
        None,
        Key0_Click, Key0_LClick,
        Key1_Click, Key1_LClick,
        Key2_Click, Key2_LClick,
        Key3_Click, Key3_LClick,
        Key4_Click, Key4_LClick
    }

    /// <summary>
    /// 图形类型 of the shapes drawn on a picture.
    /// </summary>
    public enum ShapeType { Line, Writer, Text }
}
