/*
 * Terminal kinds, Virtual, Physical and POS, each with a display label.
 */
using System.ComponentModel;

namespace PRIVETEC.Shared.Enums;

public enum TerminalType
{
    [Description("Vritual")]
    Virtual,

    [Description("Physical")]
    Physical,

    [Description("Point of Sale")]
    POS
}
