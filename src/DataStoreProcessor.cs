using System.IO;
using System.Security.Cryptography;
using System.Text;
using LitJson;
using UnityEngine;

/// <summary>
/// Saves and loads one JSON file per name under Application.persistentDataPath. With encrypt the
/// UTF-8 JSON is DES-encrypted with the key and IV from UserEncryptAlgorithm.
/// </summary>
public class DataStoreProcessor
{
	private static DataStoreProcessor _dataStoreProcessor = new DataStoreProcessor();
	public static DataStoreProcessor SharedInstance {
		get
		{
			return _dataStoreProcessor;
		}
	}

	/// <summary>
	/// Returns default(T), null for classes, when the file does not exist.
	/// </summary>
	public T Load<T>(string fileName, bool encrypt)
	{
		string path = Path.Combine(Application.persistentDataPath, fileName);
		if (!File.Exists(path)) {
			return default(T);
		}
		byte[] bytes = File.ReadAllBytes(path);
		if (encrypt) {
			bytes = Crypt(bytes, false);
		}
		return JsonMapper.ToObject<T>(Encoding.UTF8.GetString(bytes));
	}

	public void Save<T>(T data, string fileName, bool encrypt)
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		byte[] bytes = Encoding.UTF8.GetBytes(JsonMapper.ToJson(data));
		if (encrypt) {
			bytes = Crypt(bytes, true);
		}
		File.WriteAllBytes(Path.Combine(Application.persistentDataPath, fileName), bytes);
	}

	/// <summary>
	/// UserEncryptAlgorithm is touched only here, since its own setup loads and saves its key file
	/// through this class without encryption.
	/// </summary>
	private byte[] Crypt(byte[] bytes, bool encrypt)
	{
		DES des = DES.Create();
		des.Mode = CipherMode.CBC;
		des.Padding = PaddingMode.PKCS7;
		byte[] key = UserEncryptAlgorithm.SharedInstance.GetEncryptKey();
		byte[] iv = UserEncryptAlgorithm.SharedInstance.GetEncryptIV();
		ICryptoTransform crypto = encrypt ? des.CreateEncryptor(key, iv) : des.CreateDecryptor(key, iv);
		return crypto.TransformFinalBlock(bytes, 0, bytes.Length);
	}
}
