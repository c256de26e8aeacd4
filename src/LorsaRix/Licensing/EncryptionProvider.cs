/*
 * Names symmetric cipher choices; DES is the default value, zero.
 */
namespace LorsaRix.Licensing
{
    /// <summary>
    /// An encryption provider.
    /// </summary>
    internal enum EncryptionProvider
    {
        DES,
        RC2,
        Rijndael,
        TripleDES,
        RC4
    }
}
