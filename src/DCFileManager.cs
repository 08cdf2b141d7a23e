using UnityEngine;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

/// <summary>
/// Save files in persistentDataPath: every field of the [Serializable] types, as JSON. Lists are
/// replaced on reading, so constructor defaults are not added twice.
/// </summary>
public class DCFileManager
{
	static Dictionary<string, object> cache = new Dictionary<string, object>();

	static JsonSerializerSettings settings = new JsonSerializerSettings
	{
		ContractResolver = new DefaultContractResolver { IgnoreSerializableAttribute = false },
		ObjectCreationHandling = ObjectCreationHandling.Replace
	};

	/// <summary>
	/// Reads the file, or gives a new object when there is none, and keeps it for writeCacheFile.
	/// </summary>
	public static T readFileBodyT<T>(string fileName) where T : new()
	{
		string path = Path.Combine(Application.persistentDataPath, fileName);
		T body = File.Exists(path) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(path), settings) : new T();
		cache[fileName] = body;
		return body;
	}

	public static void writeCacheFile(string fileName)
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(Path.Combine(Application.persistentDataPath, fileName), JsonConvert.SerializeObject(cache[fileName], settings));
	}
}
