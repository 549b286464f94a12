using System;
using System.Reflection;

namespace WelraVex
{
    /// <summary>
    /// Gives an enum member a text, read back by StringEnum.GetDisplayText.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class DisplayTextAttribute : Attribute
    {
        public string Text { get; private set; }

        public DisplayTextAttribute(string text)
        {
            Text = text;
        }
    }

    public static class StringEnum
    {
        /// <summary>
        /// The DisplayText of the member, or its name when it has none.
        /// </summary>
        public static string GetDisplayText<T>(T value)
        {
            string name = value.ToString();
            FieldInfo field = typeof(T).GetField(name);
            if (field != null)
            {
                DisplayTextAttribute attribute = field.GetCustomAttribute<DisplayTextAttribute>();
                if (attribute != null)
                    return attribute.Text;
            }
            return name;
        }
    }
}
