/*
 * Result wrappers for data-access calls, with and without a payload, carrying a success flag and
 * an error message.
 */
namespace PRIVETEC.Shared.Models;

public class DataAccessResult<T> 
{
    public T      Data      { get; set; }
    public bool   Succeeded { get; set; }
    public string Error     { get; set; }
    
    /// <summary>
    /// When T is string, a single string argument binds here as the error, because C# prefers the
    /// overload that needs no default arguments.
    /// </summary>
    public DataAccessResult(string error)
    {
        Error     = error;
        Succeeded = false;
    }

    public DataAccessResult(T data, bool succeeded = true, string error = null)
    {
        Data      = data;
        Succeeded = succeeded;
        Error     = error;
    }

    public DataAccessResult(bool succeeded = true, string error = null)
    {
        Succeeded = succeeded;
        Error     = error;
    }
}

public class DataAccessResult
{
    public bool   Succeeded { get; set; }
    public string Error     { get; set; }

    public DataAccessResult(bool succeeded = true, string error = null)
    {
        Succeeded = succeeded;
        Error     = error;
    }
}
