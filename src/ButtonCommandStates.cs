/*
 * Press and release commands for a button, with zero meaning none.
 */
using System.Windows.Forms;

namespace TelneRio
{
    public enum ButtonCommandStates
    {
        None = 0,
        Press = 1,
        Release = 2,
    }
}
