/*
 * Gives typed access to the embedded pictures through one ResourceManager, made on first use, for
 * the resource named PrinoVex.ImportMigration.Properties.Resources in this assembly. Each property
 * fetches its picture by name from that manager and casts it to Bitmap.
 */
namespace PrinoVex.ImportMigration.Properties
{
    /// <summary>
    /// Strongly typed access to the pictures in Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The check is unlocked, so concurrent first reads may each create a manager, and
                // the last assignment is the one kept.
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("PrinoVex.ImportMigration.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// A name missing from the resources makes GetObject return null, so the property is null;
        /// a resource of another type fails the cast with InvalidCastException.
        /// </summary>
        internal static global::System.Drawing.Bitmap back { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("back"); } }
        internal static global::System.Drawing.Bitmap back3 { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("back3"); } }
        internal static global::System.Drawing.Bitmap sectionheader { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("sectionheader"); } }
        internal static global::System.Drawing.Bitmap access { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("access"); } }
        internal static global::System.Drawing.Bitmap denied { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("denied"); } }
        internal static global::System.Drawing.Bitmap pending { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("pending"); } }
        internal static global::System.Drawing.Bitmap complete { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("complete"); } }
    }
}
