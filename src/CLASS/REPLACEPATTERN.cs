using System.Text.RegularExpressions;

namespace TRANSPORTMANAGEMENTSOFTWARE.Class
{
    // Makes a text usable as an Excel sheet name: the characters a sheet name forbids become "-",
    // and it is cut to the 31 characters a sheet name may have.
    public static class REPLACEPATTERN
    {
        public static string GetReplaceValue(string value)
        {
            value = Regex.Replace(value, @"[\[\]:*?/\\]", "-");
            return value.Length > 31 ? value.Substring(0, 31) : value;
        }
    }
}
