/*
 * Bundles an ArrayList of paths with a mailbox name into one object. The constructor stores the
 * list reference as given, and ThreadIndex stays 0 until a caller assigns it.
 */
using System.Collections;
using PrinoVex.ImportMigration;

namespace PrinoVex.ExportImportMigration
{
	internal class ThreadData
	{
        public ArrayList arrPstPaths;
		public string strMailboxName;
		public int ThreadIndex;
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ThreadData(ArrayList p_arrPstPaths, string p_strMailboxName)
		{
			arrPstPaths    = p_arrPstPaths;
			strMailboxName = p_strMailboxName;
		}
	}//end of the ThreadData
}
