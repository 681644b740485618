namespace NetExtender
{
    /// <summary>
    /// The upgrade UI's part of NECommonUtil: the client's names and the font it uses.
    /// </summary>
    public static partial class NECommonUtil
    {
        /// <summary>
        /// Process name of the client, as Process.GetProcessesByName expects it (no ".exe").
        /// </summary>
        public const string CLIENTNAME_STR = "NetExtender";
        public const string CLIENTEXENAME_STR = "NetExtender.exe";
        public const string UPGRADEUINAME_STR = "NEUpgradeUI.exe";

        private static byte[][] FontResources => new byte[][] { NEUpgradeUI.Properties.Resources.Nunito_Regular };
    }
}
