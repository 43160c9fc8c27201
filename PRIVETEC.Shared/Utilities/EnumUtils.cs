/*
 * Reflection helpers that map enum values to and from the text in their Description and XmlEnum
 * attributes, falling back to the member name when a member has no such attribute, plus counting
 * and listing an enum's values. The lookup pairs mirror each other: a string produced by
 * GetEnumDescription or GetEnumXmlName is what GetValueFromDescription or GetValueFromXmlEnum
 * expects back.
 */
using System.ComponentModel;
using System.Reflection;
using System.Xml.Serialization;

namespace PRIVETEC.Shared.Utilities
{
    public static class EnumUtils
    {
        /// <summary>
        /// Returns a count of the number of values in the passed in enum
        /// </summary>
        /// <typeparam name="T">Enum name</typeparam>
        /// <returns>int => count</returns>
        public static int GetCount<T>()
        {
            return Enum.GetNames(typeof(T)).Length;
        }

        public static string GetEnumDescription<T>(this T enumValue)
        {
            if (enumValue == null)
            {
                return string.Empty;
            }

            // ToString gives the member name, so a value with no single declared member, such as
            // an undefined number or a combination of flags, finds no field and falls back to
            // ToString.
            var fieldInfo = enumValue.GetType().GetField(enumValue.ToString());

            if (fieldInfo == null)
            {
                return enumValue.ToString();
            }

            var attributes = (DescriptionAttribute[])fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);

            if (attributes.Length == 0)
            {
                return enumValue.ToString();
            }

            return attributes[0].Description;
        }

        public static string GetEnumXmlName<T>(T enumValue)
        {
            // Unlike GetEnumDescription, there is no null or missing-field fallback here, so
            // enumValue must be non-null and must name a declared member.
            var attributes = (XmlEnumAttribute[])enumValue.GetType().GetField(enumValue.ToString()).GetCustomAttributes(typeof(XmlEnumAttribute), false);

            if (attributes.Length == 0)
            {
                return enumValue.ToString();
            }

            return attributes[0].Name;
        }

        /// <summary>
        /// Return the Enum value from its description if none is found an excpetion is thrown
        /// </summary>
        /// <typeparam name="T">Enum name</typeparam>
        /// <param name="description">description if attribute isn't found then name of value is bing compared</param>
        /// <returns>Enum value</returns>
        public static T GetValueFromDescription<T>(string description) where T : Enum
        {
            foreach (var field in typeof(T).GetFields())
            {
                // A member that has a Description is matched only by that text and never by its
                // name. The first match in declaration order wins, and no match ends in the
                // ArgumentException below.
                if (Attribute.GetCustomAttribute(field,
                    typeof(DescriptionAttribute)) is DescriptionAttribute attribute)
                {
                    if (attribute.Description == description)
                        return (T)field.GetValue(null);
                }
                else
                {
                    if (field.Name == description)
                        return (T)field.GetValue(null);
                }
            }

            throw new ArgumentException("Not found.", nameof(description));
        }

        public static T GetValueFromXmlEnum<T>(string xmlEnum) where T : Enum
        {
            // Same rule as GetValueFromDescription, with the XmlEnum name in place of the
            // description.
            foreach (var field in typeof(T).GetFields())
            {
                if (Attribute.GetCustomAttribute(field,
                    typeof(XmlEnumAttribute)) is XmlEnumAttribute attribute)
                {
                    if (attribute.Name == xmlEnum)
                        return (T)field.GetValue(null);
                }
                else
                {
                    if (field.Name == xmlEnum)
                        return (T)field.GetValue(null);
                }
            }

            throw new ArgumentException("Not found.", nameof(xmlEnum));
        }

        public static List<T> GetAllValues<T>()
        {
            return Enum.GetValues(typeof(T)).Cast<T>().ToList();
        }

        public static List<T> GetAllValuesExcept<T>(List<T> values)
        {
            // Except yields distinct results, so aliases sharing one value come back once;
            // excluding nothing from an enum with two names for value 1 returns that value a
            // single time.
            return Enum.GetValues(typeof(T)).Cast<T>().Except(values).ToList();
        }
    }
}
