/*
 * Helpers for Unity vectors, StringBuilder, strings, enums, arrays, JSON and parity. The
 * Vector2Set and Vector3Set methods write into one shared static Vector3 and return it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace ZALDAREX.Casino
{
    public static class ExtensionMethods
    {
        /// <summary>
        /// Shared scratch vector that keeps the last value set; Vector3 is a struct, so callers
        /// receive a copy.
        /// </summary>
        public static Vector3 vec = new Vector3();

        public static void Normalized(this ref Vector3 v)
        {
            v.Normalize();
        }
        public static Vector3 Vector2Set(Vector2 v)
        {
            vec.x = v.x;
            vec.y = v.y;
            // z is fixed at 2 for any input.
            vec.z = 2;
            return vec;
        }
        public static Vector3 Vector3Set(Vector3 v)
        {
            vec = v;
            return vec;
        }
        public static Vector3 Vector3Set(float x, float y, float z)
        {
            vec.x = x;
            vec.y = y;
            vec.z = z;
            return vec;
        }
        public static void Clear(this StringBuilder str)
        {
            str.Length = 0;
            // Length is zeroed first because Capacity cannot be set below the current Length.
            str.Capacity = 0;
        }
        public static StringBuilder sb = new StringBuilder();
        public static string ISNullEmpty(this string str)
        {
            if (String.IsNullOrEmpty(str))
            {
                // Null or empty input becomes "0".
                return "0";
            }
            return str;
        }
        public static int IntValue(this Enum argEnum)
        {
            return Convert.ToInt32(argEnum);
        }
        public static T TypelessBiggestOfAll<T>(this T[] t)
        {
            int count = t.Length;
            // An empty array throws here.
            T value = t[0];
            for (int i = 1; i < count; i++)
            {
                // Only a strictly greater element replaces value, so the first of equal maxima is
                // kept.
                value = Comparer<T>.Default.Compare(t[i], value) > 0 ? t[i] : value;
            }
            return value;
        }

        public static string FormatJson(this string json)
        {
            // Re-serializes the parsed token with indentation; invalid JSON throws while parsing.
            return Newtonsoft.Json.Linq.JToken.Parse(json).ToString();
        }
        public static bool IsEvenOdd(int val)
        {
            // True for even values, negatives included: 4&1 is 0, -3&1 is 1.
            return ((val & 1) == 0) ? true : false;
        }

        public static int EvenOdd(int val)
        {
            // 0 for even, 1 for odd.
            return (val & 1);
        }
    }
}
