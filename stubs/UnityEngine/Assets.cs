// Stand-in for the Unity engine's PlayerPrefs (kept in one JSON file), Resources (read
// from the Resources folder beside the assemblies) and asset attributes. Written for this project.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
	/// <summary>Kept in the file that PLAYERPREFS_PATH names, else playerprefs.json in the working folder.</summary>
	public static class PlayerPrefs
	{
		static JObject prefs;
		static string Path => Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "playerprefs.json";

		static JObject Prefs => prefs ??= File.Exists(Path) ? JObject.Parse(File.ReadAllText(Path)) : new JObject();

		static void Set(string key, JToken value)
		{
			Prefs[key] = value;
			// Every set rewrites the whole file at once, unlike Unity, which writes preferences to
			// disk on PlayerPrefs.Save or when the application quits.
			File.WriteAllText(Path, Prefs.ToString());
		}

		public static bool HasKey(string key) => Prefs.ContainsKey(key);
		public static int GetInt(string key, int defaultValue = 0) => Prefs[key]?.Type == JTokenType.Integer ? (int)Prefs[key] : defaultValue;
		public static string GetString(string key) => Prefs[key]?.Type == JTokenType.String ? (string)Prefs[key] : "";
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value);

		public static void DeleteAll()
		{
			prefs = new JObject();
			File.WriteAllText(Path, prefs.ToString());
		}
	}

	public class TextAsset : Object
	{
		public byte[] bytes { get; internal set; }
	}

	/// <summary>A ScriptableObject is PATH.json, filled as Unity's serializer fills fields; a TextAsset is PATH.bytes.</summary>
	public static class Resources
	{
		internal static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();
		static readonly JsonSerializer serializer = JsonSerializer.Create(new JsonSerializerSettings
		{
			ContractResolver = new SerializedFieldsResolver(),
			Converters = { new StringEnumConverter() },
		});

		public static T Load<T>(string path) where T : Object
		{
			if (loaded.TryGetValue((path, typeof(T)), out var cached)) return (T)cached;
			string file = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path);
			Object asset = null;
			// Only a TextAsset from .bytes or a ScriptableObject from .json loads here; any other
			// type returns null, where Unity loads any asset of the asked type found at the path.
			if (typeof(T).IsAssignableFrom(typeof(TextAsset)) && File.Exists(file + ".bytes"))
				asset = new TextAsset { bytes = File.ReadAllBytes(file + ".bytes") };
			else if (typeof(ScriptableObject).IsAssignableFrom(typeof(T)) && File.Exists(file + ".json"))
			{
				asset = (Object)Activator.CreateInstance(typeof(T), true);
				using (var reader = new StringReader(File.ReadAllText(file + ".json")))
					serializer.Populate(reader, asset);
				FillMissing(asset);
			}
			if (asset == null) return null;
			asset.name = System.IO.Path.GetFileName(path);
			loaded[(path, typeof(T))] = asset;
			return (T)asset;
		}

		static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
						yield return f;
		}

		/// <summary>As Unity's serializer, a string, array or serializable class that the data leaves out is empty, never null.</summary>
		static void FillMissing(object target)
		{
			foreach (var f in SerializedFields(target.GetType()))
			{
				var type = f.FieldType;
				var value = f.GetValue(target);
				if (value == null && type == typeof(string)) f.SetValue(target, "");
				else if (value == null && type.IsArray) f.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
				else if (value == null && type.IsClass && type.IsSerializable && !typeof(Object).IsAssignableFrom(type)) f.SetValue(target, Activator.CreateInstance(type, true));
				value = f.GetValue(target);
				if (value is Array array)
					foreach (var item in array)
						if (item != null && item.GetType().IsClass && item.GetType().IsSerializable && !(item is string)) FillMissing(item);
				if (value != null && value.GetType().IsClass && value.GetType().IsSerializable && !(value is string) && !(value is Array) && !(value is Object)) FillMissing(value);
			}
		}

		class SerializedFieldsResolver : DefaultContractResolver
		{
			protected override List<MemberInfo> GetSerializableMembers(Type objectType)
			{
				return new List<MemberInfo>(SerializedFields(objectType));
			}

			/// <summary>A callback receiver is read as an object of fields, then told, as Unity's serializer does.</summary>
			protected override JsonContract CreateContract(Type objectType)
			{
				if (!typeof(ISerializationCallbackReceiver).IsAssignableFrom(objectType)) return base.CreateContract(objectType);
				var contract = CreateObjectContract(objectType);
				contract.OnDeserializedCallbacks.Add((o, context) => ((ISerializationCallbackReceiver)o).OnAfterDeserialize());
				return contract;
			}

			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
			{
				var property = base.CreateProperty(member, memberSerialization);
				property.Readable = property.Writable = true;
				return property;
			}
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class PropertyAttribute : Attribute { }

	public class HeaderAttribute : PropertyAttribute
	{
		/// <summary>
		/// The header text is dropped here; Unity keeps it in the attribute's header field.
		/// </summary>
		public HeaderAttribute(string header) { }
	}

	public class CreateAssetMenuAttribute : Attribute
	{
		public string menuName { get; set; }
	}

	public interface ISerializationCallbackReceiver
	{
		void OnBeforeSerialize();
		void OnAfterDeserialize();
	}

	public struct Keyframe
	{
		public float time { get; set; }
		/// <summary>
		/// The value argument is dropped and only time is kept, unlike Unity's Keyframe, which
		/// stores both.
		/// </summary>
		public Keyframe(float time, float value) { this.time = time; }
	}

	public class AnimationCurve
	{
		Keyframe[] sorted;
		/// <summary>As Unity's: sorted by time on assignment, and copied each way.</summary>
		public Keyframe[] keys { get => (Keyframe[])sorted.Clone(); set => sorted = value.OrderBy(k => k.time).ToArray(); }
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
	}
}
