namespace ExtenderControls
{
    /// <summary>
    /// Reports a file or folder path found by an extender.
    /// </summary>
    public delegate void PathFoundHandler(object sender, string path);
}
