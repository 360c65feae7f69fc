// Stand-in for Unity's prefab assets and Instantiate's copy. A prefab is a JSON file under
// Resources: a tree of objects (name, active, layer, tag, pos, rot) with their components by type
// name and field values. A field that holds an object or component names an object of the same
// prefab by its path (the first step found anywhere in it, "." the object itself); "@Path" names another prefab; an asset
// field (clip, texture, material) names a blank placeholder shared by name; a child can be another
// prefab ("prefab": path) with its own overrides.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	static class Cloner
	{
		/// <summary>
		/// Copies the tree and its components; references into the original point into the copy.
		/// </summary>
		public static GameObject Clone(GameObject source, bool asAsset, out Dictionary<object, object> map)
		{
			map = new Dictionary<object, object>();
			Engine.buildingAssets += asAsset ? 1 : 0;
			Engine.suspended++;
			List<(Component, Component)> pairs = new List<(Component, Component)>();
			try
			{
				GameObject clone = Copy(source, null, map, pairs);
				foreach ((Component from, Component to) in pairs) CopyFields(from, to, map);
				return clone;
			}
			finally
			{
				Engine.suspended--;
				Engine.buildingAssets -= asAsset ? 1 : 0;
			}
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
		{
			GameObject g = new GameObject(source.name);
			g.layer = source.layer;
			g.tag = source.tag;
			g.SetActiveRaw(source.activeSelf);
			map[source] = g;
			foreach (Component c in source.components)
			{
				Component copy = c is Transform ? g.transform : g.AddComponent(c.GetType());
				map[c] = copy;
				pairs.Add((c, copy));
			}
			if (parent != null)
			{
				g.transform._parent = parent;
				parent.children.Add(g.transform);
			}
			foreach (Transform child in source.transform.children) Copy(child.gameObject, g.transform, map, pairs);
			return g;
		}

		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (!f.IsPublic && t.Namespace != "UnityEngine") continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out object copy) ? copy : o;
			if (value is Array a)
			{
				Array b = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) b.SetValue(Remap(a.GetValue(i), map), i);
				return b;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			// Any other reference, such as an instance of a plain serializable class, ends up
			// shared by the original and the clone, whereas Unity gives the clone its own copy.
			return value;
		}
	}

	public static class Prefabs
	{
		static Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();
		static Dictionary<(Type, string), Object> assets = new Dictionary<(Type, string), Object>();
		static Dictionary<string, Type> types = typeof(Engine).Assembly.GetTypes()
			.GroupBy(t => t.Name).ToDictionary(g => g.Key, g => g.First());

		internal static void Clear()
		{
			loaded.Clear();
			assets.Clear();
		}

		/// <summary>
		/// The prefab at Resources/path.json, loaded once and never woken; null when there is none.
		/// </summary>
		public static GameObject Load(string path)
		{
			if (loaded.TryGetValue(path, out GameObject found)) return found;
			string file = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
			if (!File.Exists(file)) return null;
			using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file));
			Engine.buildingAssets++;
			try
			{
				List<(Component, JsonElement)> fields = new List<(Component, JsonElement)>();
				GameObject root = Build(doc.RootElement, null, fields);
				foreach ((Component c, JsonElement values) in fields)
					foreach (JsonProperty p in values.EnumerateObject())
					{
						FieldInfo f = c.GetType().GetField(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
							?? throw new UnityException(path + ": " + c.GetType().Name + " has no field " + p.Name);
						f.SetValue(c, Convert(p.Value, f.FieldType, root, c.gameObject));
					}
				return loaded[path] = root;
			}
			finally { Engine.buildingAssets--; }
		}

		static GameObject Build(JsonElement e, Transform parent, List<(Component, JsonElement)> fields)
		{
			GameObject g;
			if (e.TryGetProperty("prefab", out JsonElement prefab))
			{
				g = Cloner.Clone(Load(prefab.GetString()) ?? throw new UnityException("no prefab " + prefab.GetString()), true, out _);
				if (e.TryGetProperty("name", out JsonElement n)) g.name = n.GetString();
			}
			else g = new GameObject(e.GetProperty("name").GetString());
			if (parent != null)
			{
				g.transform._parent = parent;
				parent.children.Add(g.transform);
			}
			if (e.TryGetProperty("layer", out JsonElement layer)) g.layer = layer.GetInt32();
			if (e.TryGetProperty("tag", out JsonElement tag)) g.tag = tag.GetString();
			if (e.TryGetProperty("active", out JsonElement active)) g.SetActiveRaw(active.GetBoolean());
			if (e.TryGetProperty("pos", out JsonElement pos)) g.transform.localPosition = (Vector3)Convert(pos, typeof(Vector3), null, null);
			if (e.TryGetProperty("rot", out JsonElement rot)) g.transform.localRotation = (Quaternion)Convert(rot, typeof(Quaternion), null, null);
			if (e.TryGetProperty("components", out JsonElement components))
				foreach (JsonProperty p in components.EnumerateObject())
				{
					Type t = types.TryGetValue(p.Name, out Type found) ? found : throw new UnityException("no component type " + p.Name);
					Component c = g.components.FirstOrDefault(x => x.GetType() == t) ?? g.AddComponent(t);
					fields.Add((c, p.Value));
				}
			if (e.TryGetProperty("children", out JsonElement children))
				foreach (JsonElement child in children.EnumerateArray()) Build(child, g.transform, fields);
			return g;
		}

		static GameObject Resolve(GameObject root, GameObject self, string path)
		{
			if (path.StartsWith("@")) return Load(path.Substring(1)) ?? throw new UnityException("no prefab " + path);
			string[] steps = path.Split('/');
			Transform t = steps[0] == "." ? self.transform : Search(root.transform, steps[0]);
			for (int i = 1; i < steps.Length && t != null; i++) t = t.Find(steps[i]);
			return t == null ? throw new UnityException(root.name + " has no object " + path) : t.gameObject;
		}

		static Transform Search(Transform t, string name)
		{
			if (t.name == name) return t;
			foreach (Transform child in t.children)
			{
				Transform found = Search(child, name);
				if (found != null) return found;
			}
			return null;
		}

		/// <summary>
		/// The blank placeholder asset (clip, texture, material) of that name, shared by name.
		/// </summary>
		public static T Asset<T>(string name) where T : Object
		{
			return (T)Asset(typeof(T), name);
		}

		static Object Asset(Type t, string name)
		{
			if (!assets.TryGetValue((t, name), out Object asset))
			{
				asset = (Object)Activator.CreateInstance(t, true);
				asset.name = name;
				assets[(t, name)] = asset;
			}
			return asset;
		}

		static float[] Floats(JsonElement e) { return e.EnumerateArray().Select(x => x.GetSingle()).ToArray(); }

		static object Convert(JsonElement v, Type t, GameObject root, GameObject self)
		{
			if (t == typeof(string)) return v.GetString();
			if (t == typeof(int)) return v.GetInt32();
			if (t == typeof(float)) return v.GetSingle();
			if (t == typeof(bool)) return v.GetBoolean();
			if (t.IsEnum) return Enum.Parse(t, v.GetString());
			if (t == typeof(Vector3)) { float[] f = Floats(v); return new Vector3(f[0], f[1], f[2]); }
			if (t == typeof(Quaternion)) { float[] f = Floats(v); return Quaternion.Euler(f[0], f[1], f[2]); }
			if (t == typeof(Color)) { float[] f = Floats(v); return new Color(f[0], f[1], f[2], f.Length > 3 ? f[3] : 1); }
			if (t.IsArray)
			{
				JsonElement[] items = v.EnumerateArray().ToArray();
				Array a = Array.CreateInstance(t.GetElementType(), items.Length);
				for (int i = 0; i < items.Length; i++) a.SetValue(Convert(items[i], t.GetElementType(), root, self), i);
				return a;
			}
			if (typeof(IList).IsAssignableFrom(t))
			{
				IList list = (IList)Activator.CreateInstance(t);
				foreach (JsonElement item in v.EnumerateArray()) list.Add(Convert(item, t.GetGenericArguments()[0], root, self));
				return list;
			}
			if (t == typeof(GameObject)) return Resolve(root, self, v.GetString());
			if (typeof(Component).IsAssignableFrom(t))
			{
				GameObject go = Resolve(root, self, v.GetString());
				return go.GetComponent(t) ?? throw new UnityException(go.name + " has no " + t.Name);
			}
			if (typeof(Object).IsAssignableFrom(t) && v.ValueKind == JsonValueKind.String) return Asset(t, v.GetString());
			object o = Activator.CreateInstance(t, true);
			foreach (JsonProperty p in v.EnumerateObject())
			{
				FieldInfo f = t.GetField(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (f != null) f.SetValue(o, Convert(p.Value, f.FieldType, root, self));
				else t.GetProperty(p.Name).SetValue(o, Convert(p.Value, t.GetProperty(p.Name).PropertyType, root, self));
			}
			return o;
		}
	}
}
