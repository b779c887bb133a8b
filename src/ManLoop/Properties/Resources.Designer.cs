namespace ManLoop.Properties
{
    /// <summary>
    /// A strongly-typed resource class, for looking up localized strings and images.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal Resources()
        {
        }

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("ManLoop.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap ListAddBelow
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ListAddBelow"); }
        }

        internal static global::System.Drawing.Bitmap ListDelete
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ListDelete"); }
        }
    }
}
