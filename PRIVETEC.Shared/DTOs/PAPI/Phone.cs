/*
 * Phone number parts, serialized with the names intlCode and number. Both constructors call Init,
 * so InternationalCode is always preset to "1", and Extension is optional.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.PAPI;

public class Phone
{
    public Phone()
    {
        Init();
    }
    
    public Phone(string areaCode, string phoneNumber)
    {
        Init();
        AreaCode = areaCode;
        PhoneNumber = phoneNumber;
    }

    private void Init()
    {
        InternationalCode = "1";
    }

    [Required, JsonPropertyName("intlCode")]
    public string? InternationalCode { get; set; }

    [Required]
    public string? AreaCode { get; set; }

    [Required, JsonPropertyName("number")]
    public string? PhoneNumber { get; set; }

    public string? Extension { get; set; }
}
