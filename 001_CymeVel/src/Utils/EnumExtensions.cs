/*
 * Extension that returns an enum value's DescriptionAttribute text, falling back to the value's
 * name.
 */
namespace CymeVel.Utils
{
    using System;
    using System.ComponentModel;
    using SchAlgoLib.Model;
    using SVModel;

    /// <summary>
    /// Enum Extensions
    /// </summary>
    public static class EnumExtensions
    {
        public static string GetEnumDescription(this Enum value)
        {
            System.Reflection.FieldInfo fieldInfo = value.GetType().GetField(value.ToString());
            DescriptionAttribute[] attribs = (DescriptionAttribute[])fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);
            // For example, StringFormat.DateFormat gives "MM/dd/yyyy", while a value with no
            // attribute gives its own name.
            return attribs.Length > 0 ? attribs[0].Description : value.ToString();
        }
    }
}
