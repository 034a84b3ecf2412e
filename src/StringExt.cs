/*
 * Adds a string extension that shortens text to a maximum length, logging entry and exit of each
 * call.
 */
namespace DesktopDialing
{
    using Gurock.SmartInspect;

    public static class StringExt
    {
        public static string Truncate(this string value, int maxLength)
        {
	        SiAuto.Main.EnterMethod("StringExt Truncate");

	        try
	        {
				// For example, "abcdef" with a limit of 3 gives "abc".
				return value.Length <= maxLength ? value : value.Substring(0, maxLength);
			}
	        finally
	        {
		         SiAuto.Main.LeaveMethod("StringExt Truncate");
	        }
        }
    }
}
