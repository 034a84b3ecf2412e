namespace DesktopDialing
{
    /// <summary>
    /// The eight phone actions, by their slot in a client's button configuration array.
    /// </summary>
    public enum ActionIdentifier
    {
        MAKE_CALL = 0,
        CLEAR_CONNECTION = 1,
        DEFLECT_CALL = 2,
        HOLD_CALL = 3,
        ANSWER_CALL = 4,
        RETRIEVE_CALL = 5,
        TRANSFER_CALL = 6,
        CANCEL = 7
    }

    /// <summary>
    /// The pseudo key codes that stand for mouse buttons in a combination.
    /// </summary>
    public enum MouseEvent
    {
        Right = 1999,
        Left = 2000,
        Middle = 2001
    }

    public static class MouseMonitorActions
    {
        /// <summary>
        /// The key combination count of an empty slot.
        /// </summary>
        public enum EventType
        {
            None = -1
        }
    }

    public static class ButtonManipulation
    {
        /// <summary>
        /// The mouse event of an empty slot.
        /// </summary>
        public const int KeyDown = 0;
    }
}
