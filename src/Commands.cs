/*
 * Defines the WPF window's routed commands as static fields, each made by one helper from the text
 * that menus show, a command name and any number of key gestures. Several commands share a text,
 * such as the two "Zoom In" entries, so only the name and the field tell them apart. Commands
 * created without gestures have no keyboard shortcut.
 */
using System.Windows.Input;

namespace Mandeldot
{
    /// <summary>
    /// The WPF program's commands, with the keys that the Windows Forms program gives the same
    /// actions.
    /// </summary>
    internal static class Commands
    {
        /// <summary>
        /// This gesture has no display string, so its shortcut text is formed from the key and
        /// modifier.
        /// </summary>
        public static readonly RoutedUICommand Render = _Create("Render", "Render", new KeyGesture(Key.R, ModifierKeys.Control));
        public static readonly RoutedUICommand Cancel = _Create("Cancel", "Cancel", new KeyGesture(Key.Escape, ModifierKeys.None, "Esc"));
        public static readonly RoutedUICommand Save = _Create("Save", "Save", new KeyGesture(Key.S, ModifierKeys.Control));
        public static readonly RoutedUICommand Exit = _Create("Exit", "Exit");
        /// <summary>
        /// Ctrl+Backspace here and plain Backspace for ZoomRenderOut both use Key.Back, so only the
        /// modifier decides which command runs.
        /// </summary>
        public static readonly RoutedUICommand UndoRenderBounds = _Create("Undo", "UndoRenderBounds", new KeyGesture(Key.Back, ModifierKeys.Control, "Ctrl+Backspace"));
        public static readonly RoutedUICommand ZoomRenderIn = _Create("Zoom In", "ZoomRenderIn", new KeyGesture(Key.Enter, ModifierKeys.None, "Enter"));
        public static readonly RoutedUICommand ZoomRenderOut = _Create("Zoom Out", "ZoomRenderOut", new KeyGesture(Key.Back, ModifierKeys.None, "Backspace"));
        public static readonly RoutedUICommand Options = _Create("Options", "Options");
        public static readonly RoutedUICommand DragFromCenter = _Create("Drag from center", "DragFromCenter");
        public static readonly RoutedUICommand DragFromCorner = _Create("Drag from corner", "DragFromCorner");
        public static readonly RoutedUICommand DragPans = _Create("Drag pans", "DragPans");
        /// <summary>
        /// The display strings give OemPlus and OemMinus readable shortcut text; without them the
        /// text would come from the key names.
        /// </summary>
        public static readonly RoutedUICommand ZoomViewIn = _Create("Zoom In", "ZoomViewIn", new KeyGesture(Key.OemPlus, ModifierKeys.Control, "Ctrl+="));
        public static readonly RoutedUICommand ZoomViewOut = _Create("Zoom Out", "ZoomViewOut", new KeyGesture(Key.OemMinus, ModifierKeys.Control, "Ctrl+-"));
        public static readonly RoutedUICommand ZoomViewSet = _Create("Zoom", "ZoomViewSet");
        public static readonly RoutedUICommand ZoomCustom = _Create("Custom zoom", "ZoomCustom");
        public static readonly RoutedUICommand ZoomFitImageToWindow = _Create("Fit image to window", "ZoomFitImageToWindow");
        public static readonly RoutedUICommand FitWindowToImage = _Create("Fit window to image", "FitWindowToImage");
        public static readonly RoutedUICommand ShowHideStatusToggle = _Create("Status bar", "ShowHideStatusToggle");
        public static readonly RoutedUICommand ViewHelp = _Create("View Help", "ViewHelp", new KeyGesture(Key.F1));
        public static readonly RoutedUICommand About = _Create("About", "About");

        private static RoutedUICommand _Create(string text, string name, params InputGesture[] gestures)
        {
            // Commands is passed as the owner type. When no gestures are passed, params supplies
            // an empty array and the collection is empty.
            return new RoutedUICommand(text, name, typeof(Commands), new InputGestureCollection(gestures));
        }
    }
}
