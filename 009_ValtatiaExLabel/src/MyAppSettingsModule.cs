namespace Valtatia.ExLabel
{
    /// <summary>
    /// The program's settings, read from the shared settings file on first use; callers save them
    /// with g_AppSettings.SaveSettings().
    /// </summary>
    static class MyAppSettingsModule
    {
        public static AppSetting g_AppSettings = AppSetting.LoadSettings();
    }
}
