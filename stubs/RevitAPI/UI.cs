// Stand-in for Revit's API (RevitAPIUI and the application services): the add-in's start-up, its
// ribbon, commands and their context. The host builds these objects; TaskDialog writes to the console.
using System;
using System.Windows.Media;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;

namespace Autodesk.Revit.Exceptions
{
    public class ArgumentException : System.ArgumentException
    {
        public ArgumentException(string message) : base(message) { }
    }

    public class ArgumentNullException : ArgumentException
    {
        public ArgumentNullException(string parameterName) : base("The input argument \"" + parameterName + "\" should not be null.") { }
    }
}

namespace Autodesk.Revit.Attributes
{
    public enum TransactionMode { Manual, ReadOnly }

    [AttributeUsage(AttributeTargets.Class)]
    public class TransactionAttribute : Attribute
    {
        public TransactionAttribute(TransactionMode mode) { Mode = mode; }
        public TransactionMode Mode { get; }
    }
}

namespace Autodesk.Revit.DB.Events
{
    public class DocumentOpenedEventArgs : EventArgs
    {
        public DocumentOpenedEventArgs(Document document) { Document = document; }
        public Document Document { get; }
    }
}

namespace Autodesk.Revit.ApplicationServices
{
    public class Application { }

    public class ControlledApplication
    {
        public event EventHandler<DocumentOpenedEventArgs> DocumentOpened;

        /// <summary>Host side: opens a document that the host built, and raises DocumentOpened.</summary>
        public void OpenDocument(Document document) => DocumentOpened?.Invoke(this, new DocumentOpenedEventArgs(document));
    }
}

namespace Autodesk.Revit.UI.Selection
{
    public class Selection { }
}

namespace Autodesk.Revit.UI
{
    public enum Result { Failed = -1, Succeeded = 0, Cancelled = 1 }

    public enum TaskDialogResult { None, Ok }

    public enum ContextualHelpType { Url }

    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);
        Result OnShutdown(UIControlledApplication application);
    }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public interface IExternalCommandAvailability
    {
        bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories);
    }

    public class UIControlledApplication
    {
        public UIControlledApplication(AddInId activeAddInId) { ActiveAddInId = activeAddInId; }
        public AddInId ActiveAddInId { get; }
        public ControlledApplication ControlledApplication { get; } = new ControlledApplication();
        /// <summary>
        /// The panel name is ignored and nothing is shown in this stub, unlike Revit, which adds a
        /// panel with that name to the Add-Ins tab.
        /// </summary>
        public RibbonPanel CreateRibbonPanel(string panelName) => new RibbonPanel();
    }

    public class RibbonPanel
    {
        public RibbonItem AddItem(RibbonItemData itemData) => new RibbonItem();
    }

    public class RibbonItem { }

    public class RibbonItemData { }

    public class ContextualHelp
    {
        public ContextualHelp(ContextualHelpType helpType, string helpPath) { }
    }

    public class PushButtonData : RibbonItemData
    {
        public PushButtonData(string name, string text, string assemblyName, string className) { }
        public ImageSource Image { get; set; }
        public ImageSource LargeImage { get; set; }
        public ImageSource ToolTipImage { get; set; }
        public string ToolTip { get; set; }
        public string LongDescription { get; set; }
        public string AvailabilityClassName { get; set; }
        public void SetContextualHelp(ContextualHelp contextualHelp) { }
    }

    public static class TaskDialog
    {
        public static TaskDialogResult Show(string title, string mainInstruction)
        {
            Console.WriteLine(title + ": " + mainInstruction);
            return TaskDialogResult.Ok;
        }
    }

    public class UIDocument
    {
        public UIDocument(Document document) { Document = document; }
        public Document Document { get; }
        public Selection.Selection Selection { get; } = new Selection.Selection();
    }

    public class UIApplication
    {
        public UIApplication(Application application) { Application = application; }
        public Application Application { get; }
        /// <summary>
        /// ActiveUIDocument can be set here so a caller picks the document, unlike Revit, where it
        /// is read-only and follows the active view.
        /// </summary>
        public UIDocument ActiveUIDocument { get; set; }
    }

    public class ExternalCommandData
    {
        public UIApplication Application { get; set; }
    }
}
