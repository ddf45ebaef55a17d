/*
 * Writes a dictionary as an Int32 count followed by each key and then its value, and reads such
 * data back into a dictionary. Each value is encoded by its type code: Int64, Int32, Byte and
 * Double in binary form, and any other type as an invariant-culture, length-prefixed string. The
 * stream holds no type tags, so reading must use the same K and V as writing. For example, a
 * Dictionary<long, int> with one entry takes 4 + 8 + 4 = 16 bytes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using TORBENIX.Projects;

namespace TORBENIX.Basics
{
    /// <summary>
    /// Binary serialization of dictionaries with primitive keys and values.
    /// </summary>
    public static class Utilities
    {
        public static void SerializeDictionary<K, V>(BinaryWriter writer, Dictionary<K, V> dictionary)
        {
            writer.Write(dictionary.Count);
            foreach (KeyValuePair<K, V> pair in dictionary)
            {
                WriteValue(writer, pair.Key);
                WriteValue(writer, pair.Value);
            }
        }

        public static void DeserializeDictionary<K, V>(BinaryReader reader, ref TimestampToPositionDictionary dictionary)
        {
            IDictionary target = dictionary;
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                object key = ReadValue(reader, typeof(K));
                // Assigning through the indexer means a key that is read twice keeps its last
                // value instead of throwing.
                target[key] = ReadValue(reader, typeof(V));
            }
        }

        private static void WriteValue(BinaryWriter writer, object value)
        {
            // Null keys or values are not allowed here, because GetType needs an instance.
            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.Int64: writer.Write((long)value); break;
                case TypeCode.Int32: writer.Write((int)value); break;
                case TypeCode.Byte: writer.Write((byte)value); break;
                case TypeCode.Double: writer.Write((double)value); break;
                default: writer.Write(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture)); break;
            }
        }

        private static object ReadValue(BinaryReader reader, Type type)
        {
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Int64: return reader.ReadInt64();
                case TypeCode.Int32: return reader.ReadInt32();
                case TypeCode.Byte: return reader.ReadByte();
                case TypeCode.Double: return reader.ReadDouble();
                // The string is converted back to the requested type with the same invariant
                // culture that WriteValue used.
                default: return Convert.ChangeType(reader.ReadString(), type, System.Globalization.CultureInfo.InvariantCulture);
            }
        }
    }
}
