// A stand-in for the Unity engine, not Unity: the vectors and maths that the game calls.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float _X, float _Y, float _Z)
        {
            x = _X;
            y = _Y;
            z = _Z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        /// <summary>
        /// Any index other than 0 or 1 gives z, and there is no setter, whereas Unity's indexer
        /// also writes and throws on an index outside 0..2.
        /// </summary>
        public float this[int _Index]
        {
            get { return _Index == 0 ? x : _Index == 1 ? y : z; }
        }

        public float magnitude
        {
            get { return Mathf.Sqrt(x * x + y * y + z * z); }
        }

        public Vector3 normalized
        {
            get
            {
                float length = magnitude;
                return length > 1e-5f ? this / length : zero;
            }
        }

        public void Set(float _X, float _Y, float _Z)
        {
            x = _X;
            y = _Y;
            z = _Z;
        }

        public static Vector3 operator +(Vector3 _A, Vector3 _B)
        {
            return new Vector3(_A.x + _B.x, _A.y + _B.y, _A.z + _B.z);
        }

        public static Vector3 operator -(Vector3 _A, Vector3 _B)
        {
            return new Vector3(_A.x - _B.x, _A.y - _B.y, _A.z - _B.z);
        }

        public static Vector3 operator *(Vector3 _A, float _D)
        {
            return new Vector3(_A.x * _D, _A.y * _D, _A.z * _D);
        }

        public static Vector3 operator /(Vector3 _A, float _D)
        {
            return new Vector3(_A.x / _D, _A.y / _D, _A.z / _D);
        }

        public static float Dot(Vector3 _A, Vector3 _B)
        {
            return _A.x * _B.x + _A.y * _B.y + _A.z * _B.z;
        }

        public static Vector3 Cross(Vector3 _A, Vector3 _B)
        {
            return new Vector3(_A.y * _B.z - _A.z * _B.y, _A.z * _B.x - _A.x * _B.z, _A.x * _B.y - _A.y * _B.x);
        }

        public static float Distance(Vector3 _A, Vector3 _B)
        {
            return (_A - _B).magnitude;
        }

        /// <summary>
        /// t is clamped to 0..1.
        /// </summary>
        public static Vector3 Lerp(Vector3 _A, Vector3 _B, float _T)
        {
            return _A + (_B - _A) * Mathf.Clamp(_T, 0, 1);
        }

        /// <summary>
        /// In degrees, 0..180; 0 when either vector is zero.
        /// </summary>
        public static float Angle(Vector3 _From, Vector3 _To)
        {
            float lengths = _From.magnitude * _To.magnitude;
            if (lengths < 1e-10f)
            {
                return 0;
            }
            return Mathf.Acos(Mathf.Clamp(Dot(_From, _To) / lengths, -1, 1)) * Mathf.Rad2Deg;
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float _X, float _Y)
        {
            x = _X;
            y = _Y;
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity
        {
            // This Quaternion holds no components, so identity and every rotation passed in carry
            // nothing; Unity's identity is (0, 0, 0, 1).
            get { return new Quaternion(); }
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float _R, float _G, float _B)
        {
            r = _R;
            g = _G;
            b = _B;
            a = 1;
        }

        public static Color red
        {
            get { return new Color(1, 0, 0); }
        }

        public static Color black
        {
            get { return new Color(0, 0, 0); }
        }
    }

    public static class Mathf
    {
        public const float Deg2Rad = MathF.PI / 180;
        public const float Rad2Deg = 180 / MathF.PI;

        public static float Sin(float _F)
        {
            return MathF.Sin(_F);
        }

        public static float Cos(float _F)
        {
            return MathF.Cos(_F);
        }

        public static float Tan(float _F)
        {
            return MathF.Tan(_F);
        }

        public static float Atan(float _F)
        {
            return MathF.Atan(_F);
        }

        public static float Acos(float _F)
        {
            return MathF.Acos(_F);
        }

        public static float Sqrt(float _F)
        {
            return MathF.Sqrt(_F);
        }

        public static float Pow(float _F, float _P)
        {
            return MathF.Pow(_F, _P);
        }

        public static float Floor(float _F)
        {
            return MathF.Floor(_F);
        }

        public static int FloorToInt(float _F)
        {
            return (int)MathF.Floor(_F);
        }

        public static int CeilToInt(float _F)
        {
            return (int)MathF.Ceiling(_F);
        }

        public static float Clamp(float _Value, float _Min, float _Max)
        {
            return _Value < _Min ? _Min : _Value > _Max ? _Max : _Value;
        }
    }

    public static class Random
    {
        private static readonly System.Random m_Random = new System.Random();

        /// <summary>
        /// From _Min up to, but never, _Max.
        /// </summary>
        public static int Range(int _Min, int _Max)
        {
            return m_Random.Next(_Min, _Max);
        }
    }
}
