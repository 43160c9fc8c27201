/*
 * One validation error: a message, a field name, and a list of path segments.
 */
using PRIVETEC.Shared.Contracts;

namespace PRIVETEC.Shared.Models;

public class InputError : IInputError
{
    public InputError()
    {
        FieldPath = [];
    }

    public InputError(string message)
    {
        FieldPath = [];
        Message = message;
    }

    public InputError(string field, string message)
    {
        FieldPath = [];
        Field = field;
        Message = message;
    }

    public InputError(List<string> fieldPath, string field, string message)
    {
        // Keeps the caller's list rather than copying it, and unlike the other constructors a null
        // fieldPath stays null.
        FieldPath = fieldPath;
        Field = field;
        Message = message;
    }

    public string Message { get; set; }

    public string Field { get; set; }

    public List<string> FieldPath { get; set; }
}
