/*
 * Tracks one mouse drag relative to a single input element. Construction records the start point
 * and captures the mouse to that element, and each move event updates the current point in the
 * same coordinates.
 */
namespace Mandeldot
{
    using System.Windows;
    using System.Windows.Input;

    internal class MouseDrag
    {
        public IInputElement InputElement { get; private set; }
        public Point DragStart { get; private set; }
        public Point DragCurrent { get; private set; }

        public MouseDrag(IInputElement inputElement, MouseEventArgs mouseDownEvent)
        {
            this.InputElement = inputElement;
            this.DragStart = this.DragCurrent = mouseDownEvent.GetPosition(this.InputElement);
            Mouse.Capture(this.InputElement);
        }

        public void MouseMove(MouseEventArgs mouseMoveEvent)
        {
            this.DragCurrent = mouseMoveEvent.GetPosition(this.InputElement);
        }
    }
}
