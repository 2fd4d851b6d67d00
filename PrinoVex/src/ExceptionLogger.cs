using System;
using System.Collections.Generic;
using log4net;
using log4net.Config;
using PrinoVex.ImportMigration;
using System.Xml.XPath;
using System.Xml.Serialization;
using PrinoVex.Gadgets;

namespace PrinoVex
{
    /// <summary>
    /// Static log4net wrapper. Every level, including debug and information, is written through
    /// Error, so all entries appear whatever the level threshold is.
    /// </summary>
    class ExceptionLogger
    {
        #region Members & Variables

        private static ILog m_objLogFile;

        #endregion

        #region Constructor

        static ExceptionLogger()
        {
            m_objLogFile = LogManager.GetLogger("LuceneSearchEngine");
        }

        #endregion

        #region Public Functions

        public static void ConfigureLogFile()
        {
            try
            {
                // Reads the log4net settings from the application configuration file. Nothing is
                // written until this runs.
                log4net.Config.XmlConfigurator.Configure();
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogError("ExceptionLogger", "ConfigureLogFile", ex);
            }
        }

        /// <summary>
        /// this function logs all errors in file
        /// which is generated inside Try-Catch block.
        /// </summary>
        /// <param name="p_ClassName">
        /// Name of Class in which Exception is Generated.
        /// </param>
        /// <param name="p_MethodName">
        /// Name of Function in which Exception is Generated.
        /// </param>
        /// <param name="p_ExObj">
        /// Exception Object.
        /// </param>
        public static void LogError(string p_ClassName, string p_MethodName, Exception p_ExObj)
        {
            try
            {
                // Writes a blank line that separates entries in the log.
                m_objLogFile.Error("");
                m_objLogFile.Error(p_ClassName + " -> " + p_MethodName + "() : " + p_ExObj.Message);
                m_objLogFile.Error("Stack Strace :: " + p_ExObj.StackTrace);
            }
            catch (Exception ex)
            {
                // If the logger itself throws, this calls LogError again, which can recurse until
                // the stack overflows.
                LogError("ExceptionLogger", "LogError", ex);
            }
        }

        /// <summary>
        /// this function logs all the debug information.
        /// </summary>
        public static void LogDebug(string p_DebugInfo)
        {
            try
            {
                m_objLogFile.Error("Debug -> " + p_DebugInfo);
            }
            catch (Exception ex)
            {
                LogError("ExceptionLogger", "LogDebug", ex);
            }
        }

        /// <summary>
        /// this function log the infromatoin Messages.
        /// </summary>
        /// <param name="p_Info"></param>
        public static void LogInformation(string p_Info)
        {
            try
            {
                m_objLogFile.Error("Information  :: " + p_Info);
            }
            catch (Exception ex)
            {
                LogError("ExceptionLogger", "LogInformation", ex);
            }
        }

        #endregion
    }
}
