/*
 * Person variant whose overrides make DOB required and require Ids to hold at least one entry. It
 * has no constructor of its own, so both start null.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.PAPI;

public class QuizPrincipal : Person
{
    [Required, JsonPropertyName("dob")]
    public override Date DOB { get; set; }

    [Required, MinLength(1)]
    public override List<Id> Ids { get; set; }
}
