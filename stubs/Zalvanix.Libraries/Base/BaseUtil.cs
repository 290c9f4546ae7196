// Stands in for the maker's Zalvanix.ZMC.Base.BaseUtil (string and naming helpers).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Zalvanix.ZMC.Base
{
    public static class BaseUtil
    {
        private static readonly Regex numbers = new Regex(@"\d+");

        public static int? GetFirstInt(this string text)
        {
            if (text == null) return null;
            Match m = numbers.Match(text);
            if (!m.Success || !int.TryParse(m.Value, out int value)) return null;
            return value;
        }

        public static IEnumerable<int> GetInts(this string text)
        {
            if (text == null) return Enumerable.Empty<int>();
            return numbers.Matches(text).Cast<Match>()
                .Where(m => int.TryParse(m.Value, out _))
                .Select(m => int.Parse(m.Value)).ToList();
        }

        public static string TrimStartString(this string text, string start)
        {
            if (text == null || string.IsNullOrEmpty(start)) return text;
            return text.StartsWith(start, StringComparison.Ordinal) ? text.Substring(start.Length) : text;
        }

        public static string TrimNumbersFromEnd(this string text)
        {
            return text?.TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9');
        }

        // Device names keep letters, digits, '-', '_' and '.'; any other character becomes '_'.
        public static string ToSafeDeviceName(this string name)
        {
            if (name == null) return null;
            var sb = new StringBuilder(name.Length);
            foreach (char c in name.Trim())
                sb.Append(char.IsLetterOrDigit(c) || c == '-' || c == '_' || c == '.' ? c : '_');
            return sb.ToString();
        }

        // "VirtualMixer.SCPTcontrolPriority" -> "Mixer": the block part, without its "Virtual" marker.
        public static string VirtualDeviceGetSemanticName(this string name)
        {
            if (name == null) return null;
            string block = name.Split('.')[0];
            const string marker = "Virtual";
            if (block.StartsWith(marker, StringComparison.OrdinalIgnoreCase) && block.Length > marker.Length)
                return block.Substring(marker.Length).TrimStart('_', '-', ' ');
            if (block.EndsWith(marker, StringComparison.OrdinalIgnoreCase) && block.Length > marker.Length)
                return block.Substring(0, block.Length - marker.Length).TrimEnd('_', '-', ' ');
            return block;
        }

        // 1 -> "A", 26 -> "Z", 27 -> "AA".
        public static string GetExcelColumnName(int column)
        {
            string name = "";
            while (column > 0)
            {
                int rest = (column - 1) % 26;
                name = (char)('A' + rest) + name;
                column = (column - 1) / 26;
            }
            return name;
        }

        // A channel is named "<router>" or "<router>.<channel>"; the router name has no dot.
        public static string GetRouterNameFromChannel(string channel)
        {
            return channel == null ? "" : channel.Split('.')[0].Trim();
        }

        public static List<string> GetEnumStringList<T>() where T : struct
        {
            return Enum.GetNames(typeof(T)).ToList();
        }
    }
}
