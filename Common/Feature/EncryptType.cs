/*
 * How a reply's data is encrypted. Apis decrypts a POST reply only when MyWebRequest.Config.Encypt
 * is Aes; the program runs with None (plain JSON replies).
 */
namespace Common.Feature
{
    public enum EncryptType
    {
        None,
        Aes
    }
}
