/*
 * Describes how one kind of dispute notice is delivered: a required method, plus an optional
 * validated email address or address type.
 */
using PRIVETEC.Shared.Enums.PAPI;
using System.ComponentModel.DataAnnotations;

namespace PRIVETEC.Shared.DTOs.PAPI
{
    public class Distribution
    {
        [Required]
        public String? Method { get; set; }
        [EmailAddress]
        public String? EmailAddress { get; set; }
        public AddressType? AddressType { get; set; }

    }
}
