using UnityEngine;

namespace CalvaRen
{
    /// <summary>
    /// Gravity is shared by every call and is negative for downward pull; angles are in degrees.
    /// </summary>
    public class Ballstic
    {
        //Attributes.......................................
        private static float m_Gravity = -9.81f;

        //Methodes.........................................
        public static void SetGravity(float _GravityPull)
        {
            m_Gravity = _GravityPull;
        }

        public static float FindSpeedAtTime(float _InitialSpeed, float _Time)
        {
            return _InitialSpeed + m_Gravity * _Time;
        }

        public static Vector2 FindPosition(float _InitialVelocity, float _Angle, float _Time)
        {
            _Angle *= Mathf.Deg2Rad;

            float x = _InitialVelocity * _Time * Mathf.Cos(_Angle);
            // With v=10, angle 90 and t=1, y = 10 - 4.905 = 5.095.
            float y = _InitialVelocity * _Time * Mathf.Sin(_Angle) + (0.5f * m_Gravity * Mathf.Pow(_Time, 2));

            return new Vector2(x, y);
        }

        public static float GetLaunchVelocity(Vector2 _2DPosition, float _Angle)
        {
            // Solves v² = g·x² / (2·cos²A·(y - x·tanA)). For x=10, y=0, A=45: 981/10 = 98.1, so v
            // ≈ 9.90.
            float t = Mathf.Sqrt((m_Gravity * Mathf.Pow(_2DPosition.x, 2)) / (2 * Mathf.Pow(Mathf.Cos(_Angle * Mathf.Deg2Rad), 2) * (_2DPosition.y - _2DPosition.x * Mathf.Tan(_Angle * Mathf.Deg2Rad))));

            // A negative radicand gives NaN, and -1 is returned as the sentinel.
            if (float.IsNaN(t)) //Impossible...
            {
                Debug.Log("FORCE CAN'T BE CALCULATED !");
                return -1;
            }
            return t;
        }

        /// <summary>
        /// Determine la force nécessaire à appliquer à un objet pour le faire arriver à son point final en un temps voulu, le tout en suivant une trajectoire balistique !
        /// </summary>
        /// <param name="_TargetPosition">Position de destination de l'objet !</param>
        /// <param name="_LaunchPosition">Position de départ de l'objet !</param>
        /// <param name="_TimeToLand">Temps souhaité pour faire arriver l'objet aux coordonnées voulues !</param>
        public static Vector3 ForceToLandAtWantedTime(Vector3 _TargetPosition, Vector3 _LaunchPosition, float _TimeToLand)
        {
            // Solves d = v·t + ½·g·t² for v. For d=(10,0,0) and t=1 this gives (10, 4.905, 0). A
            // time of zero divides by zero.
            return ((_TargetPosition - _LaunchPosition) - new Vector3(0, m_Gravity, 0) * Mathf.Pow(_TimeToLand, 2) * 0.5f) / _TimeToLand;
        }

        public static float GetTravelTime(float _InitialVelocity, float _Angle)
        {
            //Calcul : t = (V*sin(A) + sqrt( (v*sin(A))² ))/-g, back at the launch height
            _Angle *= Mathf.Deg2Rad;
            return (_InitialVelocity * Mathf.Sin(_Angle) + Mathf.Sqrt(Mathf.Pow(_InitialVelocity * Mathf.Sin(_Angle), 2))) / -m_Gravity;
        }

        public static float AngleNeededToHitAPoint(Vector2 _2DPosition, float _InitialVelocity)
        {
            float a = m_Gravity * Mathf.Pow(_2DPosition.x, 2);
            float b = _2DPosition.x * 2 * Mathf.Pow(_InitialVelocity, 2);
            float c = m_Gravity * Mathf.Pow(_2DPosition.x, 2) - _2DPosition.y * 2 * Mathf.Pow(_InitialVelocity, 2);
            // Quadratic in tan(angle): a·tan² + b·tan + c = 0, with d as its discriminant.
            float d = Mathf.Pow(b, 2) - 4 * a * c;

            if (d >= 0)
            {
                float ang1 = Mathf.Atan((-b + Mathf.Sqrt(d)) / (2 * a)) * Mathf.Rad2Deg;
                float ang2 = Mathf.Atan((-b - Mathf.Sqrt(d)) / (2 * a)) * Mathf.Rad2Deg;
                // Of the two solutions, the lower (flatter) angle is returned.
                if (ang1 > ang2)
                {
                    return ang2;
                }
                return ang1;
            }
            Debug.Log("NO ANGLE FOUND !");
            // A result of 0 here cannot be told apart from a real 0° solution.
            return 0;
        }
    }
}
