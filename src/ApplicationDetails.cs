using Gurock.SmartInspect;
using System.Reflection;

namespace DesktopDialing
{
    /// <summary>
    /// Exposes the entry assembly's identity attributes as strings, with each getter logging its
    /// result through SmartInspect. Each value is re-read on every get, and the last read is cached
    /// in a static field.
    /// </summary>
    internal static class ApplicationDetails
    {
        /// <summary>
        /// These backing fields start empty, so a getter returns an empty string when the entry
        /// assembly is unavailable or carries no such attribute. They hold whatever the previous
        /// successful read produced.
        /// </summary>
        private static string companyName = string.Empty;
        private static string productVersion = string.Empty;
        private static string productName = string.Empty;
        private static string copyRightsDetail = string.Empty;
        private static string productTitle = string.Empty;
        private static string productDescription = string.Empty;
        private static string fileVersion = string.Empty;

        public static string CompanyName
        {
            get
            {
                Gurock.SmartInspect.SiAuto.Main.EnterMethod("GetCompanyName");
                try
                {
                    // GetEntryAssembly can return null, for example when the code runs from a host
                    // that has no managed entry point. In that case the cached field is returned
                    // unchanged.
                    Assembly assembly = Assembly.GetEntryAssembly();
                    if (assembly != null)
                    {
                        // The false argument skips inherited attributes. Only the first match is
                        // used, since these attribute types allow a single instance per assembly.
                        object[] attributes = assembly.GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
                        if (attributes != null && attributes.Length > 0)
                        {
                            companyName = ((AssemblyCompanyAttribute)attributes[0]).Company;
                        }
                        // A null attribute value is normalised to an empty string, so callers
                        // never receive null from this property.
                        if (string.IsNullOrEmpty(companyName)) { companyName = string.Empty; }
                    }
                    return companyName;
                }
                finally
                {
                    // Logging sits in the finally block so the returned value is traced even if
                    // reflection throws. If it does throw, the logged value is the earlier cached
                    // one.
                    Gurock.SmartInspect.SiAuto.Main.LogString("companyName", companyName);
                    Gurock.SmartInspect.SiAuto.Main.LeaveMethod("GetCompanyName");
                }
            }
        }

        public static string ProductVersion
        {
            get
            {
                Gurock.SmartInspect.SiAuto.Main.EnterMethod("GetProductVersion");
                try
                {
                    Assembly assembly = Assembly.GetEntryAssembly();
                    if (assembly != null)
                    {
                        // The compiler consumes AssemblyVersionAttribute rather than emitting it
                        // as a custom attribute, so the version is read from the assembly name.
                        productVersion = assembly.GetName().Version.ToString();
                        if (string.IsNullOrEmpty(productVersion)) { productVersion = string.Empty; }
                    }
                    return productVersion;
                }
                finally
                {
                    Gurock.SmartInspect.SiAuto.Main.LogString("productVersion", productVersion);
                    Gurock.SmartInspect.SiAuto.Main.LeaveMethod("GetProductVersion");
                }
            }
        }

        public static string ProductName
        {
            get
            {
                Gurock.SmartInspect.SiAuto.Main.EnterMethod("GetProductName");
                try
                {
                    Assembly assembly = Assembly.GetEntryAssembly();
                    if (assembly != null)
                    {
                        object[] attributes = assembly.GetCustomAttributes(typeof(AssemblyProductAttribute), false);
                        if (attributes != null && attributes.Length > 0)
                        {
                            productName = ((AssemblyProductAttribute)attributes[0]).Product;
                        }
                        if (string.IsNullOrEmpty(productName)) { productName = string.Empty; }
                    }
                    return productName;
                }
                finally
                {
                    Gurock.SmartInspect.SiAuto.Main.LogString("productName", productName);
                    Gurock.SmartInspect.SiAuto.Main.LeaveMethod("GetProductName");
                }
            }
        }

        public static string CopyRightsDetail
        {
            get
            {
                Gurock.SmartInspect.SiAuto.Main.EnterMethod("GetCopyRightsDetail");
                try
                {
                    Assembly assembly = Assembly.GetEntryAssembly();
                    if (assembly != null)
                    {
                        object[] attributes = assembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
                        if (attributes != null && attributes.Length > 0)
                        {
                            copyRightsDetail = ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
                        }
                        if (string.IsNullOrEmpty(copyRightsDetail)) { copyRightsDetail = string.Empty; }
                    }
                    return copyRightsDetail;
                }
                finally
                {
                    Gurock.SmartInspect.SiAuto.Main.LogString("copyRightsDetail", copyRightsDetail);
                    Gurock.SmartInspect.SiAuto.Main.LeaveMethod("GetCopyRightsDetail");
                }
            }
        }

        public static string ProductTitle
        {
            get
            {
                Gurock.SmartInspect.SiAuto.Main.EnterMethod("GetProductTitle");
                try
                {
                    Assembly assembly = Assembly.GetEntryAssembly();
                    if (assembly != null)
                    {
                        object[] attributes = assembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                        if (attributes != null && attributes.Length > 0)
                        {
                            productTitle = ((AssemblyTitleAttribute)attributes[0]).Title;
                        }
                        if (string.IsNullOrEmpty(productTitle)) { productTitle = string.Empty; }
                    }
                    return productTitle;
                }
                finally
                {
                    Gurock.SmartInspect.SiAuto.Main.LogString("productTitle", productTitle);
                    Gurock.SmartInspect.SiAuto.Main.LeaveMethod("GetProductTitle");
                }
            }
        }

        public static string ProductDescription
        {
            get
            {
                Gurock.SmartInspect.SiAuto.Main.EnterMethod("GetProductDescription");
                try
                {
                    Assembly assembly = Assembly.GetEntryAssembly();
                    if (assembly != null)
                    {
                        object[] attributes = assembly.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
                        if (attributes != null && attributes.Length > 0)
                        {
                            productDescription = ((AssemblyDescriptionAttribute)attributes[0]).Description;
                        }
                        if (string.IsNullOrEmpty(productDescription)) { productDescription = string.Empty; }
                    }
                    return productDescription;
                }
                finally
                {
                    Gurock.SmartInspect.SiAuto.Main.LogString("productDescription", productDescription);
                    Gurock.SmartInspect.SiAuto.Main.LeaveMethod("GetProductDescription");
                }
            }
        }

        public static string FileVersion
        {
            get
            {
                Gurock.SmartInspect.SiAuto.Main.EnterMethod("GetFileVersion");
                try
                {
                    Assembly assembly = Assembly.GetEntryAssembly();
                    if (assembly != null)
                    {
                        // The file version is read from its own attribute and is independent of
                        // the version returned by ProductVersion.
                        object[] attributes = assembly.GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false);
                        if (attributes != null && attributes.Length > 0)
                        {
                            fileVersion = ((AssemblyFileVersionAttribute)attributes[0]).Version;
                        }
                        if (string.IsNullOrEmpty(fileVersion)) { fileVersion = string.Empty; }
                    }
                    return fileVersion;
                }
                finally
                {
                    Gurock.SmartInspect.SiAuto.Main.LogString("fileVersion", fileVersion);
                    Gurock.SmartInspect.SiAuto.Main.LeaveMethod("GetFileVersion");
                }
            }
        }
    }
}
