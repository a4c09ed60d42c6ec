// The code's hider of its own strings. By the owner's rule it decodes nothing: it hands every
// string back exactly as it was given, so the strings that pass through it stay encoded.

[System.Runtime.InteropServices.ComVisible(false)]
internal static class TextHelper
{
    public static string DecodeUnicodeBase64(string text)
    {
        return text;
    }
}
