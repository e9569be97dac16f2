namespace System.Windows.Forms {
    /// <summary>
    /// 箭头指向方向
    /// </summary>
    public enum Direction { Rightward, Downward, Leftward, Upward }
}
