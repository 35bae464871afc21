// Stand-in for UnityEngine.Quaternion.
using System;

namespace UnityEngine
{
	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float _x, float _y, float _z, float _w) { x = _x; y = _y; z = _z; w = _w; }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			Vector3 vAxis = axis.normalized;
			double dHalf = angle * Mathf.Deg2Rad * 0.5;
			float fSin = (float)Math.Sin(dHalf);
			return new Quaternion(vAxis.x * fSin, vAxis.y * fSin, vAxis.z * fSin, (float)Math.Cos(dHalf));
		}

		// Unity order: around z, then x, then y.
		public static Quaternion Euler(float _x, float _y, float _z)
		{
			return AngleAxis(_y, Vector3.up) * AngleAxis(_x, Vector3.right) * AngleAxis(_z, Vector3.forward);
		}

		public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

		public Vector3 eulerAngles
		{
			get
			{
				double dSinX = Math.Max(-1.0, Math.Min(1.0, 2.0 * (w * x - y * z)));
				double dX = Math.Asin(dSinX);
				double dY = Math.Atan2(2.0 * (w * y + x * z), 1.0 - 2.0 * (x * x + y * y));
				double dZ = Math.Atan2(2.0 * (w * z + x * y), 1.0 - 2.0 * (x * x + z * z));
				return new Vector3(Wrap(dX), Wrap(dY), Wrap(dZ));
			}
		}

		static float Wrap(double dRad)
		{
			float fDeg = (float)(dRad * Mathf.Rad2Deg) % 360f;
			return fDeg < 0 ? fDeg + 360f : fDeg;
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			double dDot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (dDot < 0)
			{
				b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
				dDot = -dDot;
			}
			double dA = 1 - t, dB = t;
			if (dDot < 0.9995)
			{
				double dTheta = Math.Acos(dDot), dSin = Math.Sin(dTheta);
				dA = Math.Sin((1 - t) * dTheta) / dSin;
				dB = Math.Sin(t * dTheta) / dSin;
			}
			Quaternion q = new Quaternion((float)(a.x * dA + b.x * dB), (float)(a.y * dA + b.y * dB), (float)(a.z * dA + b.z * dB), (float)(a.w * dA + b.w * dB));
			float fLen = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / fLen, q.y / fLen, q.z / fLen, q.w / fLen);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
			return new Vector3(r.x, r.y, r.z);
		}
	}
}
