/*
 * Lists the ways a mouse drag can be interpreted, including panning.
 */
namespace Mandeldot
{
    public enum DragMode { FromCenter, FromCorner, Pan }
}
