/*
 * Holds a rectangle as left, top, right and bottom edges. It derives width, height, size and
 * location, and converts to and from System.Drawing.Rectangle.
 */
using System;
using System.Drawing;

namespace BelriMex.Utilities
{
	[Serializable]
	public struct   RECT
	{
		public int Left;
		public int Top;
		public int Right;
		public int Bottom;

		public RECT(int left_, int top_, int right_, int bottom_)
		{
			Left = left_;
			Top = top_;
			Right = right_;
			Bottom = bottom_;
		}

		/// <summary>
		/// Width and height are edge differences: RECT(10, 20, 110, 70) gives Width 100 and Height
		/// 50. They turn negative when the edges are reversed.
		/// </summary>
		public int Height { get { return Bottom - Top; } }
		public int Width { get { return Right - Left; } }
		public System.Drawing.Size Size { get { return new System.Drawing.Size(Width, Height); } }

		public System.Drawing.Point Location { get { return new System.Drawing.Point(Left, Top); } }

		// Handy method for converting to a System.Drawing.Rectangle
		public Rectangle ToRectangle() { return Rectangle.FromLTRB(Left, Top, Right, Bottom); } 

		public static RECT FromRectangle(Rectangle rectangle)
		{
			return new RECT(rectangle.Left, rectangle.Top, rectangle.Right, rectangle.Bottom);
		}
	}
}
