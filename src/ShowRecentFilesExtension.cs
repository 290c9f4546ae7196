namespace Zalvanix.ZMC.Client
{
    /// <summary>
    /// Holds the name of the project the client is connected to, for the recent-files lists.
    /// </summary>
    public static class ShowRecentFilesExtension
    {
        public static string ProjectName { get; set; }
    }
}
