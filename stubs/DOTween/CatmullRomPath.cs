// Stand-in for DOTween's path plug-in (DG.Tweening.Plugins): a Catmull-Rom curve through the waypoints, walked at constant speed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Plugins
{
    public class CatmullRomPath
    {
        readonly List<Vector3> m_Points = new List<Vector3>();
        readonly bool m_Closed;
        readonly int m_Resolution;           // samples per segment, for the length table
        readonly List<float> m_Lengths = new List<float>();

        public CatmullRomPath(Vector3 start, Vector3[] waypoints, bool closed, int resolution)
        {
            m_Points.Add(start);
            m_Points.AddRange(waypoints);
            if (closed) m_Points.Add(start);
            m_Closed = closed;
            m_Resolution = Math.Max(1, resolution);
            Vector3 last = start;
            float total = 0f;
            m_Lengths.Add(0f);
            for (int k = 1; k <= Segments * m_Resolution; k++)
            {
                Vector3 v = At((float)k / m_Resolution);
                total += Distance(last, v);
                m_Lengths.Add(total);
                last = v;
            }
        }

        int Segments { get { return m_Points.Count - 1; } }

        // The point at fraction p of the path's length; 0 is the start, 1 exactly the last point.
        public Vector3 Evaluate(float p)
        {
            if (Segments < 1 || p <= 0f) return m_Points[0];
            if (p >= 1f) return m_Points[m_Points.Count - 1];
            float d = p * m_Lengths[m_Lengths.Count - 1];
            int k = 0;
            while (k < m_Lengths.Count - 2 && m_Lengths[k + 1] < d) k++;
            float span = m_Lengths[k + 1] - m_Lengths[k];
            float f = span > 0f ? (d - m_Lengths[k]) / span : 0f;
            return At((k + f) / m_Resolution);
        }

        // u runs 0..Segments; segment i goes from point i to point i+1.
        Vector3 At(float u)
        {
            int i = Math.Min((int)u, Segments - 1);
            float t = u - i;
            Vector3 p0 = Point(i - 1), p1 = Point(i), p2 = Point(i + 1), p3 = Point(i + 2);
            float t2 = t * t, t3 = t2 * t;
            return (p1 * 2f + (p2 - p0) * t + (p0 * 2f - p1 * 5f + p2 * 4f - p3) * t2 + (p1 * 3f - p0 - p2 * 3f + p3) * t3) * 0.5f;
        }

        Vector3 Point(int i)
        {
            int last = m_Points.Count - 1;
            if (i < 0) return m_Closed ? m_Points[last - 1] : m_Points[0];
            if (i > last) return m_Closed ? m_Points[1] : m_Points[last];
            return m_Points[i];
        }

        static float Distance(Vector3 a, Vector3 b)
        {
            float x = a.x - b.x, y = a.y - b.y, z = a.z - b.z;
            return (float)Math.Sqrt(x * x + y * y + z * z);
        }
    }
}
