/*
 * Finds a control by Name anywhere below a parent, searching depth-first, and returns null when
 * nothing matches.
 */
using System.Windows.Forms;

namespace HondanaSan;

public class ControlTool
{
    public static Control FindControl(Control parent, string name)
    {
        foreach (Control control in parent.Controls)
        {
            // A control's descendants are searched before the control itself, so a nested match is
            // returned first.
            if (control.HasChildren)
            {
                Control found = FindControl(control, name);
                if (found != null)
                {
                    return found;
                }
            }

            if (control.Name == name)
            {
                return control;
            }
        }

        return null;
    }
}
