namespace BelsaTra.Utils
{
    // Define custom cursors in a central place
    public enum RSCursors
    {
        CursorDrag,
        CursorForbidden,
        Max,
        Move
    }
}
