/*
 * Delegate signature for a window procedure callback with four pointer-sized arguments.
 */
namespace DesktopDialing.Win32
{
    public delegate int WindowProcDelegate(System.IntPtr hw, System.IntPtr uMsg, System.IntPtr wParam,
        System.IntPtr lParam);
}
