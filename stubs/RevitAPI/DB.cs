// Stand-in for Revit's API (Autodesk.Revit.DB): elements, parameters, documents and transactions,
// with only the members the add-in, its tests and its example call. The host's work is done for real:
// a started Transaction records what is added, deleted and edited, and Commit runs the updaters.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace Autodesk.Revit.DB
{
    public class ElementId
    {
        public static readonly ElementId InvalidElementId = new ElementId(-1);
        public ElementId(long id) { Value = id; }
        public long Value { get; }
        public override bool Equals(object obj) => obj is ElementId other && other.Value == Value;
        public override int GetHashCode() => Value.GetHashCode();
        public override string ToString() => Value.ToString();
    }

    public enum BuiltInCategory { INVALID = -1, OST_Rebar = -2009000, OST_AreaRein = -2009003 }

    public enum BuiltInParameter { REBAR_SHAPE = -1017015, REBAR_SHAPE_BEND_DETAIL_LEG_LENGTH = -1018320 }

    public enum StorageType { None, Integer, Double, String, ElementId }

    public enum ViewType { FloorPlan, EngineeringPlan, Elevation, ThreeD, Schedule, DrawingSheet, Section, Detail }

    public class Element
    {
        private readonly List<Parameter> parameters = new List<Parameter>();
        private readonly Dictionary<Guid, Entity> entities = new Dictionary<Guid, Entity>();
        internal readonly BuiltInCategory category;

        /// <summary>Host side: a new element joins the document, and counts as added inside a transaction.</summary>
        protected Element(Document document, BuiltInCategory category)
        {
            Document = document;
            this.category = category;
            Id = document.Add(this);
        }

        public ElementId Id { get; }
        public Document Document { get; }
        public string Name { get; set; } = string.Empty;

        public IList<Parameter> GetOrderedParameters() => parameters.ToList();
        public Parameter get_Parameter(Guid guid) => parameters.FirstOrDefault(p => p.IsShared && p.GUID == guid);
        public Parameter get_Parameter(BuiltInParameter parameterId) => parameters.FirstOrDefault(p => p.Id.Value == (long)parameterId);
        public Parameter LookupParameter(string name) => parameters.FirstOrDefault(p => p.Definition.Name == name);
        internal void AddParameter(Parameter parameter) => parameters.Add(parameter);

        public Entity GetEntity(Schema schema) => entities.TryGetValue(schema.GUID, out Entity entity) ? entity : new Entity();
        public void SetEntity(Entity entity) => entities[entity.Schema.GUID] = entity;

        public static ChangeType GetChangeTypeElementAddition() => new ChangeType("Addition");
        public static ChangeType GetChangeTypeElementDeletion() => new ChangeType("Deletion");
        public static ChangeType GetChangeTypeGeometry() => new ChangeType("Geometry");
        public static ChangeType GetChangeTypeParameter(Parameter parameter)
        {
            if (parameter == null)
            {
                throw new Autodesk.Revit.Exceptions.ArgumentNullException("parameter");
            }
            return new ChangeType("Parameter " + parameter.Id.Value);
        }
    }

    public class Definition
    {
        internal Definition(string name) { Name = name; }
        public string Name { get; }
    }

    public class Parameter
    {
        private readonly Element element;
        private object value;

        /// <summary>Host side: a parameter of the element; it is shared when it has a GUID, and one name has one Id in a document.</summary>
        public Parameter(Element element, string name, StorageType storageType, Guid guid)
            : this(element, element.Document.ParameterId(name), name, storageType)
        {
            GUID = guid;
        }

        /// <summary>Host side: a built-in parameter of the element.</summary>
        public Parameter(Element element, BuiltInParameter parameterId, string name, StorageType storageType)
            : this(element, new ElementId((long)parameterId), name, storageType) { }

        private Parameter(Element element, ElementId id, string name, StorageType storageType)
        {
            this.element = element;
            Id = id;
            Definition = new Definition(name);
            StorageType = storageType;
            element.AddParameter(this);
        }

        public ElementId Id { get; }
        public Definition Definition { get; }
        public Guid GUID { get; }
        public bool IsShared => GUID != Guid.Empty;
        public StorageType StorageType { get; }

        public bool Set(int value) => Change(value);
        public bool Set(string value) => Change(value);
        public bool Set(ElementId value) => Change(value);
        public bool Set(double value)
        {
            // A length or an angle changes the element's geometry too.
            element.Document.Changed(element, Element.GetChangeTypeGeometry());
            return Change(value);
        }

        public int AsInteger() => value is int i ? i : 0;
        public double AsDouble() => value is double d ? d : 0;
        public string AsString() => value as string;
        public ElementId AsElementId() => value as ElementId ?? ElementId.InvalidElementId;

        private bool Change(object newValue)
        {
            value = newValue;
            element.Document.Changed(element, Element.GetChangeTypeParameter(this));
            return true;
        }
    }

    public class View : Element
    {
        public View(Document document, ViewType viewType) : base(document, BuiltInCategory.INVALID) { ViewType = viewType; }
        public ViewType ViewType { get; }
    }

    public class Document
    {
        private static long lastId;
        private readonly Dictionary<ElementId, Element> elements = new Dictionary<ElementId, Element>();
        private readonly Dictionary<string, ElementId> parameterIds = new Dictionary<string, ElementId>();

        /// <summary>The changes of the open transaction, by element; null while none records.</summary>
        internal Dictionary<Element, HashSet<ChangeType>> changes;

        public View ActiveView { get; set; }

        /// <summary>Stand-in only: the failures posted to this document, in order.</summary>
        public List<FailureMessage> PostedFailures { get; } = new List<FailureMessage>();

        public Element GetElement(ElementId id) => id != null && elements.TryGetValue(id, out Element element) ? element : null;

        /// <summary>
        /// Only the given id is returned in this stub, while Revit's Delete also removes dependent
        /// elements and returns their ids too.
        /// </summary>
        public ICollection<ElementId> Delete(ElementId elementId)
        {
            Changed(elements[elementId], Element.GetChangeTypeElementDeletion());
            elements.Remove(elementId);
            return new List<ElementId> { elementId };
        }

        public FailureMessageKey PostFailure(FailureMessage failure)
        {
            if (!FailureDefinition.Definitions.ContainsKey(failure.GetFailureDefinitionId()))
            {
                throw new Autodesk.Revit.Exceptions.ArgumentException("The failure definition was never created.");
            }
            PostedFailures.Add(failure);
            return new FailureMessageKey();
        }

        internal IEnumerable<Element> Elements => elements.Values;

        internal ElementId Add(Element element)
        {
            var id = new ElementId(++lastId);
            elements.Add(id, element);
            Changed(element, Element.GetChangeTypeElementAddition());
            return id;
        }

        internal ElementId ParameterId(string name)
        {
            if (!parameterIds.TryGetValue(name, out ElementId id))
            {
                parameterIds[name] = id = new ElementId(++lastId);
            }
            return id;
        }

        /// <summary>Records a change in the open transaction; an element added in it counts as added only.</summary>
        internal void Changed(Element element, ChangeType changeType)
        {
            // With no transaction open, the change still takes effect but nothing is recorded in
            // this stub; Revit instead throws ModificationOutsideTransactionException for any
            // change made outside a transaction.
            if (changes == null)
            {
                return;
            }
            if (!changes.TryGetValue(element, out HashSet<ChangeType> types))
            {
                changes[element] = types = new HashSet<ChangeType>();
            }
            if (changeType.Equals(Element.GetChangeTypeElementDeletion()))
            {
                types.Clear();
            }
            if (!types.Contains(Element.GetChangeTypeElementAddition()))
            {
                types.Add(changeType);
            }
        }
    }

    public enum TransactionStatus { Uninitialized, Started, Committed }

    public class Transaction
    {
        private readonly Document document;

        public Transaction(Document document, string name) { this.document = document; }

        /// <summary>
        /// A second Start in this stub silently discards the changes recorded so far; Revit refuses
        /// to start a transaction while another one is open in the document.
        /// </summary>
        public TransactionStatus Start()
        {
            document.changes = new Dictionary<Element, HashSet<ChangeType>>();
            return TransactionStatus.Started;
        }

        /// <summary>Runs each registered updater once on the recorded changes that match its triggers;
        /// what an updater changes is not recorded, so it does not trigger again.</summary>
        public TransactionStatus Commit()
        {
            var changes = document.changes;
            document.changes = null;
            UpdaterRegistry.Run(document, changes);
            return TransactionStatus.Committed;
        }
    }

    public class FilteredElementCollector : IEnumerable<Element>
    {
        private readonly Document document;
        private Type type = typeof(Element);

        public FilteredElementCollector(Document document) { this.document = document; }

        public FilteredElementCollector OfClass(Type type)
        {
            this.type = type;
            return this;
        }

        public Element FirstElement() => this.FirstOrDefault();
        /// <summary>
        /// Iterating with no filter applied yields every element in this stub; Revit's collector
        /// throws if no filter has been applied.
        /// </summary>
        public IEnumerator<Element> GetEnumerator() => document.Elements.Where(type.IsInstanceOfType).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public abstract class ElementFilter
    {
        public abstract bool PassesFilter(Element element);
    }

    public class ElementCategoryFilter : ElementFilter
    {
        private readonly BuiltInCategory category;
        public ElementCategoryFilter(BuiltInCategory category) { this.category = category; }
        public override bool PassesFilter(Element element) => element.category == category;
    }

    public class CategorySet { }

    public class ElementSet { }

    public class ForgeTypeId
    {
        public ForgeTypeId(string typeId) { TypeId = typeId; }
        public string TypeId { get; }
    }

    public static class UnitTypeId
    {
        public static ForgeTypeId Meters { get; } = new ForgeTypeId("autodesk.unit.unit:meters-1.0.1");
        public static ForgeTypeId Degrees { get; } = new ForgeTypeId("autodesk.unit.unit:degrees-1.0.1");
    }

    public static class UnitUtils
    {
        /// <summary>Internal units are feet for lengths and radians for angles.</summary>
        public static double ConvertFromInternalUnits(double value, ForgeTypeId unitTypeId)
        {
            // This stub matches units by reference and converts only meters and degrees, throwing
            // for every other unit, while Revit's UnitUtils converts any unit it defines.
            if (unitTypeId == UnitTypeId.Meters)
            {
                return value * 0.3048;
            }
            if (unitTypeId == UnitTypeId.Degrees)
            {
                return value * 180 / Math.PI;
            }
            throw new Autodesk.Revit.Exceptions.ArgumentException("Unit not handled by the stand-in: " + unitTypeId.TypeId);
        }
    }
}
