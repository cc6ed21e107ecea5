/*
 * Names the two orientations a line can take: horizontal and vertical.
 */
namespace Dalnovio.Patron.Framework.Forms
{
    public enum LineStyle
    {
        Horizontal,
        Vertical
    }
}
