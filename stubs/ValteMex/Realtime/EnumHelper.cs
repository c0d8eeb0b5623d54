// Stand-in for ValteMex.Common.Utility.EnumHelper (the maker's common library): typed parsing of
// enum names and numbers as they are stored in settings and credential sets.
using System;

namespace ValteMex.Common.Utility
{
    public static class EnumHelper
    {
        /// <summary>
        /// Parses an enum member's name (case ignored) or its number. Throws ArgumentException for
        /// text that names no member, as Enum.Parse does.
        /// </summary>
        public static T ParseEnum<T>(string value)
        {
            return (T)Enum.Parse(typeof(T), value.Trim(), true);
        }
    }
}
