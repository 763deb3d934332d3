using System;

namespace Torritix.DordeTor.Client.Utilities
{
    /// <summary>
    /// Utility methods to deal with Enum values
    /// </summary>
    /// <typeparam name="T">Enum type</typeparam>
    public static class EnumUtility<T>
    {
        /// <summary>
        /// Parse a string value and return the suitable Enum value
        /// </summary>
        /// <param name="value">Represents enum as a string</param>
        public static T Parse(string value)
        {
            // T cannot be constrained to Enum in this language version, so it is checked at run
            // time.
            Type type = typeof(T);
            if (!type.IsEnum)
                throw new ArgumentException(string.Format("Type: '{0}' must be an Enum", type.Name));
            try
            {
                // Matching ignores case, and numeric strings are accepted as well.
                return (T)Enum.Parse(typeof(T), value, true);
            }
            catch (Exception)
            {
                // Every failure, including a null value, is reported as this ArgumentException,
                // and the inner exception is dropped.
                throw new ArgumentException(string.Format("Requested value: '{0}' is not a valid enumeration for: '{1}'", value, type.Name));
            }
        }

        /// <summary>
        /// Try parsing a value to an Enumeration. 
        /// </summary>
        /// <param name="value">Represents enum as a string</param>
        /// <param name="DefaultValue">Enum value to return if values' parse fails</param>
        public static T TryParse(string value, T DefaultValue)
        {
            // There is no IsEnum check here: a non-enum T makes Enum.Parse throw, so DefaultValue
            // is returned.
            try
            {
                return (T)Enum.Parse(typeof(T), value, true);
            }
            catch (Exception)
            {
                return DefaultValue;
            }
        }
    }
}
