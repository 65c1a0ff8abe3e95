// Stands in for the JsonFx.Json library (JsonReader, JsonWriter). Text is parsed and written by
// Newtonsoft.Json; values are bound here the way JsonFx binds them: public fields and settable
// properties matched to JSON keys by exact name (unknown keys skipped), arrays, lists, sets,
// dictionaries, enums by name. A JSON array read into an `object` or `System.Array` slot becomes a
// typed array when all its items share one type (e.g. [[1,2],[3,4]] gives int[][]), else object[];
// a JSON object read there becomes Dictionary<string, object>.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using Newtonsoft.Json.Linq;

namespace JsonFx.Json
{
	public class JsonReader
	{
		private readonly string source;

		public JsonReader(string input)
		{
			source = input;
		}

		// Reads the text as a value of the given type. Empty text reads as null.
		public object Deserialize(Type type)
		{
			if (string.IsNullOrWhiteSpace(source))
			{
				return null;
			}
			Newtonsoft.Json.JsonTextReader reader = new Newtonsoft.Json.JsonTextReader(new StringReader(source));
			reader.DateParseHandling = Newtonsoft.Json.DateParseHandling.None;
			reader.FloatParseHandling = Newtonsoft.Json.FloatParseHandling.Double;
			return Bind(JToken.ReadFrom(reader, new JsonLoadSettings { CommentHandling = CommentHandling.Ignore }), type);
		}

		private static object Bind(JToken token, Type type)
		{
			if (token.Type == JTokenType.Null || token.Type == JTokenType.Undefined)
			{
				return type.IsValueType ? Activator.CreateInstance(type) : null;
			}
			if (type == typeof(object) || type == typeof(Array))
			{
				return Untyped(token);
			}
			Type underlying = Nullable.GetUnderlyingType(type);
			if (underlying != null)
			{
				return Bind(token, underlying);
			}
			JValue value = token as JValue;
			if (value != null)
			{
				if (type.IsEnum)
				{
					if (value.Type == JTokenType.String)
					{
						return Enum.Parse(type, (string)value.Value);
					}
					return Enum.ToObject(type, Convert.ToInt64(value.Value, CultureInfo.InvariantCulture));
				}
				return Convert.ChangeType(value.Value, type, CultureInfo.InvariantCulture);
			}
			JArray array = token as JArray;
			if (array != null)
			{
				if (type.IsArray)
				{
					Type itemType = type.GetElementType();
					Array result = Array.CreateInstance(itemType, array.Count);
					for (int i = 0; i < array.Count; i++)
					{
						result.SetValue(Bind(array[i], itemType), i);
					}
					return result;
				}
				// List<T>, HashSet<T>, ArrayList...: anything with an Add(item) method.
				Type elementType = ItemType(type, typeof(IEnumerable<>), 0);
				object collection = Activator.CreateInstance(type, true);
				MethodInfo add = type.GetMethod("Add", new Type[] { elementType });
				foreach (JToken item in array)
				{
					add.Invoke(collection, new object[] { Bind(item, elementType) });
				}
				return collection;
			}
			JObject obj = (JObject)token;
			if (typeof(IDictionary).IsAssignableFrom(type))
			{
				Type keyType = ItemType(type, typeof(IDictionary<,>), 0);
				Type valueType = ItemType(type, typeof(IDictionary<,>), 1);
				IDictionary dictionary = (IDictionary)Activator.CreateInstance(type, true);
				foreach (JProperty property in obj.Properties())
				{
					object key = keyType.IsEnum ? Enum.Parse(keyType, property.Name) : Convert.ChangeType(property.Name, keyType, CultureInfo.InvariantCulture);
					dictionary[key] = Bind(property.Value, valueType);
				}
				return dictionary;
			}
			object target = Activator.CreateInstance(type, true);
			foreach (JProperty property in obj.Properties())
			{
				FieldInfo field = type.GetField(property.Name, BindingFlags.Public | BindingFlags.Instance);
				if (field != null && !field.IsInitOnly)
				{
					field.SetValue(target, Bind(property.Value, field.FieldType));
					continue;
				}
				PropertyInfo member = type.GetProperty(property.Name, BindingFlags.Public | BindingFlags.Instance);
				if (member != null && member.GetSetMethod() != null && member.GetIndexParameters().Length == 0)
				{
					member.SetValue(target, Bind(property.Value, member.PropertyType), null);
				}
			}
			return target;
		}

		// The type argument of the generic interface `generic` that `type` implements, or object.
		private static Type ItemType(Type type, Type generic, int index)
		{
			foreach (Type face in type.GetInterfaces())
			{
				if (face.IsGenericType && face.GetGenericTypeDefinition() == generic)
				{
					return face.GetGenericArguments()[index];
				}
			}
			return typeof(object);
		}

		private static object Untyped(JToken token)
		{
			switch (token.Type)
			{
				case JTokenType.Null:
				case JTokenType.Undefined:
					return null;
				case JTokenType.Integer:
					long number = Convert.ToInt64(((JValue)token).Value, CultureInfo.InvariantCulture);
					if (number >= int.MinValue && number <= int.MaxValue)
					{
						return (int)number;
					}
					return number;
				case JTokenType.Array:
					JArray array = (JArray)token;
					object[] items = new object[array.Count];
					Type common = null;
					bool mixed = array.Count == 0;
					for (int i = 0; i < array.Count; i++)
					{
						items[i] = Untyped(array[i]);
						Type itemType = items[i] == null ? null : items[i].GetType();
						if (itemType == null || (common != null && common != itemType))
						{
							mixed = true;
						}
						common = itemType ?? common;
					}
					if (mixed)
					{
						return items;
					}
					Array typed = Array.CreateInstance(common, items.Length);
					Array.Copy(items, typed, items.Length);
					return typed;
				case JTokenType.Object:
					Dictionary<string, object> dictionary = new Dictionary<string, object>();
					foreach (JProperty property in ((JObject)token).Properties())
					{
						dictionary[property.Name] = Untyped(property.Value);
					}
					return dictionary;
				default:
					return ((JValue)token).Value;
			}
		}
	}

	public class JsonWriter
	{
		private readonly StringBuilder output;

		public JsonWriter(StringBuilder output)
		{
			this.output = output;
		}

		// Appends the value as compact JSON: objects by their public fields and properties,
		// collections as arrays (a HashSet<int> as [3,7,12]), dictionaries as objects, enums by name.
		public void Write(object value)
		{
			Newtonsoft.Json.JsonSerializer serializer = new Newtonsoft.Json.JsonSerializer();
			serializer.Converters.Add(new Newtonsoft.Json.Converters.StringEnumConverter());
			using (StringWriter writer = new StringWriter(output, CultureInfo.InvariantCulture))
			{
				serializer.Serialize(writer, value);
			}
		}
	}
}
