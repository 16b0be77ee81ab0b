/*
 * Stores control points relative to the object's position and evaluates the Bezier curve they
 * define using de Casteljau's repeated interpolation. Update resamples the curve into
 * m_CurvePoints every frame. DrawInfluence reads those samples, so ComputeCurve must have run
 * before it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BezierCurve : MonoBehaviour {

    [SerializeField]
    private int m_CurvePrecision;

    [SerializeField]
    private Color m_Color;

    [SerializeField]
    [HideInInspector]
    private List<Vector3> m_Points = new List<Vector3>();

    private List<Vector3> m_CurvePoints = new List<Vector3>();

    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        ComputeCurve();
	}

    public int Precision {
        set { m_CurvePrecision = value; }
    }

    public List<Vector3> Points {
        set { m_Points = value; }
        // Offsets by position only, ignoring rotation and scale. The list is built fresh, so
        // editing it does not change m_Points.
        get {
            List<Vector3> _NewPointList = new List<Vector3>();
            for(int i = 0; i < m_Points.Count; ++i) {
                _NewPointList.Add(m_Points[i] + transform.position);
            }
            return _NewPointList;
        }
    }

    public Color CurveColor {
        set { m_Color = value; }
    }

    public void AddNewPoint() {
        Vector3 _NewPoint = new Vector3();
        if(m_Points.Count > 0) {
            Vector3 _LastPoint = m_Points.ElementAt(m_Points.Count - 1);
            // Each new point sits two units along x from the previous one.
            _NewPoint.Set(_LastPoint.x + 2, _LastPoint.y, _LastPoint.z);
        }else {
            // Points are relative, so the first one at the object's own position is the origin.
            _NewPoint = Vector3.zero;
        }
        m_Points.Add(_NewPoint);
    }

    public Vector3 FindCurvePointByTime(float _Time) {
        if (m_Points.Count > 0) {
            List<Vector3> _CurrentPointList = new List<Vector3>();
            List<Vector3> _SubPointList = new List<Vector3>();
            foreach (Vector3 point in m_Points) {
                _CurrentPointList.Add(point);
            }
            // Each pass replaces n points with the n-1 lerps between neighbours, so 3 points
            // become 2, then 1: the curve point at _Time.
            while (_CurrentPointList.Count > 1) {
                _SubPointList.Clear();
                for (int i = 0; i < _CurrentPointList.Count - 1; ++i) {
                    _SubPointList.Add(Vector3.Lerp(_CurrentPointList[i], _CurrentPointList[i + 1], _Time));
                }
                _CurrentPointList.Clear();
                for (int i = 0; i < _SubPointList.Count; ++i) {
                    _CurrentPointList.Add(_SubPointList[i]);
                }
            }
            return _CurrentPointList[0];
        }
        return Vector3.zero;
    }

    private void ComputeCurve() {
        m_CurvePoints.Clear();
        if (m_Points == null || m_Points.Count == 0) {
            return;
        }
        // Precision 4 gives a step of 0.25 and samples at 0, 0.25, 0.5, 0.75 and 1, which is
        // precision+1 points. With zero or less the loop is skipped and only the first point is
        // kept.
        float _IncPrecision = (1.0f / m_CurvePrecision);
        float _Time = 0;
        m_CurvePoints.Add(m_Points[0]);
        for (int i = 0; i < m_CurvePrecision; ++i) {
            _Time += _IncPrecision;
            m_CurvePoints.Add(FindCurvePointByTime(_Time));
        }
    }

    private void DrawInfluence() {
        Gizmos.color = Color.black;
        float _IncPrecision = (float)m_CurvePrecision / m_Points.Count;

        for(int i = 1; i < m_Points.Count + 1; ++i) {
            Gizmos.DrawSphere(m_Points[i - 1] + transform.position, 0.2f);

            // Control point i maps to sample position precision*i/count. For example, precision 10
            // with 4 points gives 2.5 for i=1, which blends samples 2 and 3 by half.
            int FirstIndex = Mathf.FloorToInt(_IncPrecision * i);
            int SecondIndex = Mathf.CeilToInt(_IncPrecision * i);
            float Ratio = (_IncPrecision * i) - Mathf.Floor(_IncPrecision * i);

            Vector3 Result = Vector3.Lerp(m_CurvePoints[FirstIndex] + transform.position, m_CurvePoints[SecondIndex] + transform.position, Ratio);

            Gizmos.DrawLine(m_Points[i - 1] + transform.position, Result);
        }
    }

}
