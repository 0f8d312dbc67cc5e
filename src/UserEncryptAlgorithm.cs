/*
 * Supplies a persistent DES key and IV. The constructor, run once for the static SharedInstance,
 * loads them from EncryptAlgorithmData. When nothing is stored, it generates a fresh pair and
 * saves it, so later runs reuse the same values.
 */
using System.Security.Cryptography;

/// <summary>
/// DES相对于RSA来说是安全性不高但加解密速度快，在不需要高度的安全性但需要高速的加解密中可以用。
/// </summary>
public class UserEncryptAlgorithm
{
	private const string ENCRYPT_ALGORITHM_FILE_NAME = "EncryptAlgorithmData";
	/// <summary>
	/// The encrypt info entity.
	/// </summary>
	private EncryptInfoEntity _encryptInfoEntity;

	/// <summary>
	/// The user encrypt algorithm.
	/// </summary>
	public UserEncryptAlgorithm()
	{
		_encryptInfoEntity = DataStoreProcessor.SharedInstance.Load<EncryptInfoEntity>(ENCRYPT_ALGORITHM_FILE_NAME, false);
		if (_encryptInfoEntity == null) {
			_encryptInfoEntity = new EncryptInfoEntity ();
			innitEncryptInfo ();
			DataStoreProcessor.SharedInstance.Save<EncryptInfoEntity>(_encryptInfoEntity, ENCRYPT_ALGORITHM_FILE_NAME, false);
				
		}
	}

	private static UserEncryptAlgorithm _userEncryptAlgorithm = new UserEncryptAlgorithm(); 

	public static UserEncryptAlgorithm SharedInstance {
		get
		{
			return _userEncryptAlgorithm;
		}
	}

	public byte[] GetEncryptKey() {
		return _encryptInfoEntity.EncryptKey;
	}

	public byte[] GetEncryptIV() {
		return _encryptInfoEntity.EncryptIV;
	}

	private void innitEncryptInfo() {
		// GenerateKey and GenerateIV give random 8-byte DES values; only these bytes are kept, and
		// the provider object itself is dropped.
		DESCryptoServiceProvider des = new DESCryptoServiceProvider ();
		des.GenerateKey();
		des.GenerateIV ();
		_encryptInfoEntity.EncryptKey = des.Key;
		_encryptInfoEntity.EncryptIV = des.IV;
	}
}
