/// <summary>
/// Launch progress of the app, kept in MyAppManager.status.
/// </summary>
public enum AppStatus
{
    NONE,
    LOADING,
    DOWNLOAD_NEW_ASSET_BUNDLE,
    FINISHED
}
