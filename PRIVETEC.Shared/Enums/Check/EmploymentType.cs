/*
 * Plain employee-or-contractor enum with no serialization attributes, where Employee is 0.
 */
namespace PRIVETEC.Shared.Enums.Check;

public enum EmploymentType
{
  Employee,
  Contractor
}
