namespace DralaRia.Models
{
    /// <summary>
    /// Results of adding or connecting a printer on the registration page. SUCCESSFUL is 0, the
    /// code ConnectRegstration returns for success.
    /// </summary>
    public enum ECommand
    {
        SUCCESSFUL = 0,
        BLANK_ID,
        OVERLAP_ID,
        OVERLAP_PRINTER,
    }
}
