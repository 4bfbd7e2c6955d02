/*
 * The host's inspector: reads and writes a component's fields by name, as Unity's inspector
 * does, private serialised ones included, with dotted paths into serialised classes and numeric
 * steps into arrays and lists ("AdditionalSettings.TimesToPark.0").
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Host {
	/// <summary>
	/// Get walks a dotted path one step at a time, treating a step that parses as an int as a list
	/// index and any other step as a member name. Set resolves every step but the last with Get,
	/// then writes the last step after converting typed text with Convert. Show formats results for
	/// command replies.
	/// </summary>
	public static class Inspector {
		/// <summary>
		/// Instance members only, public or not; static fields are never found.
		/// </summary>
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		// A field, private ones included, or else a property such as position or activeSelf.
		static MemberInfo Member (Type type, string name)
		{
			// DeclaredOnly on each class while walking up through BaseType finds private fields
			// declared in base classes as well. A derived class's member hides a base member of
			// the same name, and a field wins over a property within one class.
			for (Type t = type; t != null; t = t.BaseType) {
				MemberInfo m = (MemberInfo)t.GetField (name, Fields | BindingFlags.DeclaredOnly) ?? t.GetProperty (name, Fields | BindingFlags.DeclaredOnly);
				if (m != null) {
					return m;
				}
			}
			throw new ArgumentException (type.Name + " has no field " + name);
		}

		static object Value (object target, string name)
		{
			MemberInfo m = Member (target.GetType (), name);
			return m is FieldInfo ? ((FieldInfo)m).GetValue (target) : ((PropertyInfo)m).GetValue (target);
		}

		public static object Get (object target, string path)
		{
			foreach (string step in path.Split ('.')) {
				int index;
				// Example: "AdditionalSettings.TimesToPark.0" reads a field, then a field, then
				// index 0. A numeric step on an object that is not an IList throws
				// InvalidCastException.
				target = int.TryParse (step, out index) ? ((IList)target) [index] : Value (target, step);
			}
			return target;
		}

		public static void Set (object target, string path, object value)
		{
			int dot = path.LastIndexOf ('.');
			if (dot >= 0) {
				target = Get (target, path.Substring (0, dot));
				path = path.Substring (dot + 1);
			}
			int index;
			if (int.TryParse (path, out index)) {
				IList list = (IList)target;
				// The element type comes from the array, or from a generic list's first type
				// argument, so text such as "3" is converted to that element type.
				list [index] = Convert (value, list.GetType ().IsArray ? list.GetType ().GetElementType () : list.GetType ().GetGenericArguments () [0]);
			} else {
				MemberInfo m = Member (target.GetType (), path);
				if (m is FieldInfo) {
					((FieldInfo)m).SetValue (target, Convert (value, ((FieldInfo)m).FieldType));
				} else {
					((PropertyInfo)m).SetValue (target, Convert (value, ((PropertyInfo)m).PropertyType));
				}
			}
		}

		// Typed text ("12", "0.5", "true", "1 2 3", an enum name, an object's name) to the type.
		public static object Convert (object value, Type type)
		{
			string text = value as string;
			// Values that are not strings, such as the textures and bools the scene builders pass,
			// go through unchanged.
			if (text == null || type == typeof(string)) {
				return value;
			}
			if (type == typeof(Vector3)) {
				// Accepts "1 2 3" or "1,2,3"; fewer than three numbers throws
				// IndexOutOfRangeException.
				float[] v = text.Split (new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries).Select (s => float.Parse (s, CultureInfo.InvariantCulture)).ToArray ();
				return new Vector3 (v [0], v [1], v [2]);
			}
			if (type.IsEnum) {
				return Enum.Parse (type, text);
			}
			if (type == typeof(GameObject)) {
				// Finds only an active object, and gives null if none has that name.
				return GameObject.Find (text);
			}
			// Covers int, float and bool ("true") text, parsed with the invariant culture.
			return System.Convert.ChangeType (text, type, CultureInfo.InvariantCulture);
		}

		public static string Show (object value)
		{
			// A destroyed Unity object is false under UnityEngine.Object's bool conversion, so it
			// shows as "null" rather than as a name.
			if (value == null || (value is UnityEngine.Object && !(UnityEngine.Object)value)) {
				return "null";
			}
			if (value is UnityEngine.Object) {
				return ((UnityEngine.Object)value).name;
			}
			if (value is IList) {
				// Shows elements recursively, for example [2, 2, 2].
				return "[" + string.Join (", ", ((IList)value).Cast<object> ().Select (Show)) + "]";
			}
			return System.Convert.ToString (value, CultureInfo.InvariantCulture);
		}
	}
}
