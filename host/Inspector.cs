/*
 * Fills objects from the JSON files under DataFolder. File parses each file once and caches its
 * root. Make creates an instance: a ScriptableObject through CreateInstance, anything else through
 * its parameterless constructor, which may be private. Apply then sets each named field, searching
 * up the base-type chain, and converts every value through Read. Read calls back into Make for
 * nested objects, so one JSON tree becomes a whole object graph. Assets must be filled before any
 * JSON refers to "@name", because a name that is not registered makes the dictionary lookup throw.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Plays the Inspector: fills a script's serialized fields from the plain JSON under data/.
    /// A JSON object names fields; "$type" picks a subclass; a string "@name" is an asset (prefab,
    /// ScriptableObject) registered by name; [x, y, z] fills a vector or a colour.
    /// </summary>
    public static class Inspector
    {
        /// <summary>
        /// Keyed by the name after the "@". Read returns the stored object unchanged for any field
        /// type, so the registered object must be assignable to the field, or SetValue throws.
        /// </summary>
        public static readonly Dictionary<string, object> Assets = new Dictionary<string, object>();
        /// <summary>
        /// Parsed roots keyed by file name. Each file is read from disk once per process, so later
        /// edits to the file are not seen.
        /// </summary>
        private static readonly Dictionary<string, JsonElement> m_Files = new Dictionary<string, JsonElement>();
        private const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Changing this after a file has loaded does not reload that file, because the cache is
        /// keyed by name only.
        /// </summary>
        public static string DataFolder = Path.Combine(AppContext.BaseDirectory, "data");

        /// <summary>The root of data/NAME.json.</summary>
        public static JsonElement File(string name)
        {
            if (!m_Files.TryGetValue(name, out JsonElement root))
            {
                // Comments and trailing commas are accepted in the data files.
                using (JsonDocument document = JsonDocument.Parse(System.IO.File.ReadAllText(Path.Combine(DataFolder, name + ".json")), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
                {
                    // The root is cloned because a JsonElement is only valid while its
                    // JsonDocument lives, and the using block disposes the document.
                    root = document.RootElement.Clone();
                }
                m_Files[name] = root;
            }
            return root;
        }

        /// <summary>Sets the fields that the JSON object names, leaving the others as they are.</summary>
        public static T Apply<T>(T target, JsonElement json)
        {
            foreach (JsonProperty property in json.EnumerateObject())
            {
                // "$type" is used by Make to pick the class, so it is not treated as a field.
                if (property.Name == "$type")
                {
                    continue;
                }
                // The runtime type is searched, so fields of a subclass chosen by "$type" are
                // found.
                FieldInfo field = FindField(target.GetType(), property.Name);
                if (field == null)
                {
                    // An unknown key fails the whole load rather than being ignored.
                    throw new InvalidDataException(target.GetType().Name + " has no field " + property.Name);
                }
                field.SetValue(target, Read(field.FieldType, property.Value));
            }
            return target;
        }

        /// <summary>A new object of the type (or of the JSON's "$type") with its fields filled.</summary>
        public static object Make(Type type, JsonElement json)
        {
            if (json.TryGetProperty("$type", out JsonElement name))
            {
                // "$type" is matched by simple class name, first in the asked type's assembly and
                // then in the assembly holding Quanenex.BaseClass. First throws when no type has
                // that name, and when two types share the name, the first one found wins.
                type = type.Assembly.GetTypes().Concat(typeof(Quanenex.BaseClass).Assembly.GetTypes())
                    .First(t => t.Name == name.GetString());
            }
            // The true argument lets Activator use a non-public parameterless constructor.
            object target = typeof(ScriptableObject).IsAssignableFrom(type)
                ? ScriptableObject.CreateInstance(type)
                : Activator.CreateInstance(type, true);
            return Apply(target, json);
        }

        private static FieldInfo FindField(Type type, string name)
        {
            for (; type != null; type = type.BaseType)
            {
                // DeclaredOnly is used at each level because a plain GetField does not return
                // private fields declared by base classes. When names are shadowed, the most
                // derived declaration wins.
                FieldInfo field = type.GetField(name, Fields | BindingFlags.DeclaredOnly);
                if (field != null)
                {
                    return field;
                }
            }
            return null;
        }

        public static object Read(Type type, JsonElement json)
        {
            if (json.ValueKind == JsonValueKind.Null)
            {
                return null;
            }
            // This check comes before the type checks, so even a string field whose text starts
            // with "@" receives an asset, not the text.
            if (json.ValueKind == JsonValueKind.String && json.GetString().StartsWith("@"))
            {
                return Assets[json.GetString().Substring(1)];
            }
            if (type == typeof(string))
            {
                return json.GetString();
            }
            if (type.IsEnum)
            {
                // Enums accept either a member name or its number.
                return json.ValueKind == JsonValueKind.String ? Enum.Parse(type, json.GetString()) : Enum.ToObject(type, json.GetInt32());
            }
            if (type.IsPrimitive || type == typeof(decimal))
            {
                // Numbers pass through double and Convert, which rounds half to even; 2.5 in an
                // int field becomes 2, and 3.5 becomes 4. A JSON string here makes GetDouble
                // throw.
                return Convert.ChangeType(json.ValueKind == JsonValueKind.True || json.ValueKind == JsonValueKind.False ? (object)json.GetBoolean() : json.GetDouble(), type);
            }
            if (type == typeof(DateTime))
            {
                // DateTime.Parse follows the current culture's date format.
                return DateTime.Parse(json.GetString());
            }
            if (type.IsArray)
            {
                Type item = type.GetElementType();
                // Items are read into object[] first, and Array.Copy then unboxes them into a
                // typed array such as int[] or Vector3[].
                object[] items = json.EnumerateArray().Select(e => Read(item, e)).ToArray();
                Array array = Array.CreateInstance(item, items.Length);
                Array.Copy(items, array, items.Length);
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (JsonElement e in json.EnumerateArray())
                {
                    list.Add(Read(type.GetGenericArguments()[0], e));
                }
                return list;
            }
            // Any other array is read as floats. [1, 2] becomes a Vector2 for a Vector2 field, but
            // (1, 2, 0) for any other non-Color field. A Color takes alpha 1 when only three
            // values are given. Too few values throw IndexOutOfRangeException.
            if (json.ValueKind == JsonValueKind.Array)
            {
                float[] v = json.EnumerateArray().Select(e => e.GetSingle()).ToArray();
                if (type == typeof(Color))
                {
                    return new Color(v[0], v[1], v[2], v.Length > 3 ? v[3] : 1f);
                }
                if (type == typeof(Vector2))
                {
                    return new Vector2(v[0], v[1]);
                }
                return new Vector3(v[0], v[1], v.Length > 2 ? v[2] : 0f);
            }
            // Anything else is a JSON object and always becomes a new instance, so a nested object
            // replaces the field's current value instead of merging into it.
            return Make(type, json);
        }
    }
}
