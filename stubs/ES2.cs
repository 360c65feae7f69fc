// Stand-in for Easy Save 2: real storage. "file?tag=T&encrypt=true&password=P" keeps tag T in that
// file under Application.persistentDataPath, encrypted with P (AES, key derived by PBKDF2) when
// asked. Exists answers for the file or the tag; Load and LoadList read the value back.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using UnityEngine;

public class ES2
{
	class Identifier
	{
		public string file, tag, password;
		public bool encrypt;

		public Identifier(string identifier)
		{
			string[] parts = identifier.Split('?');
			file = Path.Combine(Application.persistentDataPath, parts[0]);
			foreach (string pair in parts.Length > 1 ? parts[1].Split('&') : new string[0])
			{
				string[] kv = pair.Split('=');
				if (kv[0] == "tag") tag = kv[1];
				else if (kv[0] == "encrypt") encrypt = kv[1] == "true";
				else if (kv[0] == "password") password = kv[1];
			}
		}

		public Dictionary<string, string> Read()
		{
			return File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
		}
	}

	public static void Save<T>(T data, string identifier)
	{
		Identifier id = new Identifier(identifier);
		Dictionary<string, string> tags = id.Read();
		string json = JsonSerializer.Serialize(data);
		tags[id.tag] = id.encrypt ? "enc:" + System.Convert.ToBase64String(Encrypt(Encoding.UTF8.GetBytes(json), id.password)) : json;
		Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(id.file)));
		File.WriteAllText(id.file, JsonSerializer.Serialize(tags));
	}

	public static bool Exists(string identifier)
	{
		Identifier id = new Identifier(identifier);
		return id.tag == null ? File.Exists(id.file) : id.Read().ContainsKey(id.tag);
	}

	public static T Load<T>(string identifier)
	{
		Identifier id = new Identifier(identifier);
		string stored = id.Read()[id.tag];
		if (stored.StartsWith("enc:"))
			stored = Encoding.UTF8.GetString(Decrypt(System.Convert.FromBase64String(stored.Substring(4)), id.password));
		return JsonSerializer.Deserialize<T>(stored);
	}

	public static List<T> LoadList<T>(string identifier)
	{
		return Load<List<T>>(identifier);
	}

	static byte[] Key(string password, byte[] salt)
	{
		return Rfc2898DeriveBytes.Pbkdf2(password ?? "", salt, 10000, HashAlgorithmName.SHA256, 32);
	}

	static byte[] Encrypt(byte[] plain, string password)
	{
		byte[] salt = RandomNumberGenerator.GetBytes(16);
		using Aes aes = Aes.Create();
		aes.Key = Key(password, salt);
		aes.GenerateIV();
		return salt.Concat(aes.IV).Concat(aes.EncryptCbc(plain, aes.IV)).ToArray();
	}

	static byte[] Decrypt(byte[] stored, string password)
	{
		using Aes aes = Aes.Create();
		aes.Key = Key(password, stored.Take(16).ToArray());
		return aes.DecryptCbc(stored.Skip(32).ToArray(), stored.Skip(16).Take(16).ToArray());
	}
}
