using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace Updaters_Rebar
{
    /// <summary>
    /// Aplicacion externa que Revit inicia con el manifiesto Updaters_Rebar.addin
    /// </summary>
    public class App : IExternalApplication
    {
        /// <summary>
        /// Kept for the button's command, which registers the site-bend trigger too.
        /// </summary>
        internal static FailureDefinitionId failId;
        internal static AddInId addInId;

        public Result OnStartup(UIControlledApplication application)
        {
            addInId = application.ActiveAddInId;
            failId = FailuresUtils.RegisterFailuredRebarLock();
            UpdaterRebar.RegisterUpdaters(addInId, failId);

            // The site-bend parameter is read from a rebar of each opened document.
            application.ControlledApplication.DocumentOpened += (sender, e) => RebarUpdaterUtils.RegisterTiggerParameterDO(e.Document, failId, addInId);

            RibbonPanel panel = application.CreateRibbonPanel("Updaters Rebar");
            panel.AddItem(CreatePushButtons.PushButton("Updaters_Rebar.AvailabilityModelView"));
            return Result.Succeeded;
        }

        public Result OnShutdown(UIControlledApplication application)
        {
            return Result.Succeeded;
        }
    }
}
