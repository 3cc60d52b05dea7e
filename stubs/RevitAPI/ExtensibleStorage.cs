// Stand-in for Revit's API (Autodesk.Revit.DB.ExtensibleStorage): schemas, and entities kept on elements.
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class DataStorage : Element
    {
        private DataStorage(Document document) : base(document, BuiltInCategory.INVALID) { }
        public static DataStorage Create(Document document) => new DataStorage(document);
    }

    public class Schema
    {
        private static readonly Dictionary<Guid, Schema> schemas = new Dictionary<Guid, Schema>();

        internal Schema(Guid guid)
        {
            GUID = guid;
            schemas.Add(guid, this);
        }

        public Guid GUID { get; }
        public static Schema Lookup(Guid guid) => schemas.TryGetValue(guid, out Schema schema) ? schema : null;
    }

    public class SchemaBuilder
    {
        private readonly Guid guid;
        public SchemaBuilder(Guid guid) { this.guid = guid; }
        public Schema Finish() => new Schema(guid);
    }

    public class Entity
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Entity() { }
        public Entity(Schema schema) { Schema = schema; }

        public Schema Schema { get; }
        public bool IsValid() => Schema != null;
        public T Get<T>(string fieldName) => values.TryGetValue(fieldName, out object value) ? (T)value : default(T);
        /// <summary>
        /// This stub accepts and stores any field name; Revit's Entity.Set throws when the schema
        /// defines no field of that name.
        /// </summary>
        public void Set<T>(string fieldName, T value) => values[fieldName] = value;
    }
}
