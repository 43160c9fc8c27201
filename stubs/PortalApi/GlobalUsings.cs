// PRIVETEC.Shared.Models has an IResult of its own; route answers are ASP.NET Core's.
global using IResult = Microsoft.AspNetCore.Http.IResult;
