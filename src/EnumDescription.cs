/*
 * Returns the text of the DescriptionAttribute on an enum value's field, or the value's ToString()
 * when there is no such field or attribute.
 */
using System;
using System.ComponentModel;

namespace MP4.tool
{
    public static class EnumDescription
    {
        /// <summary>
        /// 枚举的描述
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            Type type = value.GetType();
            // A combined flags value ("A, B") or an undefined number ("5") names no single field,
            // so GetField returns null.
            System.Reflection.FieldInfo fieldinfo = type.GetField(value.ToString());
            if (fieldinfo == null)
            {
                return value.ToString();
            }

            Object[] attributes = fieldinfo.GetCustomAttributes(typeof(DescriptionAttribute), false);

            if (attributes.Length > 0)
            {
                // Only the first DescriptionAttribute found is used.
                DescriptionAttribute attrib = (DescriptionAttribute)attributes[0];
                return attrib.Description;
            }
            return value.ToString();
        }
    }
}
