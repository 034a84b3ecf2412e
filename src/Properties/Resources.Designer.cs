namespace DesktopDialing.Properties
{
    /// <summary>
    /// The program's images, read from Resources.resx.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("DesktopDialing.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap about1
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("about1"))); }
        }

        internal static global::System.Drawing.Bitmap exit
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("exit"))); }
        }

        internal static global::System.Drawing.Bitmap information
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("information"))); }
        }

        internal static global::System.Drawing.Bitmap SEN_Desktop_Dialing_gif
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("SEN_Desktop_Dialing_gif"))); }
        }

        internal static global::System.Drawing.Bitmap SEN_Desktop_Dialing_png
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("SEN_Desktop_Dialing_png"))); }
        }

        internal static global::System.Drawing.Bitmap settings
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("settings"))); }
        }

        internal static global::System.Drawing.Bitmap system_installer
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("system_installer"))); }
        }

        internal static global::System.Drawing.Bitmap update1
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("update1"))); }
        }
    }
}
