namespace Mivarel.Application.NavStore;

/// <summary>封装一次解密所需的数据密钥。</summary>
public sealed record NavPackageDecryptionContext(byte[] DataKey);
