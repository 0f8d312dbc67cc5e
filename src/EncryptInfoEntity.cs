/// <summary>
/// Holds a DES key and IV as byte arrays, persisted by UserEncryptAlgorithm.
/// </summary>
public class EncryptInfoEntity
{

	public EncryptInfoEntity()
	{
	}

	public byte[] EncryptKey {
		get;
		set;
	}

	public byte[] EncryptIV {
		get;
		set;
	}
}
