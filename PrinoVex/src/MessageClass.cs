namespace PrinoVex
{
    /// <summary>
    /// Texts shared by the program's alerts and dialogs.
    /// </summary>
    public class MessageClass
    {
        public static string strCompanyName = "PrinoVex";
        public static string strAppTitle = "PrinoVex Exchange Export/Import";
        public static string strProcessing = "Processing, please wait ...";
    }
}
