/*
 * Enumerations of a button's state and of its toggle, radio or momentary kind, with fixed numeric
 * values.
 */
using System.Windows.Forms;


namespace TelneRio
{
    public enum BUTTON_STATE
    {
        PRESSED             = 1, 
        RELEASED            = 2, 
        FLASHING            = 3, 
        WAKE                = 16
    }

    public enum BUTTON_TYPE
    {
        TOGGLE          = 0,
        RADIO           = 1,
        MOMENTARY       = 2
    }
}
