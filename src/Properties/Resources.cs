using System.Drawing;

namespace Updaters_Rebar.Properties
{
    /// <summary>
    /// The ribbon images, embedded as PNG files beside this class. The art is missing: both are
    /// blank placeholders.
    /// </summary>
    internal class Resources
    {
        internal static Bitmap Icon => Load("Icon.png");

        internal static Bitmap QuaviriaToolTip => Load("QuaviriaToolTip.png");

        private static Bitmap Load(string name)
        {
            return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("Updaters_Rebar.Properties." + name));
        }
    }
}
