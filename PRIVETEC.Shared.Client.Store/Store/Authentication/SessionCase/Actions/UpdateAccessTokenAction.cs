/*
 * Action whose reducer replaces the access token and keeps the refresh token.
 */
namespace PRIVETEC.Shared.Client.Store.Store.Authentication.SessionCase.Actions;

public record UpdateAccessTokenAction(string? AccessToken);
