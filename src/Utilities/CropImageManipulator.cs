using System;
using System.Collections.Generic;
using System.Drawing;

namespace BelriMex.Utilities
{
    /// <summary>
    /// Cuts an image area into blocks.
    /// </summary>
    public static class CropImageManipulator
    {
        /// <summary>
        /// Cuts a width x height area into blocks of blockWidth x blockHeight, listed row by row
        /// from the top left, going across to the right (the order of the motion grid). Blocks on
        /// the right and bottom edges are cropped to the area.
        /// </summary>
        public static List<Rectangle> CroppingRectanglesVerticalPackaging(int width, int height, int blockWidth, int blockHeight)
        {
            List<Rectangle> rectangles = new List<Rectangle>();
            for (int y = 0; y < height; y += blockHeight)
            {
                for (int x = 0; x < width; x += blockWidth)
                {
                    rectangles.Add(new Rectangle(x, y, Math.Min(blockWidth, width - x), Math.Min(blockHeight, height - y)));
                }
            }
            return rectangles;
        }
    }
}
