/*
 * Contract for any type exposing a nullable, settable public Guid identifier.
 */
namespace PRIVETEC.Shared.Contracts.Database;

public interface IDbObject { Guid? PublicId { get; set; } }
