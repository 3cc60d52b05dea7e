using System.IO;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Example;
using Xunit;

// Revit's registries are static: the add-in starts once, and the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Updaters_Rebar.Tests
{
    /// <summary>
    /// Starts the add-in once per run through its manifest and App.OnStartup, and opens documents in it.
    /// </summary>
    internal static class AddIn
    {
        internal static readonly UIControlledApplication Application =
            Host.Start(Path.Combine(Path.GetDirectoryName(typeof(AddIn).Assembly.Location), "Updaters_Rebar.addin"), out _);

        /// <summary>A document with a 3D view and a bar of A 1.25 m and B 0.80 m, opened.</summary>
        internal static Document Open(out Rebar bar)
        {
            Document doc = Host.NewDocument();
            bar = Host.AddBar(doc, 1.25, 0.8);
            Application.ControlledApplication.OpenDocument(doc);
            return doc;
        }
    }
}
