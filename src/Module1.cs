/*
 * Transforms strings by XOR-ing each character with a key. One routine applies a single integer to
 * every character, and the other two cycle through the characters of a key string.
 */
using System.Reflection;
using System.Text;

internal class Module1
{
    public static string SERT(string text, int key)
    {
        // Returns null unless the caller is in this same assembly, so only code inside it gets the
        // transformed text.
        if (Assembly.GetExecutingAssembly().FullName == Assembly.GetCallingAssembly().FullName)
        {
            StringBuilder decoded = new StringBuilder();
            for (int index = 0; index < text.Length; index++)
            {
                // The XOR of a char and an int is an int, and the cast keeps only its low 16 bits.
                decoded.Append((char)(text[index] ^ key));
            }

            return decoded.ToString();
        }

        return null;
    }

    public static string EncryptText(string text, string key)
    {
        StringBuilder encryptedText = new StringBuilder();
        for (int index = 0; index < text.Length; index++)
        {
            // The key index wraps with modulo. An empty key throws DivideByZeroException.
            char encryptChar = (char)(text[index] ^ key[index % key.Length]);
            encryptedText.Append(encryptChar);
        }

        return encryptedText.ToString();
    }

    public static string DecryptText(string text, string key)
    {
        StringBuilder decryptedText = new StringBuilder();
        for (int index = 0; index < text.Length; index++)
        {
            // This is the same XOR as EncryptText, so applying it with the same key restores the
            // original text.
            char decryptChar = (char)(text[index] ^ key[index % key.Length]);
            decryptedText.Append(decryptChar);
        }

        return decryptedText.ToString();
    }
}
