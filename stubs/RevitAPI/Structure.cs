// Stand-in for Revit's API (Autodesk.Revit.DB.Structure): the reinforcement element classes.
// Revit creates them through its own commands; here the host builds them in a document.
namespace Autodesk.Revit.DB.Structure
{
    public class Rebar : Element
    {
        public Rebar(Document document) : base(document, BuiltInCategory.OST_Rebar) { }
    }

    public class RebarShape : Element
    {
        public RebarShape(Document document) : base(document, BuiltInCategory.OST_Rebar) { }
    }

    public class RebarContainer : Element
    {
        public RebarContainer(Document document) : base(document, BuiltInCategory.OST_Rebar) { }
    }

    public class RebarInSystem : Element
    {
        public RebarInSystem(Document document) : base(document, BuiltInCategory.OST_Rebar) { }
    }

    public class RebarBarType : Element
    {
        public RebarBarType(Document document) : base(document, BuiltInCategory.OST_Rebar) { }
    }

    public class AreaReinforcement : Element
    {
        public AreaReinforcement(Document document) : base(document, BuiltInCategory.OST_AreaRein) { }
    }
}
