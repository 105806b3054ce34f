// Small replacement for the touch-controls input layer: the names of the registered virtual axes
// and buttons, which the on-screen controls register and the scripts unregister.
using System.Collections.Generic;

public static class VirtualInput
{
    public static readonly HashSet<string> Axes = new HashSet<string>();
    public static readonly HashSet<string> Buttons = new HashSet<string>();

    public static void RemoveAxis(string name)
    {
        Axes.Remove(name);
    }

    public static void RemoveButton(string name)
    {
        Buttons.Remove(name);
    }
}
