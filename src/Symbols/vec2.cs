/*
 * Two-component float vector with length, in-place normalisation and a constructor.
 */
using System;

namespace GalveDex.Symbols
{
	struct vec2
	{
		public float x;
		public float y;
		public float Length() { return (float)Math.Sqrt(x * x + y * y); }
		public void Normalize() { float inv = Length(); x /= inv; y /= inv; }
		public vec2(float X, float Y) { x = X; y = Y; }
	}
}
