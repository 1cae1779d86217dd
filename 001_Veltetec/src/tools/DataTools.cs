using System.Collections;

namespace Veltetec.tools
{
    /// <summary>
    /// Bit and table helpers for the camera's packed parameter values.
    /// </summary>
    public static class DataTools
    {
        /// <summary>The bit at index (0 or 1).</summary>
        public static int getByBit(int data, int index)
        {
            return (data >> index) & 1;
        }

        /// <summary>data with the bit at index set to 1.</summary>
        public static int setNumStationForOne(int data, int index)
        {
            return data | (1 << index);
        }

        /// <summary>data with the bit at index set to value (0 or 1).</summary>
        public static int SetBit(int data, int index, int value)
        {
            return value == 0 ? data & ~(1 << index) : data | (1 << index);
        }

        /// <summary>Whether the bit at index is set.</summary>
        public static bool checkNum(int data, int index)
        {
            return getByBit(data, index) == 1;
        }

        /// <summary>The value under key, or null when the table or key is missing.</summary>
        public static object GetKey(Hashtable table, string key)
        {
            return table != null && table.ContainsKey(key) ? table[key] : null;
        }

        public static string padRightLength(string text, int length)
        {
            return (text ?? "").PadRight(length);
        }
    }
}
