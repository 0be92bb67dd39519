/*
 * Point with two 32-bit signed integer coordinates, x then y.
 */
namespace BelriMex.Utilities
{
    public struct POINTL
    {
        public int x;
        public int y;
    }
}
