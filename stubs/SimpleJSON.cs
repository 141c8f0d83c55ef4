// A small working replacement for the SimpleJSON library, not the library: only the members that LocalStorage
// calls. System.Text.Json parses; every value is kept as text, and Base64 holds the JSON text in UTF-8.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace SimpleJSON {
	public class JSONNode {
		private string value = "";
		private bool isNumber;
		private JSONNode parent;
		private string key;

		public virtual JSONNode this[string key] {
			// A missing key gives a fresh empty node that writes itself into this one once a value
			// is set on it. Unlike SimpleJSON, whose base node gives null here and whose lazy node
			// compares equal to null, this node is never equal to null.
			get { return new JSONNode { parent = this, key = key }; }
			set { }
		}

		public virtual JSONNode this[int index] {
			get { return new JSONNode { parent = this }; }
			set { }
		}

		public string Value {
			get { return value; }
			set { Set(value, false); }
		}

		public int AsInt {
			get { return (int)AsDouble; }
			set { Set(value.ToString(CultureInfo.InvariantCulture), true); }
		}

		public float AsFloat {
			get { return (float)AsDouble; }
			set { Set(value.ToString(CultureInfo.InvariantCulture), true); }
		}

		private double AsDouble {
			get {
				double number;
				return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? number : 0;
			}
		}

		public JSONArray AsArray {
			get { return this as JSONArray; }
		}

		private void Set(string text, bool number) {
			value = text;
			isNumber = number;
			if (parent != null && key != null) {
				parent[key] = this;
			} else if (parent != null) {
				parent[-1] = this;
			}
			parent = null;
		}

		public static implicit operator JSONNode(string text) {
			return new JSONNode { value = text };
		}

		public override string ToString() {
			return isNumber ? value : JsonSerializer.Serialize(value);
		}

		public string SaveToBase64() {
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(ToString()));
		}

		public static JSONNode LoadFromBase64(string text) {
			return Parse(Encoding.UTF8.GetString(Convert.FromBase64String(text)));
		}

		public static JSONNode Parse(string text) {
			using (JsonDocument document = JsonDocument.Parse(text)) {
				return From(document.RootElement);
			}
		}

		private static JSONNode From(JsonElement element) {
			if (element.ValueKind == JsonValueKind.Object) {
				JSONObject obj = new JSONObject();
				foreach (JsonProperty property in element.EnumerateObject()) {
					obj[property.Name] = From(property.Value);
				}
				return obj;
			}
			if (element.ValueKind == JsonValueKind.Array) {
				JSONArray arr = new JSONArray();
				foreach (JsonElement item in element.EnumerateArray()) {
					arr[-1] = From(item);
				}
				return arr;
			}
			if (element.ValueKind == JsonValueKind.String) {
				return element.GetString();
			}
			return new JSONNode { value = element.GetRawText(), isNumber = true };
		}
	}

	public class JSONObject : JSONNode {
		private Dictionary<string, JSONNode> children = new Dictionary<string, JSONNode>();

		public override JSONNode this[string key] {
			get { return children.ContainsKey(key) ? children[key] : base[key]; }
			set { children[key] = value; }
		}

		public override string ToString() {
			List<string> pairs = new List<string>();
			foreach (KeyValuePair<string, JSONNode> child in children) {
				pairs.Add(JsonSerializer.Serialize(child.Key) + ":" + child.Value);
			}
			return "{" + string.Join(",", pairs) + "}";
		}
	}

	public class JSONArray : JSONNode {
		private List<JSONNode> items = new List<JSONNode>();

		public int Count {
			get { return items.Count; }
		}

		public override JSONNode this[int index] {
			get { return index >= 0 && index < items.Count ? items[index] : base[index]; }
			set {
				if (index >= 0 && index < items.Count) {
					items[index] = value;
				} else {
					items.Add(value);
				}
			}
		}

		public override string ToString() {
			return "[" + string.Join(",", items) + "]";
		}
	}
}
