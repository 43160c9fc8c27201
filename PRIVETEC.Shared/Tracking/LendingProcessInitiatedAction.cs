/*
 * Two lending actions: Prequalification (0) and Application (1).
 */
namespace PRIVETEC.Shared.Tracking;

public enum LendingProcessInitiatedAction
{
    Prequalification,
    Application
}
