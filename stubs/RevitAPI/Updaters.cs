// Stand-in for Revit's API (Autodesk.Revit.DB): dynamic model updaters, their registry and triggers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum ChangePriority { Structure }

    public interface IUpdater
    {
        void Execute(UpdaterData data);
        string GetAdditionalInformation();
        ChangePriority GetChangePriority();
        UpdaterId GetUpdaterId();
        string GetUpdaterName();
    }

    public class AddInId
    {
        public AddInId(Guid val) { GUID = val; }
        public Guid GUID { get; }
        public override bool Equals(object obj) => obj is AddInId other && other.GUID == GUID;
        public override int GetHashCode() => GUID.GetHashCode();
    }

    public class UpdaterId
    {
        private readonly AddInId addInId;
        private readonly Guid guid;
        public UpdaterId(AddInId addInId, Guid guid) { this.addInId = addInId; this.guid = guid; }
        public override bool Equals(object obj) => obj is UpdaterId other && Equals(other.addInId, addInId) && other.guid == guid;
        public override int GetHashCode() => guid.GetHashCode();
    }

    public class ChangeType
    {
        private readonly string kind;
        internal ChangeType(string kind) { this.kind = kind; }
        public override bool Equals(object obj) => obj is ChangeType other && other.kind == kind;
        public override int GetHashCode() => kind.GetHashCode();
    }

    public class UpdaterData
    {
        private readonly Document document;
        private readonly Dictionary<ElementId, List<ChangeType>> triggered;

        internal UpdaterData(Document document, Dictionary<ElementId, List<ChangeType>> triggered)
        {
            this.document = document;
            this.triggered = triggered;
        }

        public Document GetDocument() => document;
        public ICollection<ElementId> GetAddedElementIds() => Ids(t => t.Contains(Element.GetChangeTypeElementAddition()));
        public ICollection<ElementId> GetDeletedElementIds() => Ids(t => t.Contains(Element.GetChangeTypeElementDeletion()));
        public ICollection<ElementId> GetModifiedElementIds() => Ids(t => !t.Contains(Element.GetChangeTypeElementAddition()) && !t.Contains(Element.GetChangeTypeElementDeletion()));
        public bool IsChangeTriggered(ElementId id, ChangeType type) => triggered.TryGetValue(id, out List<ChangeType> types) && types.Contains(type);

        private ICollection<ElementId> Ids(Func<List<ChangeType>, bool> kind) => triggered.Where(x => kind(x.Value)).Select(x => x.Key).ToList();
    }

    public static class UpdaterRegistry
    {
        private static readonly Dictionary<UpdaterId, IUpdater> updaters = new Dictionary<UpdaterId, IUpdater>();
        private static readonly List<Tuple<UpdaterId, ElementFilter, ChangeType>> triggers = new List<Tuple<UpdaterId, ElementFilter, ChangeType>>();

        /// <summary>
        /// isOptional is ignored in this stub, unlike Revit, which keeps it to decide whether a
        /// document changed by the updater warns when it is later opened without that updater.
        /// </summary>
        public static void RegisterUpdater(IUpdater updater, bool isOptional) => updaters.Add(updater.GetUpdaterId(), updater);

        public static void AddTrigger(UpdaterId id, ElementFilter filter, ChangeType change)
        {
            if (!updaters.ContainsKey(id))
            {
                throw new Autodesk.Revit.Exceptions.ArgumentException("The updater is not registered.");
            }
            triggers.Add(Tuple.Create(id, filter, change));
        }

        /// <summary>Runs each updater once with the changes that one of its triggers matches.</summary>
        internal static void Run(Document document, Dictionary<Element, HashSet<ChangeType>> changes)
        {
            foreach (var updater in updaters)
            {
                var triggered = new Dictionary<ElementId, List<ChangeType>>();
                foreach (var change in changes)
                {
                    var types = change.Value.Where(type => triggers.Any(t => t.Item1.Equals(updater.Key) && t.Item3.Equals(type) && t.Item2.PassesFilter(change.Key))).ToList();
                    if (types.Any())
                    {
                        triggered[change.Key.Id] = types;
                    }
                }
                if (triggered.Any())
                {
                    updater.Value.Execute(new UpdaterData(document, triggered));
                }
            }
        }
    }
}
