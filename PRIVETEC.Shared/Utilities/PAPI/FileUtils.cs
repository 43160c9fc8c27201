/*
 * Builds one comma-separated string from the descriptions of all MimeDocumentType values, in the
 * order EnumUtils.GetAllValues returns them. Descriptions are joined with "," and no spaces.
 */
using System.Collections.Generic;
using System.Linq;
using PRIVETEC.Shared.Enums.PAPI; 

namespace PRIVETEC.Shared.Utilities.PAPI
{
    public static class FileUtils
    {
        public static string GetFileTypes_UploadInput()
        {
            var mimes = EnumUtils.GetAllValues<MimeDocumentType>();
            var strBuilder = new List<string>();
            mimes.ForEach(mime =>
            {
                var mimeDescription = EnumUtils.GetEnumDescription(mime);
                strBuilder.Add(mimeDescription);
            });

            // With three values whose descriptions are "a", "b" and "c", the result is "a,b,c".
            return string.Join(",", strBuilder);
        }
    }
}
