namespace DesktopDialing.Win32
{
    /// <summary>
    /// The window messages WndProc handles.
    /// </summary>
    public enum Msgs
    {
        WM_DESTROY = 0x0002,
        WM_DRAWCLIPBOARD = 0x0308,
        WM_CHANGECBCHAIN = 0x030D,
        WM_CLIPBOARDUPDATE = 0x031D
    }
}
