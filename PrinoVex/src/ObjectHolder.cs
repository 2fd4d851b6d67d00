namespace PrinoVex.ImportMigration
{
    /// <summary>
    /// Flags that the screens, the search dialog and the "please wait" dialog share across threads.
    /// </summary>
    public class ObjectHolder
    {
        /// <summary>Set when the work behind the "please wait" dialog is done; the dialog then closes.</summary>
        public static volatile bool obj_isCopyDone;
        public static volatile string obj_ProcessingTextMsg;
        /// <summary>Set by Done on the search's UNC page, so the picked files go back to the import grid.</summary>
        public static volatile bool isDoneClickOfSearchUNCcntrlForm;
        public static volatile bool isDomainCouldNotBeContacted;
    }
}
