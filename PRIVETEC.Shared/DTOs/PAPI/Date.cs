/*
 * Holds a calendar date as separate nullable year, month and day parts. DateObj is a
 * non-serialized view that builds a DateTime from the parts and splits one back into them.
 */
using PRIVETEC.Shared.Enums.PAPI;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.PAPI
{
    public class Date
    {
        public Date()
        {
        }

        public Date(DateOnly date)
        {
            Day = date.Day;
            // The calendar month number is cast directly to the Month enum. DateObj relies on the
            // same cast in both directions.
            Month = (Month)date.Month;
            Year = date.Year; 
        }

        [Required]
        public int? Year { get; set; }

        [Required]
        public Month? Month { get; set; }

        [Required]
        public int? Day { get; set; }

        [JsonIgnore]
        public DateTime? DateObj 
        {
            get 
            {
                // If any one part is missing, there is no date, so the getter returns null instead
                // of building a partial one.
                if (this.Year == null || this.Month == null || this.Day == null)
                {
                    return null;
                }

                // Parts that form no real date throw ArgumentOutOfRangeException, for example Year
                // 2023, Month 2, Day 30.
                return new DateTime((int)this.Year, (int)this.Month, (int)this.Day);
            }
            set 
            {
                // Assigning null clears all three parts, so the getter returns null again.
                if (value == null)
                {
                    Year = null;
                    Month = null;
                    Day = null;
                    return;
                }

                DateTime temp = (DateTime)value;
                Year = temp.Year;
                Month = (Month)temp.Month;
                Day = temp.Day;
            
            }
        }
    }
}
