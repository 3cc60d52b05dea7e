/*
 * Plays Revit's part for the example. Start reads the manifest's AddIn element, loads the named
 * assembly and runs that class's OnStartup with an application carrying the manifest's AddInId.
 * NewDocument, AddBar and AddRecords then build a document whose bars carry the QC_ parameters and
 * whose DataStorage holds the lock list and the sheet map. Edit wraps a change between Start and
 * Commit, so the document records it and the commit passes it to the updaters. Fields prints a
 * bar's QC_ values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using LibraryRevit;

namespace Example
{
    /// <summary>
    /// The host's part, as Revit does it: starts the add-in from its manifest, builds documents with
    /// bars and the records another tool keeps, and makes edits in transactions.
    /// </summary>
    public static class Host
    {
        /// <summary>
        /// Only these names have fixed GUIDs; QC_DimB to QC_DimRE get one from SharedGuid on first
        /// use, and it is kept so every later bar carries the same GUID for the same name.
        /// </summary>
        private static readonly Dictionary<string, Guid> sharedGuids = new Dictionary<string, Guid>
        {
            { "QC_Color", SharedParametersGuid.Color }, { "QC_Multiply", SharedParametersGuid.Multiply },
            { "QC_Sheet", SharedParametersGuid.Sheet }, { "QC_DimA", SharedParametersGuid.DimA },
            { "QC_Shape", SharedParametersGuid.Shape }, { "QC_ShapeEdit", SharedParametersGuid.ShapeEdit },
            { "QC_BendSite", SharedParametersGuid.BendSite }, { "QC_Frozen", SharedParametersGuid.Frozen },
            { "QC_Length", SharedParametersGuid.Length },
        };

        /// <summary>Loads the class that the manifest names, with its AddInId, and calls its OnStartup.</summary>
        public static UIControlledApplication Start(string manifestPath, out Assembly assembly)
        {
            XElement addIn = XDocument.Load(manifestPath).Root.Element("AddIn");
            // The assembly named in the manifest is resolved against the manifest's folder; if the
            // manifest gives an absolute path, Path.Combine returns that path unchanged.
            assembly = Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(manifestPath), addIn.Element("Assembly").Value));
            string className = addIn.Element("FullClassName").Value;
            // The AddInId comes from the manifest's GUID text, so a malformed value throws here
            // before any add-in code runs.
            var application = new UIControlledApplication(new AddInId(new Guid(addIn.Element("AddInId").Value)));
            try
            {
                ((IExternalApplication)assembly.CreateInstance(className)).OnStartup(application);
            }
            catch (Exception e)
            {
                // A throwing OnStartup is only reported, and the application is still returned, so
                // the example goes on with whatever the add-in registered before the exception.
                Console.WriteLine("External Application Startup Failure: " + className + " threw " + e.GetType().Name + ": " + e.Message);
            }
            return application;
        }

        /// <summary>
        /// The view created here becomes ActiveView, and its ViewType is what Program reports
        /// beside the button's availability; the default is a 3D view.
        /// </summary>
        public static Document NewDocument(ViewType viewType = ViewType.ThreeD)
        {
            var doc = new Document();
            doc.ActiveView = new View(doc, viewType);
            return doc;
        }

        /// <summary>A bar of shape "21" with dimensions A and B in meters and every QC_ field.</summary>
        public static Rebar AddBar(Document doc, double a, double b)
        {
            var bar = new Rebar(doc);
            // The shape is a separate RebarShape element named "21", and REBAR_SHAPE stores only
            // its id.
            new Parameter(bar, BuiltInParameter.REBAR_SHAPE, "Shape", StorageType.ElementId).Set(new RebarShape(doc) { Name = "21" }.Id);
            new Parameter(bar, BuiltInParameter.REBAR_SHAPE_BEND_DETAIL_LEG_LENGTH, "Bend Leg Length", StorageType.Double).Set(0.5);
            foreach (string name in new[] { "A", "B", "C", "D", "E", "F", "G", "H", "I", "Alfa", "Beta", "Gamma", "RD", "RE" })
            {
                // Each dimension comes as a plain, non-shared double (Guid.Empty), paired with a
                // shared string QC_Dim twin that starts empty.
                new Parameter(bar, name, StorageType.Double, Guid.Empty).Set(0.0);
                new Parameter(bar, "QC_Dim" + name, StorageType.String, SharedGuid("QC_Dim" + name)).Set(string.Empty);
            }
            foreach (string name in new[] { "QC_Color", "QC_Multiply", "QC_ShapeEdit", "QC_BendSite", "QC_Frozen" })
            {
                // The flag fields start at 0 and the text fields below start as empty strings, so
                // Fields prints every QC_ field from the start.
                new Parameter(bar, name, StorageType.Integer, SharedGuid(name)).Set(0);
            }
            foreach (string name in new[] { "QC_Sheet", "QC_Shape", "QC_Length" })
            {
                new Parameter(bar, name, StorageType.String, SharedGuid(name)).Set(string.Empty);
            }
            // Dimensions arrive in meters and are stored in feet, Revit's internal length unit: a
            // = 1.5 gives 1.5 / 0.3048 ≈ 4.921.
            bar.LookupParameter("A").Set(a / 0.3048);
            bar.LookupParameter("B").Set(b / 0.3048);
            return bar;
        }

        /// <summary>The lock list and the rebar -> sheet map, as the other tool keeps them.</summary>
        public static DataStorage AddRecords(Document doc, IList<ElementId> locked, IDictionary<ElementId, ElementId> sheets)
        {
            DataStorage storage = DataStorage.Create(doc);
            // The schema is looked up before it is built because the stub's registry throws on a
            // second Finish for the same GUID, so a second AddRecords call reuses the schema the
            // first one made.
            var lockEntity = new Entity(Schema.Lookup(DataStorageLockSettings.SchemaGuid) ?? new SchemaBuilder(DataStorageLockSettings.SchemaGuid).Finish());
            lockEntity.Set(DataStorageLockSettings.FieldName, locked);
            storage.SetEntity(lockEntity);
            var sheetEntity = new Entity(Schema.Lookup(DataStorageSheetSettings.SchemaGuid) ?? new SchemaBuilder(DataStorageSheetSettings.SchemaGuid).Finish());
            sheetEntity.Set(DataStorageSheetSettings.FieldName, sheets);
            storage.SetEntity(sheetEntity);
            return storage;
        }

        /// <summary>Makes the change in a transaction, as a user's edit does; the commit runs the updaters.</summary>
        public static void Edit(Document doc, Action change)
        {
            // Only what happens between Start and Commit is recorded, so changes made outside Edit
            // reach no updater.
            var transaction = new Transaction(doc, "Edit");
            transaction.Start();
            change();
            transaction.Commit();
        }

        public static string Fields(Element bar)
        {
            // Parameters are listed in the order they were added; integers print as numbers and
            // strings as stored, so an unset string leaves nothing after the sign, as in
            // "QC_Sheet=".
            return string.Join(" ", bar.GetOrderedParameters()
                .Where(x => x.Definition.Name.StartsWith("QC_"))
                .Select(x => x.Definition.Name + "=" + (x.StorageType == StorageType.Integer ? x.AsInteger().ToString() : x.AsString())));
        }

        private static Guid SharedGuid(string name)
        {
            // An unknown name gets a new random GUID that is stored in the table, so it stays the
            // same for the rest of the run.
            if (!sharedGuids.TryGetValue(name, out Guid guid))
            {
                sharedGuids[name] = guid = Guid.NewGuid();
            }
            return guid;
        }
    }
}
