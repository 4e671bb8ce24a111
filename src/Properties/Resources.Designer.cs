namespace DralaRia.Properties
{
    /// <summary>
    /// Strongly typed access to the strings of Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("DralaRia.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string Already_Set_Up => ResourceManager.GetString("Already_Set_Up", Culture);

        internal static string Apply_New_Printer => ResourceManager.GetString("Apply_New_Printer", Culture);

        internal static string CANCELING => ResourceManager.GetString("CANCELING", Culture);

        internal static string CLEANING => ResourceManager.GetString("CLEANING", Culture);

        internal static string CUTTING => ResourceManager.GetString("CUTTING", Culture);

        internal static string DRYING => ResourceManager.GetString("DRYING", Culture);

        internal static string EMERGENCY_STOP => ResourceManager.GetString("EMERGENCY_STOP", Culture);

        internal static string END_OF_MEDIA => ResourceManager.GetString("END_OF_MEDIA", Culture);

        internal static string EnterIPAddress => ResourceManager.GetString("EnterIPAddress", Culture);

        internal static string HEATER_READY => ResourceManager.GetString("HEATER_READY", Culture);

        internal static string HelpResource => ResourceManager.GetString("HelpResource", Culture);

        internal static string ID_Empty => ResourceManager.GetString("ID_Empty", Culture);

        internal static string ID_Illegal => ResourceManager.GetString("ID_Illegal", Culture);

        internal static string INK_NOT_READY => ResourceManager.GetString("INK_NOT_READY", Culture);

        internal static string LastUpdate => ResourceManager.GetString("LastUpdate", Culture);

        internal static string Loading => ResourceManager.GetString("Loading", Culture);

        internal static string MENU => ResourceManager.GetString("MENU", Culture);

        internal static string NOT_CONNECT => ResourceManager.GetString("NOT_CONNECT", Culture);

        internal static string NOT_READY => ResourceManager.GetString("NOT_READY", Culture);

        internal static string Not_Found_Printer => ResourceManager.GetString("Not_Found_Printer", Culture);

        internal static string PAUSE => ResourceManager.GetString("PAUSE", Culture);

        internal static string PRINTING => ResourceManager.GetString("PRINTING", Culture);

        internal static string READY => ResourceManager.GetString("READY", Culture);

        internal static string Remove_Printer => ResourceManager.GetString("Remove_Printer", Culture);

        internal static string SECONDARY_POWER_OFF => ResourceManager.GetString("SECONDARY_POWER_OFF", Culture);

        internal static string SLEEPING => ResourceManager.GetString("SLEEPING", Culture);

        internal static string STOP_BY_ERROR => ResourceManager.GetString("STOP_BY_ERROR", Culture);

        internal static string STOP_BY_HEAD_HEIGHT => ResourceManager.GetString("STOP_BY_HEAD_HEIGHT", Culture);

        internal static string STOP_BY_INK_EMPTY => ResourceManager.GetString("STOP_BY_INK_EMPTY", Culture);

        internal static string STOP_BY_NO_CARTRIDGE => ResourceManager.GetString("STOP_BY_NO_CARTRIDGE", Culture);

        internal static string STOP_BY_PRINT_NOT_READY => ResourceManager.GetString("STOP_BY_PRINT_NOT_READY", Culture);

        internal static string STOP_BY_WARNING => ResourceManager.GetString("STOP_BY_WARNING", Culture);

        internal static string Same_ID => ResourceManager.GetString("Same_ID", Culture);

        internal static string UnConfirmed => ResourceManager.GetString("UnConfirmed", Culture);
    }
}
