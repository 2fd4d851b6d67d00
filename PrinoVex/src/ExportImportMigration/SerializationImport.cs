/*
 * Holds seven string settings as plain properties so the whole object can be written and read back
 * with .NET runtime serialization, which stores the private backing fields rather than the
 * properties. Every property is a bare get/set over its field with no validation, so null or empty
 * values pass straight through. The constructor clears all seven to null. storeName is marked
 * NonSerialized, so it is left out of the stored form.
 */
using System;
using System.Security.Cryptography;
namespace PrinoVex.ExportImportMigration
{
	/// <summary>
	/// Serializable makes the runtime formatter copy every field not marked NonSerialized, matched
	/// by field name. Renaming or retyping a backing field changes the stored shape and can stop
	/// previously saved data from being read back.
	/// </summary>
	[Serializable()]
	public class SerializationImport
	{
        private string m_strSrzSystmMailbxFldrPath;
		public string StrSrzSystmMailbxFldrPath
		{
			// NoInlining stops the JIT from folding the accessor into its callers, so it stays a
			// separate frame in stack traces and profilers.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{ return m_strSrzSystmMailbxFldrPath;}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{ m_strSrzSystmMailbxFldrPath = value;}
		}

		private string m_strSrzUserOUPath;
		public string StrSrzUserOUPath
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{ return m_strSrzUserOUPath;}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{ m_strSrzUserOUPath = value;}
		}

		private string m_strSrzMailStorename;
		public string StrSrzMailStorename
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{ return m_strSrzMailStorename;}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{ m_strSrzMailStorename = value;}
		}

		private string m_strSrzServerName;

		public string StrSrzServerName
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{ return m_strSrzServerName;}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{ m_strSrzServerName = value;}
		}
		private string m_strSrzUserName;
		public string StrSrzUserName
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{ return m_strSrzUserName;}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{ m_strSrzUserName = value;}
		}

		private string m_strSrzDomainName;
		public string StrSrzDomainName
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{ return m_strSrzDomainName;}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{ m_strSrzDomainName = value;}
		}

        private string m_strSrzExchServerName;
        public string StrSrzExchServerName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            { return m_strSrzExchServerName; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            { m_strSrzExchServerName = value; }
        }

		/// <summary>
		/// Excluded from serialization. A deserialized instance is created without running the
		/// constructor, so there this field is null rather than the constructor's value.
		/// </summary>
		[NonSerialized]
		private String storeName;
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SerializationImport()
        {
            storeName = "Local Import Store";
            // These explicit nulls match the field defaults, so a fresh object carries no settings
            // until a caller assigns them.
            this.StrSrzUserName = null;
            this.StrSrzDomainName = null;
            this.StrSrzMailStorename = null;
            this.StrSrzServerName = null;
            this.StrSrzUserOUPath = null;
            this.StrSrzSystmMailbxFldrPath = null;
            this.StrSrzExchServerName = null;
        }
	}
}
