/*
 * The Description of each member holds the lower-case extension text, pdf or csv.
 */
using System.ComponentModel;

namespace PRIVETEC.Shared.Enums;

public enum FileExtensionName
{
    [Description("pdf")]
    PDF,
    
    [Description("csv")]
    CSV
}
