/*
 * Reads the first digit run in a string as an int, or null.
 */
using System.Text.RegularExpressions;

namespace Zalvanix.ZMC.Client.ModuleParser
{
    public static class Util
    {
        public static int? ExtractInt(string text)
        {
            var match = Regex.Match(text ?? "", @"\d+");
            int value;
            // Runs beyond int range fail TryParse, giving null.
            if (match.Success && int.TryParse(match.Value, out value))
                return value;
            return null;
        }
    }
}
