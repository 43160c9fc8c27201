/*
 * Base contact record extended by Principal and QuizPrincipal. The constructor creates empty Name
 * and ContactInfo objects, while DOB and Ids stay null and are virtual, so subclasses can add
 * stricter validation attributes.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.PAPI;

public class Person
{
    public Person()
    {
        Name = new Name();
        ContactInfo = new ContactInfo();
    }

    [Required] 
    public Name Name { get; set; }
    
    [Required] 
    public ContactInfo ContactInfo { get; set; }

    [JsonPropertyName("dob")] 
    public virtual Date DOB { get; set; }

    public virtual List<Id> Ids { get; set; }
}
