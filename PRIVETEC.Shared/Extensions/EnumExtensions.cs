/*
 * Reads display text from attributes placed on enum members: a Description, a Category, an XmlEnum
 * name or an EnumMember value. Each method looks up the member's field by the value's name and
 * falls back to that name when the attribute is absent.
 */
using System.ComponentModel;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace PRIVETEC.Shared.Extensions;

public static class EnumExtensions
{
    public static string Description(this Enum enumObj)
    {
        if (enumObj == null)
            return string.Empty;

        // An undefined number or a combination of flags has no single named field. In that case
        // the text from ToString is returned instead.
        FieldInfo? fieldInfo = enumObj.GetType().GetField(enumObj.ToString());
        if (fieldInfo is null)
            return enumObj.ToString();

        var attribArray = (DescriptionAttribute[])fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);
        if (attribArray.Length == 0)
            return enumObj.ToString();

        return attribArray[0].Description;
    }
    
    public static string Category(this Enum enumObj)
    {
        if (enumObj == null)
            return string.Empty;

        FieldInfo? fieldInfo = enumObj.GetType().GetField(enumObj.ToString());
        if (fieldInfo is null)
            return enumObj.ToString();

        var attribArray = (CategoryAttribute[])fieldInfo.GetCustomAttributes(typeof(CategoryAttribute), false);
        if (attribArray.Length == 0)
            return enumObj.ToString();

        return attribArray[0].Category;
    }

    /// <summary>
    /// Unlike the two methods above, this method and EnumMemberValue dereference the field lookup
    /// directly. A value that is not a named member therefore throws NullReferenceException.
    /// </summary>
    public static string? XmlName(this Enum value)
    {
        if (value is null)
            return null;

        var custAttrs = (XmlEnumAttribute[])value.GetType().GetField(value.ToString())!.GetCustomAttributes(typeof(XmlEnumAttribute), false);
        if (custAttrs.Length == 0)
        {
            return value.ToString();
        }

        return custAttrs[0].Name;
    }

    public static string? EnumMemberValue(this Enum value)
    {
        if (value is null)
            return null;

        var custAttrs = (EnumMemberAttribute[])value.GetType().GetField(value.ToString())!.GetCustomAttributes(typeof(EnumMemberAttribute), false);
        if (custAttrs.Length == 0)
        {
            return value.ToString();
        }

        return custAttrs[0].Value;
    }

}
