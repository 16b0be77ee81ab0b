/*
 * Adds extension methods on numbers and objects for inclusive range tests, a null test and
 * clamping.
 */
using UnityEngine;

namespace CalvaRen
{
    public static class Extension
    {
        public static bool IsBetween(this float _Value, float _Min, float _Max)
        {
            return (_Value >= _Min) && (_Value <= _Max);
        }

        public static bool IsBetween(this double _Value, double _Min, double _Max)
        {
            return (_Value >= _Min) && (_Value <= _Max);
        }

        public static bool IsBetween(this int _Value, int _Min, int _Max)
        {
            return (_Value >= _Min) && (_Value <= _Max);
        }

        /// <summary>
        /// The parameter is typed object, so this is a plain reference comparison with null.
        /// </summary>
        public static bool IsValid(this object _This)
        {
            return _This != null;
        }

        public static float Clamp(this float _Value, float _Min, float _Max)
        {
            if (_Value < _Min)
            {
                _Value = _Min;
            }

            // This check runs last, so when _Min is greater than _Max the result is _Max;
            // 5.Clamp(10, 2) becomes 10, then 2.
            if (_Value > _Max)
            {
                _Value = _Max;
            }
            return _Value;
        }
    }
}
