namespace DesktopDialing.Properties
{
    internal sealed partial class Settings
    {
        /// <summary>
        /// Mono writes a setting that was never read as an empty value, which then reads back
        /// empty instead of its default; every setting is read before a save.
        /// </summary>
        public Settings()
        {
            SettingsSaving += (sender, e) =>
            {
                foreach (global::System.Configuration.SettingsProperty property in Properties)
                {
                    object unused = this[property.Name];
                }
            };
        }
    }
}
