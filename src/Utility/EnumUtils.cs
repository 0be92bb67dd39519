using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace BelriMex.Utility
{
    public static class EnumUtils
    {
        public static T NumToEnum<T>(byte number)
        {
            return (T)Enum.ToObject(typeof(T), number);
        }

        public static T NumToEnum<T>(int number)
        {
            return (T)Enum.ToObject(typeof(T), number);
        }

        public static string stringValue(Enum value)
        {
            System.Reflection.FieldInfo fi = value.GetType().GetField(value.ToString());
            DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (attributes.Length > 0)
                return attributes[0].Description;
            else
                return value.ToString();
        }

        //should only be called once on initialization
        public static T stringToEnum<T>(string value)
        {
            string[] names = Enum.GetNames(typeof(T));
            foreach (string name in names)
            {
                if (stringValue((Enum)Enum.Parse(typeof(T), name)).Equals(value))
                {
                    return (T)Enum.Parse(typeof(T), name);
                }
            }
            throw new Exception("String description not found in Enum");
        }

        public static Dictionary<string, int> getStringsForEnum<T>()
        {
            if (typeof(T).BaseType != typeof(Enum))
                throw new Exception("T must be System.Enum");

            Dictionary<string, int> result = new Dictionary<string, int>();
            string[] names = Enum.GetNames(typeof(T));
            string[] strings = new string[names.Length];
            int x = 0;
            foreach (string name in names)
            {
                string temp = stringValue((Enum)Enum.Parse(typeof(T), name));
                strings[x] = temp;
                x += 1;
            }
            Array nums = Enum.GetValues(typeof(T));
            x = 0;
            while (x < strings.Length)
            {
                result.Add(strings[x], (int)nums.GetValue(x));
                x += 1;
            }
            return result;
        }
    }
}
